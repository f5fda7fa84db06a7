using System;
using System.Globalization;
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

// The bonuses, collected as a player does from the lobby and the game: the periodic bonus and the bonus wheel, and
// their time gates (saved times set as a returning player's data).
public class BonusTests : PlayerTests
{
	// A returning player at level 5 whose saved data also holds these keys and values.
	static Session Returning(decimal credits, params object[] prefs)
	{
		return ReturningPlayer(5, credits, prefs);
	}

	// The lobby again, as after playing a machine.
	static void BackToLobby(Session session)
	{
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
	}

	[Fact]
	public void ThePeriodicBonusIsCollectedOnceItsTimeHasCome()
	{
		// The wheel was spun an hour ago (no spins left); the last bonus was five hours ago (it comes every four).
		Session session = Returning(1000, "player_last_wheel_spin", HoursAgo(1), "wheel_free_spin", 0, "player_last_daily_credits", HoursAgo(5));
		decimal bonus = Number(session.Label("LoginBonusPopup/Amount"));
		Assert.Equal(BonusCollect.CalculateBonus(), bonus);
		Assert.True(bonus > 0);
		Assert.True(session.Tap("LoginBonusPopup/Collect"));
		Assert.Equal(1000 + bonus, App.Player.credits);
		session.Wait(1f);
		Assert.StartsWith("3:59:", session.Label("BonusCountdown/Soon/Time"));
		// In the same visit the lobby's bonus panel shows its timer: its collect button is gone, the strip checked once.
		Assert.StartsWith("3:59:", session.Label("BonusCollect/TimeGroup/Timer"));
		Assert.False(session.Tap("CollectBonus"));
		Assert.Equal(1, PlayerPrefs.GetInt("BonusCollect_CurrentBonusLevel"));

		// Before the next one is due the lobby offers nothing, and its collect button is gone.
		BackToLobby(session);
		Assert.Null(session.Label("LoginBonusPopup/Amount"));
		Assert.False(session.Tap("CollectBonus"));
		Assert.NotNull(session.Label("BonusCollect/TimeGroup/Timer"));
		Assert.Equal(1000 + bonus, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheBonusWheelSpinsOncePerDayAndItsPrizeIsCollected()
	{
		// A day since the last wheel spin: the wheel resets with one free spin and opens in the lobby.
		Session session = Returning(1000, "player_last_wheel_spin", HoursAgo(25), "player_last_daily_credits", HoursAgo(25));
		Assert.Equal("1", session.Label("BonusWheelWindow/WheelGroup/SpinsLabel"));
		Assert.True(session.Tap("BonusWheelWindow/WheelGroup/Spin"));
		session.Wait(17f);
		decimal prize = Economy.bonusWheelResult;
		Assert.Equal(prize.ToString(), PlayerPrefs.GetString("BonusWheelPrizeCache"));
		Assert.Equal("0", session.Label("BonusWheelWindow/WheelGroup/SpinsLabel"));

		// Spinning without spins opens the store group; buying more spins ends unpaid.
		Assert.True(session.Tap("BonusWheelWindow/WheelGroup/Spin"));
		Assert.True(session.Tap("BonusWheelWindow/StoreGroup/Pack1"));
		session.Wait(1f);
		Assert.Equal(0, BonusWheelManager.NumberOfSpinsStatic);
		Assert.Equal(1000, App.Player.credits);

		Assert.True(session.Tap("BonusWheelWindow/WheelGroup/Continue"));
		session.Wait(2f);
		Assert.Equal(prize, Number(session.Label("LoginBonusPopup/Amount")));
		Assert.True(session.Tap("LoginBonusPopup/Collect"));
		Assert.Equal(1000 + prize, App.Player.credits);
		Assert.Equal("0", PlayerPrefs.GetString("BonusWheelPrizeCache"));

		// The next free spin is a day away: back in the lobby nothing opens.
		BackToLobby(session);
		Assert.Null(session.Label("BonusWheelWindow/WheelGroup/SpinsLabel"));
		Assert.Equal(0, BonusWheelManager.NumberOfSpinsStatic);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheHappyHourCalendarShowsAWeekWithoutSpecialsInAGameWithoutHappyHours()
	{
		Session session = Returning(1000);
		Assert.True(session.Tap("CalendarButton"));
		int today = ((int)DateTime.Now.DayOfWeek + 6) % 7;
		for (int day = 0; day < 7; day++)
		{
			// Each day holds the "-----" key under its name.
			Assert.Equal("-----", session.Label("HappyHourCalendar/Days/calendarDay_" + day + "/Detail"));
			Assert.Equal(day == today, Host.Find("HappyHourCalendar/Days/calendarDay_" + day + "/Today").activeSelf);
		}
		Assert.Equal("Monday", session.Label("HappyHourCalendar/Days/calendarDay_0/DayLabel"));
		Assert.Null(SpecialsManager.GetCurrentHappyHour());
		Assert.False(SpecialsManager.IsActive(SpecialsManager.double_xp));
		Assert.True(session.Tap("HappyHourCalendar/Close"));
		Assert.Null(session.Label("HappyHourCalendar/Days/calendarDay_0/Detail"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheFifthCollectChecksOffTheStripsLastItemForTheMegaBonus()
	{
		Session session = Returning(1000, "player_last_wheel_spin", HoursAgo(1), "wheel_free_spin", 0, "player_last_daily_credits", HoursAgo(5), "BonusCollect_CurrentBonusLevel", 4);
		Assert.Equal("BONUS CREDITS", session.Label("BonusStrip/Label"));
		Assert.False(Host.Find("BonusStrip/Item4/Ready").activeSelf);
		Assert.True(session.Tap("LoginBonusPopup/Collect"));
		Assert.Equal("MEGA BONUS", session.Label("BonusStrip/Label"));
		Assert.True(Host.Find("BonusStrip/Item4/Ready").activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("BonusCollect_CurrentBonusLevel"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void QueensFavorRewardsACycleThatReachesTheNextLevel()
	{
		// The first level needs 1,000,000 of winnings; the cycle has five spins left.
		Session session = Returning(5000, "QF_winnings", "999999", "QF_spins_left", 5, "QueensFavorIntroduced", 1);
		EnterMachine(session, "ReelsOne");
		Assert.Equal("5", session.Label("QueensFavor/SpinsLeft"));
		Assert.Equal("1", session.Label("QueensFavor/Level"));
		for (int spin = 0; spin < 8 && session.Label("QueensFavorReward/Reward") == null; spin++)
		{
			SpinAndWait(session);
			// A big win offers the multiplier wheel first; the player closes it.
			session.Tap("MultiplierWheelWindow/Close");
			session.Wait(1f);
		}
		decimal reward = QueensFavorManager.rewardsThisSession;
		Assert.True(reward > 0);
		Assert.Equal("REWARD: " + Shown(reward), session.Label("QueensFavorReward/Reward"));
		Assert.Equal("2", session.Label("QueensFavorReward/ToLevel"));
		Assert.Equal(2, App.Player.Properties.queensFavorLevel);

		decimal credits = App.Player.credits;
		Assert.True(session.Tap("QueensFavorReward/Collect"));
		Assert.Equal(credits + reward, App.Player.credits);
		Assert.Equal("50", session.Label("QueensFavor/SpinsLeft"));
		Assert.True(session.Tap("HelpButton"));
		Assert.Equal("Help", session.Label("QueensFavor/Help/Text"));
		Assert.Equal("", Errors());
	}
}
