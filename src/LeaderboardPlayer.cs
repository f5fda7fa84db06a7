/*
 * Simulates a leaderboard entry whose credits are generated deterministically. The seed comes from
 * the board's period count and the player's index, so instances with the same period and index
 * produce the same numbers. The constructor replays credits for the minutes already elapsed in the
 * period, and update adds more minutes, capped at the period length.
 */
using System;
using UnityEngine;

public class LeaderboardPlayer
{
	private int _index;
	private int _seed;
	private LeaderboardData _leaderboard;
	private System.Random _rand;
	private int _credits;
	private int _minutes;

	public LeaderboardPlayer(int index, LeaderboardData leaderboard)
	{
		_index = index;
		_leaderboard = leaderboard;
		_seed = 54321;
		if(leaderboard.name == "hourly")
		{
			// E.g. hoursSinceDawn 1000 and index 3 give seed 20003; a board name other than the
			// three known ones keeps 54321 and leaves _minutes at 0.
			_seed = int.Parse((LeaderboardLogic.hoursSinceDawn * 20 + index).ToString());
		}
		else
		{
			if(leaderboard.name == "daily")
			{
				_seed = int.Parse((LeaderboardLogic.daysSinceDawn * 20 + index).ToString());
			}
			else
			{
				if(leaderboard.name == "weekly")
				{
					_seed = int.Parse((LeaderboardLogic.weeksSinceDawn * 20 + index).ToString());
				}
			}
		}
		_rand = new System.Random(_seed);
		_credits = 0;
		if(leaderboard.name == "hourly")
		{
			_minutes = int.Parse((LeaderboardLogic.currentMinute).ToString());
		}
		else
		{
			if(leaderboard.name == "daily")
			{
				_minutes = int.Parse((LeaderboardLogic.currentHour * 60 + LeaderboardLogic.currentMinute).ToString());
			}
			else
			{
				if(leaderboard.name == "weekly")
				{
					int day_hours = int.Parse((LeaderboardLogic.currentDay * 24 + LeaderboardLogic.currentHour).ToString());
					_minutes = day_hours * 60 + int.Parse(LeaderboardLogic.currentMinute.ToString());
				}
			}
		}
		gainCredits(_minutes);
	}

	public int seed
	{
		get
		{
			return _seed;
		}
	}

	public int credits
	{
		get
		{
			return _credits;
		}
	}

	public void gainCredits(int minutes)
	{
		// Higher indexes earn more: index 0 gives 0.5, index 10 gives 0.75, index 20 gives 1.0.
		float weight = 0.5f + 0.5f * (_index / 20f);
		// Per-minute range derived from the period totals, e.g. a low threshold of 600 over 60
		// minutes gives 10.
		int lowThreshold = Mathf.FloorToInt((float)_leaderboard.lowThreshold / (float)_leaderboard.minutes);
		int highThreshold = Mathf.FloorToInt((float)_leaderboard.highThreshold / (float)_leaderboard.minutes);
		for (int ii = 0; ii < minutes; ii++)
		{
			int banked = _rand.Next(lowThreshold, highThreshold + 1);
			_credits += Mathf.FloorToInt(banked * weight);
		}
	}

	public void update(int minutes)
	{
		int remaining = _leaderboard.minutes - _minutes;
		// Caps the step at the period end, e.g. with 50 of 60 minutes elapsed, a request for 15
		// becomes 10.
		minutes = Math.Min(minutes, remaining);
		gainCredits(minutes);
		_minutes += minutes;
	}
}
