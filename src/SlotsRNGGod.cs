/*
 * Holds static spin-tuning state shared across the game: a master enable flag read once from
 * knobs, spin counters for early sessions and recent purchases, an engagement rating persisted in
 * PlayerPrefs, and a precog flag. Session and returning-user calls set the counters, and
 * advancePrecog checks them when its countdown from 25 runs out before it may turn precog on.
 * resetPrecog clears the flag. Timestamps are stored as DateTime strings and parsed back, so each
 * stored value has to round-trip through DateTime.Parse.
 */
using UnityEngine;
using System;

public class SlotsRNGGod
{
	static private bool ENABLED = true;
	static private bool KNOBS_LOADED = false;
	static public System.Random rand = new System.Random();
	static public int earlySessionSpins = 0;
	static public int blazingSevensFTUX = 0;
	static public int maxFTUXLevel = 4;
	static public int recentPurchaseSpins = 0;
	static public bool returningUserBonusWheelBoost = false;
	static public int engagementRating = 0;
	static public bool precogActive = false;
	static protected int spinsToPrecog = 25;
	
	/// <summary>
	/// Reads the knob only on the first call, so an enableRNG value set before the first
	/// isMasterEnabled call is overwritten by the knob.
	/// </summary>
	static void	loadKnobs()
	{
		if (KNOBS_LOADED)
			return;
		
		ENABLED = SlotsApp.Data.getKnobs().IsRNGGodEnabled();
		KNOBS_LOADED = true;
	}
	
	static public bool	isMasterEnabled()
	{
		loadKnobs();
		return ENABLED;
	}
	
	static public void	enableRNG( bool state )
	{
		ENABLED = state;
	}
	
	/// <summary>
	/// Unlike isMasterEnabled, this never loads knobs, so before the first load it returns the
	/// default true or the last enableRNG value.
	/// </summary>
	static public bool	isEnabled()
	{
		return ENABLED;
	}
	
	////////////////////////////////////////

	static public void setReturningUser(System.TimeSpan timeSinceLastLogin)
	{
		// Eight or more days away, for example 8.5 TotalDays, turns on the wheel boost and sets 30
		// purchase spins, which advancePrecog needs to be at or below zero.
		if (timeSinceLastLogin.TotalDays >= 8)
		{
			returningUserBonusWheelBoost = true;
			recentPurchaseSpins = 30;
		}
	}
	
	static public void setPlayerSession()
	{
		if (!PlayerPrefs.HasKey("player_last_session"))
		{
			PlayerPrefs.SetString("player_last_session", DateTime.UtcNow.ToString());
		}
		
		// On the first run the key was just written with the current time, so the difference is
		// near zero and no early-session spins are granted.
		DateTime lastSession = DateTime.Parse(PlayerPrefs.GetString("player_last_session"));
		
		if (DateTime.UtcNow.Subtract(lastSession).TotalHours >= 4)
		{
			earlySessionSpins = 20;
			PlayerPrefs.SetString("player_last_session", DateTime.UtcNow.ToString());
		}
	}

	static public void loadPlayerEngagement()
	{	
		if (!PlayerPrefs.HasKey("player_last_engaged"))
		{
			PlayerPrefs.SetString("player_last_engaged", DateTime.UtcNow.ToString());
		}
		
		if (!PlayerPrefs.HasKey("player_last_incentive"))
		{
			PlayerPrefs.SetString("player_last_incentive", DateTime.UtcNow.ToString());
		}
		
		engagementRating = PlayerPrefs.GetInt("player_engagement_rating", 0);
		
		DateTime lastEngaged = DateTime.Parse(PlayerPrefs.GetString("player_last_engaged"));
		DateTime lastIncentive = DateTime.Parse(PlayerPrefs.GetString("player_last_incentive"));
		
		// Days counts whole days only, so 23 hours after the last incentive does nothing; after a
		// full day the rating resets to 0 and the incentive time is restamped.
		if (DateTime.UtcNow.Subtract(lastIncentive).Days >= 1)
		{
			int countDays = DateTime.UtcNow.Subtract(lastEngaged).Days;
			PlayerPrefs.SetString("player_last_incentive", DateTime.UtcNow.ToString());
			PlayerPrefs.SetInt("player_engagement_rating", engagementRating = 0);
		}
	}
	
	static public void incrementEngagement()
	{
		++engagementRating;
		PlayerPrefs.SetInt("player_engagement_rating", engagementRating);
		
		// From 60 onward every increment restamps both times, which pushes the next daily reset in
		// loadPlayerEngagement a full day out.
		if (engagementRating >= 60)
		{
			PlayerPrefs.SetString("player_last_engaged", DateTime.UtcNow.ToString());
			PlayerPrefs.SetString("player_last_incentive", DateTime.UtcNow.ToString());
		}
	}

	static public void advancePrecog()
	{
		if (--spinsToPrecog <= 0)
		{
			spinsToPrecog = 25;
			
			// Needs a roll under 35 from singleInRange(0, 99), no early-session or purchase spins
			// left, and a player level above maxFTUXLevel; if any check fails, the countdown still
			// restarts at 25.
			if (RandomSet.singleInRange(0, 99) < 35
				&& earlySessionSpins <= 0
				&& App.Player.level > maxFTUXLevel
				&& recentPurchaseSpins <= 0
				)
			{
				precogActive = true;
			}
		}
	}
	
	static public void resetPrecog()
	{
		spinsToPrecog = 25;
		precogActive = false;
	}
}
