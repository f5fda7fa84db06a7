using System;
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

// The mini-games, entered from a machine as a player does: a spin that lands the mini-game symbols loads the level's
// MiniGame_ scene over the reels; its last window's collect button ends it and the spin pays what it won.
public class MiniGameTests : PlayerTests, IDisposable
{
	LevelDefinition changedLevel;

	// The level data and the game's statics outlive a session: ReelsOne gets its Stairway back, no mini-game stays on.
	void IDisposable.Dispose()
	{
		if (changedLevel != null)
		{
			changedLevel.miniGame = LevelManager.MiniGame.Stairway;
		}
		Game.playing_miniGame = false;
		Dispose();
	}

	// Spins with the mini-game symbols forced onto the reels (the engine's own debug switch) until the scene is up.
	static void TriggerMiniGame(Session session)
	{
		SlotsEngine.Instance.debugForceMinigame = true;
		Assert.True(session.Tap("SpinButton"));
		SlotsEngine.Instance.debugForceMinigame = false;
		WaitUntil(session, () => GameObject.Find("MiniGameRoot") != null, 20f, 0.5f);
		Assert.NotNull(GameObject.Find("MiniGameRoot"));
		session.Wait(1f);
	}

	// No machine's spin plays the Wheel or the Hunt: the test gives ReelsOne's level that mini-game.
	void EnterWithMiniGame(Session session, LevelManager.MiniGame miniGame)
	{
		changedLevel = Array.Find(LevelManager.Instance.levels, level => level.levelName == "ReelsOne");
		changedLevel.miniGame = miniGame;
		EnterMachine(session, "ReelsOne");
	}

	// Picks the first cloud of each row until the climb ends; returns the total the results window shows.
	static decimal ClimbStairway(Session session)
	{
		for (int row = 1; row <= 6 && session.Label("Results/ResultsLabel") == null; row++)
		{
			Assert.True(session.Tap("Clouds/" + row + "/1/Cloud"), "row " + row);
			session.Wait(3f);
		}
		return Number(session.Label("Results/ResultsLabel"));
	}

	[Fact]
	public void AMiniGameTriggeredByASpinPaysItsWinWhenCollected()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		decimal credits = App.Player.credits - Number(session.Label("TotalBetLabel"));
		TriggerMiniGame(session);
		Assert.Equal(StairwayScene.Name, GameControlUI.Instance.GetMiniGame());
		Assert.False(session.Tap("BetPlus"));

		decimal won = ClimbStairway(session);
		Assert.True(won > 0);
		Assert.Equal(credits, App.Player.credits);
		Assert.True(session.Tap("Results/Collect"));
		WaitForSpinEnd(session);
		Assert.Null(GameObject.Find("MiniGameRoot"));
		SlotMachine machine = SlotsEngine.Instance.machine;
		Assert.Equal(won, machine.minigameCreditValue);
		Assert.True(machine.finalCreditPayout >= won);
		Assert.Equal(credits + machine.finalCreditPayout, App.Player.credits);
		Assert.Equal(Shown(machine.finalCreditPayout), session.Label("LastWinLabel"));

		// The reels play on.
		SpinAndWait(session);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheControlsSlidOffTheScreenDuringAMiniGameReachNoTap()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		TriggerMiniGame(session);
		Assert.False(session.Tap("SpinButton"));
		Assert.False(session.Tap("BackToMenu"));
		session.Wait(2f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("MiniGameRoot"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AStairwayClimbEndingOnABlankInRowFivePaysItsTotalOnce()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		decimal credits = App.Player.credits - Number(session.Label("TotalBetLabel"));
		TriggerMiniGame(session);

		// Rows 1-4 on a cloud with credits, row 5 on a blank one.
		for (int row = 1; row <= 5; row++)
		{
			int cloud = 1;
			while ((Host.Find("Clouds/" + row + "/" + cloud).GetComponent<CloudButton>().creditValue == 0) != (row == 5))
			{
				cloud++;
			}
			Assert.True(session.Tap("Clouds/" + row + "/" + cloud + "/Cloud"), "row " + row);
			session.Wait(3f);
		}
		decimal won = Number(session.Label("Results/ResultsLabel"));
		Assert.True(session.Tap("Results/Collect"));
		WaitForSpinEnd(session);
		SlotMachine machine = SlotsEngine.Instance.machine;
		Assert.Equal(won, machine.minigameCreditValue);
		Assert.Equal(credits + machine.finalCreditPayout, App.Player.credits);
		Assert.Equal(1, PlayerPrefs.GetInt("totalPlaysMiniGame_ReelsOne"));
		Assert.Equal("", Errors());
	}

	// Two rows below the top: the climb reaches it and pays the final bonus, and the next climb starts at the bottom again.
	[Fact]
	public void AStairwayClimbReachingTheTopStartsTheNextClimbAtTheBottom()
	{
		Session session = ReturningPlayer(1, 600, "Stairway_ClearedRows", 48);
		EnterMachine(session, "ReelsOne");
		TriggerMiniGame(session);
		for (int row = 1; row <= 2; row++)
		{
			int cloud = 1;
			while (Host.Find("Clouds/" + row + "/" + cloud).GetComponent<CloudButton>().creditValue == 0)
			{
				cloud++;
			}
			Assert.True(session.Tap("Clouds/" + row + "/" + cloud + "/Cloud"), "row " + row);
			session.Wait(4f);
		}
		Assert.NotNull(session.Label("FinalWin/BonusLabel"));
		Assert.True(session.Tap("Results/Collect"));
		WaitForSpinEnd(session);
		Assert.Equal(0, PlayerPrefs.GetInt("Stairway_ClearedRows"));
		TriggerMiniGame(session);
		Assert.Equal(0f, GameObject.Find("DragPanel").transform.localPosition.y);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void PressLuckPlaysThreeTurnsAndPaysTheirTotal()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "Stacked");
		TriggerMiniGame(session);
		Assert.Equal(PressLuckScene.Name, GameControlUI.Instance.GetMiniGame());
		Assert.Equal("0 / 20", session.Label("PressLuckGameUI/ItemsFound"));

		int turns = 0;
		for (int step = 0; step < 30 && session.Label("FinalWinWindow/AmountLabel") == null; step++)
		{
			if (session.Tap("StopButton"))
			{
				turns++;
			}
			else if (!session.Tap("WinWindow/Close"))
			{
				session.Tap("HiddenItemCollect");
			}
			session.Wait(1f);
		}
		Assert.Equal(3, turns);
		Assert.Equal(PlayerPrefs.GetInt("PressLuck_ItemsFound") + " / 20", session.Label("PressLuckGameUI/ItemsFound"));
		decimal won = SlotsEngine.Instance.machine.minigameCreditValue;
		Assert.Equal(Shown(won), session.Label("FinalWinWindow/AmountLabel"));
		Assert.True(session.Tap("FinalWinWindow/Collect"));
		WaitForSpinEnd(session);
		Assert.Equal(won, SlotsEngine.Instance.machine.minigameCreditValue);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TapCountsTheTapsInTenSecondsAndAMultiplierCardMultipliesThem()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "Tumble");
		TriggerMiniGame(session);
		Assert.Equal(TapScene.Name, GameControlUI.Instance.GetMiniGame());
		// Taps before the countdown ends count for nothing.
		Assert.True(session.Tap("TapHere"));
		session.Wait(9f);
		Assert.NotNull(session.Label("Timer/TimeLeft"));
		for (int tap = 0; tap < 40; tap++)
		{
			Assert.True(session.Tap("TapHere"));
		}
		Assert.Equal("40", session.Label("TapScreen/Taps"));
		session.Wait(13f);
		Assert.Equal("40", session.Label("MultiplierWindow/Score"));

		Assert.True(session.Tap("Multiplier2"));
		// One pick only.
		Assert.True(session.Tap("Multiplier1"));
		Assert.Null(session.Label("Multiplier1/Value"));
		string multiplier = session.Label("Multiplier2/Value");
		Assert.StartsWith("x", multiplier);
		session.Wait(3f);
		decimal won = SlotsEngine.Instance.machine.minigameCreditValue;
		Assert.True(won > 0);
		Assert.Equal(Shown(won), session.Label("WinWindow/AmountLabel"));
		Assert.True(session.Tap("WinWindow/Collect"));
		WaitForSpinEnd(session);
		Assert.Equal(won, SlotsEngine.Instance.machine.minigameCreditValue);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheWheelPaysTheWedgeItStopsOnAndEveryFifthWheelIsMega()
	{
		Session session = ReturningPlayer(1, 600, 0);
		PlayerPrefs.SetInt("Wheel_ItemsFound", 3);
		EnterWithMiniGame(session, LevelManager.MiniGame.Wheel);
		decimal[] normal = null;
		for (int round = 4; round <= 5; round++)
		{
			TriggerMiniGame(session);
			Assert.Equal(WheelScene.Name, GameControlUI.Instance.GetMiniGame());
			WheelWedge[] wedges = UnityEngine.Object.FindObjectsOfType<WheelWedge>();
			Assert.Equal(16, wedges.Length);
			decimal[] values = Array.ConvertAll(wedges, wedge => wedge.Value);
			if (round == 5)
			{
				// The mega wheel: its notice first, and every wedge worth more than on the normal wheel.
				Assert.True(session.Tap("MegaNotification/Close"));
				Assert.True(Array.TrueForAll(values, value => value > Max(normal)));
			}
			normal = values;
			Assert.True(session.Tap("SpinWheel"));
			session.Wait(4f);
			decimal won = SlotsEngine.Instance.machine.minigameCreditValue;
			Assert.Contains(won, values);
			Assert.Equal(round % 5, PlayerPrefs.GetInt("Wheel_ItemsFound"));
			Assert.Equal("Next mega wheel: " + round % 5 + "/5", session.Label("MegaProgress/ProgressLabel"));
			Assert.True(session.Tap("MegaProgress/Close"));
			session.Wait(1f);
			Assert.Equal(Shown(won), session.Label("WinWindow/AmountLabel"));
			Assert.True(session.Tap("WinWindow/Collect"));
			WaitForSpinEnd(session);
			Assert.Equal(won, SlotsEngine.Instance.machine.minigameCreditValue);
		}
		Assert.Equal("", Errors());
	}

	static decimal Max(decimal[] values)
	{
		decimal max = 0;
		foreach (decimal value in values)
		{
			max = Math.Max(max, value);
		}
		return max;
	}

	[Fact]
	public void TheHuntPaysItsPicksAndABombEndsIt()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterWithMiniGame(session, LevelManager.MiniGame.Hunt);
		bool bombed = false;
		// Hunts until one has met a bomb (about one in two does).
		for (int round = 1; round <= 8 && !bombed; round++)
		{
			TriggerMiniGame(session);
			Assert.Equal(HuntScene.Name, GameControlUI.Instance.GetMiniGame());
			decimal prizes = 0;
			int picks = 0;
			bool bomb = false;
			while (picks < 3 && !bomb)
			{
				picks++;
				Assert.True(session.Tap("Field/Place" + picks));
				string prize = session.Label("Place" + picks + "/Prize/CreditsAmount");
				bomb = prize == null;
				prizes += bomb ? 0 : Number(prize);
				// A place is picked once.
				session.Tap("Field/Place" + picks);
				if (!bomb)
				{
					Assert.EndsWith(picks + " / 3", session.Label("HuntGameUI/Progress"));
				}
				session.Wait(1f);
			}
			bombed |= bomb;
			decimal won = SlotsEngine.Instance.machine.minigameCreditValue;
			Assert.Equal(Shown(prizes), Shown(won));
			string collect = won < 1 ? "SorryScreen/Collect" : "WinWindow/Collect";
			Assert.True(session.Tap(collect));
			WaitForSpinEnd(session);
		}
		Assert.True(bombed);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void FiveStarsFreeSpinsEndInAPickThatTurnsOverTheirMultipleAndPaysIt()
	{
		Session session = ReturningPlayer(70, 100000, 0, 5);
		EnterMachine(session, "FiveStar");
		SlotsEngine.Instance.debugForceFreespin = true;
		Assert.True(session.Tap("SpinButton"));
		SlotsEngine.Instance.debugForceFreespin = false;
		WaitUntil(session, () => session.Label("FreeSpinStartBar/SpinsLabel") != null, 30f, 0.5f);
		Assert.NotNull(session.Label("FreeSpinStartBar/SpinsLabel"));
		session.Wait(3f);
		decimal credits = App.Player.credits;
		Assert.True(session.Tap("SpinEmButton"));
		WaitUntil(session, () => session.Label("ChooseABonus/WinAmount") != null, 120f, 0.5f);
		session.Wait(1f);
		FiveStarSlotMachine machine = (FiveStarSlotMachine)SlotsEngine.Instance.machine;
		decimal won = machine.totalFreespinPayout;
		int multiple = machine.freespinTotalMult;
		Assert.True(multiple > 1);
		Assert.Equal(Shown(won) + " x", session.Label("ChooseABonus/WinAmount"));
		// The stars' multiple is paid with the last free spin; the pick shows it.
		Assert.Equal(credits + won * multiple, App.Player.credits);

		Assert.True(session.Tap("Pick1/Card"));
		// One pick only.
		Assert.False(session.Tap("Pick1/Card"));
		Assert.False(session.Tap("Pick0/Card"));
		Assert.Equal(multiple.ToString(), session.Label("Pick1/Result/Multiplier"));
		Assert.NotEqual(multiple.ToString(), session.Label("Pick0/Result/Multiplier"));
		session.Wait(3f);
		Assert.Equal(Shown(won * multiple), session.Label("ChooseABonus/Total"));
		session.Wait(2f);
		Assert.Null(session.Label("ChooseABonus/Total"));
		Assert.Equal(Shown(won * multiple), session.Label("FreeSpinResults/TotalWon"));
		WaitForSpinEnd(session);
		Assert.Equal(credits + won * multiple, App.Player.credits);
		Assert.Equal("", Errors());
	}

	// Spins until a spin wins and the double-up button shows, then opens the double-up with that win at stake.
	static void OpenDoubleUp(Session session)
	{
		for (int spin = 0; spin < 30 && !session.Tap("DoubleUpButton"); spin++)
		{
			SpinAndWait(session);
		}
		session.Wait(1f);
		Assert.NotNull(session.Label("DoubleUp/Winnings"));
	}

	[Fact]
	public void DoubleUpPaysTwiceTheWinOnTheColourFourTimesOnTheSuitAndNothingOnALoss()
	{
		Session session = ReturningPlayer(2, 600, 0);
		EnterMachine(session, "ReelsOne");
		bool colourWon = false, suitWon = false, lost = false;
		for (int round = 0; round < 20 && !(colourWon && suitWon && lost); round++)
		{
			OpenDoubleUp(session);
			decimal stake = Game.DubZilch.last_awarded_amount;
			decimal credits = App.Player.credits;
			Assert.Equal(Shown(stake), session.Label("DoubleUp/Winnings"));
			Assert.Equal(Shown(stake * 4), session.Label("DoubleUp/FourTimes"));
			Assert.Equal("Take", session.Label("DoubleUp/Take/TakeLabel"));
			// A colour first, then, once that won, a suit on the doubled win.
			foreach (string pick in new[] { "Red", "Spade" })
			{
				int choice = pick == "Red" ? Game.DubZilch.RED : Game.DubZilch.SPADE;
				Assert.True(session.Tap("DoubleUp/" + pick));
				// The card is drawn, turns over, and the win counts up.
				session.Wait(3.5f);
				if ((Game.DubZilch.cardDrawn & choice) == 0)
				{
					stake = 0;
					break;
				}
				stake *= pick == "Red" ? 2 : 4;
				colourWon |= pick == "Red";
				suitWon |= pick == "Spade";
				Assert.Equal(stake, Game.DubZilch.last_awarded_amount);
				Assert.Equal(Shown(stake), session.Label("DoubleUp/Winnings"));
				Assert.Equal(Shown(stake * 2), session.Label("DoubleUp/TwoTimes"));
			}
			if (stake > 0)
			{
				Assert.True(session.Tap("DoubleUp/Take"));
			}
			else
			{
				lost = true;
				Assert.Equal(0, Game.DubZilch.last_awarded_amount);
				Assert.Equal("Lost", session.Label("DoubleUp/Lost/Message"));
				// One loss ends it: no pick is taken any more. From level 2 the loss offers a second chance (a timed
				// sale) beside Take, which now reads Exit.
				Assert.True(session.Tap("DoubleUp/Black"));
				Assert.NotNull(GameObject.Find("DoubleUp/SecondChance"));
				Assert.Equal("Exit", session.Label("DoubleUp/Take/TakeLabel"));
				Assert.True(session.Tap("DoubleUp/Take"));
			}
			session.Wait(1f);
			Assert.Null(session.Label("DoubleUp/Winnings"));
			Assert.Equal(credits + stake, App.Player.credits);
			// A loss hides the last win.
			UILabel lastWin = GameObject.Find("LastWinLabel").GetComponent<UILabel>();
			Assert.Equal(stake > 0 ? Shown(stake) : "0", stake > 0 ? lastWin.text : lastWin.alpha.ToString());
		}
		Assert.True(colourWon && suitWon && lost);
		Assert.Equal("", Errors());
	}
}
