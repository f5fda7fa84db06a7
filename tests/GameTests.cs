using System;
using System.Globalization;
using Start;
using UnityEngine;
using Xunit;

// The slots game scene, entered from the lobby as a player does: spin, bet and lines, auto-spin, level up,
// out of credits and back to the lobby.
public class GameTests : PlayerTests
{
	[Fact]
	public void ASpinTakesTheBetAndPaysTheWin()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		decimal bet = Number(session.Label("TotalBetLabel"));
		Assert.True(bet > 0);

		decimal won = 0;
		for (int spin = 0; spin < 20 && won == 0; spin++)
		{
			decimal credits = App.Player.credits;
			decimal experience = App.Player.experience;
			Assert.True(session.Tap("SpinButton"));
			Assert.Equal(credits - bet, App.Player.credits);
			Assert.True(App.Player.experience > experience);
			WaitForSpinEnd(session);
			won = App.Player.credits - (credits - bet);
		}

		Assert.True(won > 0);
		Assert.Equal(Shown(won), session.Label("LastWinLabel"));
		Assert.Equal(Shown(App.Player.credits), session.Label("CreditsLabel"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void EveryMachineLoadsAndSpins()
	{
		// Level 70 opens every machine of the lobby; eleven days on, the two still to come (start/Prefabs/LevelManagerPrefab.cs)
		// are out too (the reset after each test puts the clock back).
		DateTimeCheat.Days = 11;
		Session session = ReturningPlayer(70, 1000000, 0);
		LevelDefinition[] levels = LevelManager.Instance.levels;
		Assert.Equal(Enum.GetValues(typeof(SlotMachine.MachineType)).Length, levels.Length);
		foreach (LevelDefinition level in levels)
		{
			EnterMachine(session, level.levelName);
			decimal bet = Number(session.Label("TotalBetLabel"));
			decimal credits = App.Player.credits;
			decimal experience = App.Player.experience;
			int plays = App.Player.LifetimePlays;
			SpinAndWait(session);
			// A respin (Double Diamond's nudge ...) runs by itself as a further play.
			Assert.True(App.Player.LifetimePlays > plays, level.levelName);
			Assert.True(App.Player.experience > experience, level.levelName);
			Assert.True(App.Player.credits >= credits - bet, level.levelName);
			Assert.Equal(Shown(App.Player.credits), session.Label("CreditsLabel"));
			Assert.True(session.Tap("BackToMenu"));
			session.Wait(4f);
			Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		}
		Assert.Equal("", Errors());
	}

	[Fact]
	public void BetButtonsChangeTheBetAndABetAboveTheCreditsIsLowered()
	{
		Session session = ReturningPlayer(30, 1500, 0);
		EnterMachine(session, "ReelsOne");
		decimal first = Number(session.Label("TotalBetLabel"));

		Assert.True(session.Tap("BetPlus"));
		decimal raised = Number(session.Label("TotalBetLabel"));
		Assert.True(raised > first);
		Assert.True(session.Tap("BetMinus"));
		Assert.Equal(first, Number(session.Label("TotalBetLabel")));

		Assert.True(session.Tap("MaxBet"));
		decimal max = Number(session.Label("TotalBetLabel"));
		Assert.True(max > raised);
		// Past the highest bet, + starts again from the lowest, and - from the lowest goes to the highest.
		Assert.True(session.Tap("BetPlus"));
		Assert.True(Number(session.Label("TotalBetLabel")) <= first);
		Assert.True(session.Tap("BetMinus"));
		Assert.Equal(max, Number(session.Label("TotalBetLabel")));

		// Lines count up to the machine's 20, then start again from one; the total bet is the bet times the lines.
		Assert.Equal("20", session.Label("Lines/LinesLabel"));
		Assert.True(session.Tap("Lines"));
		Assert.Equal("1", session.Label("Lines/LinesLabel"));
		Assert.Equal(max / 20, Number(session.Label("TotalBetLabel")));
		Assert.True(session.Tap("Lines"));
		Assert.Equal("2", session.Label("Lines/LinesLabel"));
		Assert.Equal(max / 10, Number(session.Label("TotalBetLabel")));
		Assert.True(session.Tap("MaxBet"));
		Assert.Equal("20", session.Label("Lines/LinesLabel"));
		Assert.Equal(max, Number(session.Label("TotalBetLabel")));

		// The max bet is above the credits: the spin lowers it to the highest bet the credits pay.
		Assert.True(max > App.Player.credits);
		decimal credits = App.Player.credits;
		Assert.True(session.Tap("SpinButton"));
		decimal paid = credits - App.Player.credits;
		Assert.True(paid > 0 && paid <= credits && paid < max);
		Assert.Equal(paid, Number(session.Label("TotalBetLabel")));
		session.Wait(6f);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AutoSpinRepeatsSpinsUntilSwitchedOff()
	{
		Session session = ReturningPlayer(1, 5000, 0);
		EnterMachine(session, "ReelsOne");
		int plays = App.Player.LifetimePlays;

		Assert.True(session.Tap("AutoSpin"));
		session.Wait(20f);
		Assert.True(App.Player.LifetimePlays >= plays + 3, "plays " + (App.Player.LifetimePlays - plays));

		Assert.True(session.Tap("AutoSpin"));
		session.Wait(8f);
		int stopped = App.Player.LifetimePlays;
		session.Wait(10f);
		Assert.Equal(stopped, App.Player.LifetimePlays);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ReachingTheNextLevelShowsTheLevelUpRewardToCollect()
	{
		// Level 1 needs 100 experience; a spin on ReelsOne gives its bet (20) as experience.
		Session session = ReturningPlayer(1, 600, 95);
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("SpinButton"));
		session.Wait(8f);

		Assert.Equal(2, App.Player.level);
		Assert.Equal("2", session.Label("LevelLabel"));
		Assert.Equal("2", session.Label("LevelupPopup/LevelLabel"));
		decimal reward = Number(session.Label("LevelupPopup/Rewards/RewardLabel"));
		Assert.True(reward > 0);

		decimal credits = App.Player.credits;
		Assert.True(session.Tap("Collect"));
		Assert.Equal(credits + reward, App.Player.credits);
		// A second tap on Collect while the popup closes grants no second reward.
		Assert.True(session.Tap("Collect"));
		Assert.Equal(credits + reward, App.Player.credits);
		session.Wait(3f);
		Assert.Null(session.Label("LevelupPopup/LevelLabel"));
		Assert.Equal(Shown(App.Player.credits), session.Label("CreditsLabel"));

		// FiveStar unlocks at level 2: back in the lobby it opens.
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		EnterMachine(session, "FiveStar");
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ASpinWithoutEnoughCreditsShowsOutOfCreditsAndTakesNothing()
	{
		Session session = ReturningPlayer(1, 5, 0);
		EnterMachine(session, "ReelsOne");
		Assert.True(Number(session.Label("TotalBetLabel")) > 5);

		Assert.True(session.Tap("SpinButton"));
		session.Wait(1f);
		Assert.Equal(5, App.Player.credits);
		Assert.Equal("Out of credits", session.Label("OutOfCreditsMessage/Message"));
		Assert.Equal("spin!", session.Label("SpinButton/SpinLabel"));

		Assert.True(session.Tap("OutOfCreditsMessage/Close"));
		session.Wait(1f);
		Assert.Null(session.Label("OutOfCreditsMessage/Message"));
		Assert.Equal(5, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void BackToMenuReturnsToTheLobbyWithTheCredits()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("SpinButton"));
		session.Wait(6f);
		decimal credits = App.Player.credits;

		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.Equal(Shown(credits), session.Label("TopBar/Credits"));
		Assert.Equal(credits.ToString(), PlayerPrefs.GetString("player_credits"));

		// The lobby opens a machine again.
		EnterMachine(session, "Stacked");
		Assert.Equal("", Errors());
	}
}
