using System;
using System.Linq;
using System.Reflection;
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

// The game screen's features, as a player meets them: free spins, respins, bonus spins, each machine's own
// feature display and the pay table.
public class FreeSpinTests : PlayerTests
{
	// Spins until free spins trigger and their start bar shows; the engine's debug switch places their scatter, as
	// other scene parts draw from the same seeded random numbers.
	static void SpinUntilFreeSpins(Session session, int spins)
	{
		SlotsEngine.Instance.debugForceFreespin = true;
		for (int spin = 0; spin < spins && session.Label("FreeSpinStartBar/SpinsLabel") == null; spin++)
		{
			Assert.True(session.Tap("SpinButton"));
			WaitUntil(session, () => session.Label("FreeSpinStartBar/SpinsLabel") != null || session.Label("SpinButton/SpinLabel") == "spin!", 30f, 0.5f);
			session.Wait(3f);
		}
		SlotsEngine.Instance.debugForceFreespin = false;
		Assert.NotNull(session.Label("FreeSpinStartBar/SpinsLabel"));
	}

	[Fact]
	public void FreeSpinsStartFromTheirBarRunWithoutTheBetAndEndWithTheirWinnings()
	{
		Session session = ReturningPlayer(70, 100000, 0, 4);
		EnterMachine(session, "Casino");
		SpinUntilFreeSpins(session, 5);
		SlotMachine machine = SlotsEngine.Instance.machine;
		int gained = machine.GetTokenCount(SlotMachine.SpinType.FREESPIN);
		Assert.True(gained > 0);
		Assert.Equal(gained.ToString(), session.Label("FreeSpinStartBar/SpinsLabel"));
		decimal credits = App.Player.credits;
		int plays = App.Player.LifetimePlays;

		Assert.True(session.Tap("SpinEmButton"));
		Assert.Equal((gained - 1).ToString(), session.Label("FreeSpinStatusBar/SpinsRemaining"));
		WaitUntil(session, () => session.Label("FreeSpinResults/TotalWon") != null, 120f, 0.5f);
		Assert.Equal(Shown(machine.totalFreespinPayout), session.Label("FreeSpinResults/TotalWon"));
		Assert.True(App.Player.LifetimePlays >= plays + gained);
		Assert.Equal(credits + machine.totalFreespinPayout, App.Player.credits);
		Assert.Equal(SlotMachine.SpinType.NONE, machine.NextToken());
		session.Wait(4f);
		Assert.Null(session.Label("FreeSpinResults/TotalWon"));
		Assert.Null(session.Label("FreeSpinStatusBar/SpinsRemaining"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheBetButtonsAndTheWayBackRefuseTapsWhileASpinOrFreeSpinsRun()
	{
		Session session = ReturningPlayer(70, 100000, 0, 4);
		EnterMachine(session, "Casino");
		string bet = session.Label("TotalBetLabel");
		Assert.True(session.Tap("SpinButton"));
		Assert.False(session.Tap("BetPlus"));
		Assert.False(session.Tap("MaxBet"));
		WaitForSpinEnd(session);
		SpinUntilFreeSpins(session, 5);
		int spins = SlotsEngine.Instance.machine.GetTokenCount(SlotMachine.SpinType.FREESPIN);

		Assert.True(session.Tap("SpinEmButton"));
		Assert.False(session.Tap("BetPlus"));
		Assert.False(session.Tap("MaxBet"));
		Assert.False(session.Tap("BackToMenu"));
		session.Wait(2f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.Equal(bet, session.Label("TotalBetLabel"));
		Assert.Equal((spins - 1).ToString(), session.Label("FreeSpinStatusBar/SpinsRemaining"));
		Assert.Equal("", Errors());
	}
	// Waits until the spin and what it brought are over: no token left and the engine idle.
	static void WaitForFeatureEnd(Session session)
	{
		int idle = 0;
		for (float waited = 0f; waited < 120f && idle < 8; waited += 0.5f)
		{
			session.Wait(0.5f);
			idle = SlotsEngine.Instance.IsIdle() && SlotsEngine.Instance.machine.NextToken() == SlotMachine.SpinType.NONE ? idle + 1 : 0;
		}
		Assert.Equal(8, idle);
	}

	[Fact]
	public void ARespinRunsByItselfWithoutTheBetAndPays()
	{
		// Phoenix Deluxe: a win brings a respin at twice the pay, then three and five times, until a respin loses.
		Session session = ReturningPlayer(70, 100000, 0, 6);
		EnterMachine(session, "PhoenixDeluxe");
		PlayerProperties stats = App.Player.Properties;
		decimal bet = Number(session.Label("TotalBetLabel"));
		decimal credits = App.Player.credits;
		decimal won = stats.TotalWon;
		decimal paid = stats.PaidSpins;

		Assert.True(session.Tap("SpinButton"));
		WaitUntil(session, () => SlotsEngine.Instance.machine.spinType == SlotMachine.SpinType.RESPIN, 20f, 0.1f);
		Assert.Equal(SlotMachine.SpinType.RESPIN, SlotsEngine.Instance.machine.spinType);
		decimal wonBeforeRespins = stats.TotalWon;
		Assert.True(wonBeforeRespins > won);
		WaitForFeatureEnd(session);
		Assert.Equal(paid + 1, stats.PaidSpins);
		Assert.True(stats.TotalWon > wonBeforeRespins);
		Assert.Equal(credits - bet + stats.TotalWon - won, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void CasinosWinningStreakTurnsItsReelsWildAndLocksThem()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 5);
		EnterMachine(session, "Casino");
		CasinoSlotMachine machine = (CasinoSlotMachine)SlotsEngine.Instance.machine;
		// With this seed the second spin wins in the streak that a stack of wilds on the last reel started.
		Assert.True(SpinUntil(session, () => machine.winningStreak > 1, 3));
		int reel = machine.numberOfReels - machine.winningStreak;
		// The reel's symbols turn wild and their win boxes show the lock.
		WaitUntil(session, () => WinBoxes.Instance.GetWinBoxHighlighter(reel, 0).isLocked, 5f, 0.1f);
		for (int row = 0; row < machine.numberOfRows; row++)
		{
			WinBoxHighlighter box = WinBoxes.Instance.GetWinBoxHighlighter(reel, row);
			Assert.True(box.isLocked);
			Assert.True(box.reelSymbolLockEffect.lockEffectRoot.gameObject.activeInHierarchy);
		}
		WaitForFeatureEnd(session);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void BonusSpinsFromTheLobbyArePlayedOnTheChosenMachineWithoutTheBet()
	{
		Session session = ReturningPlayer(1, 600, 0);
		Assert.True(session.Tap("Button5BonusSpins"));
		Assert.Equal("[ffffff]Choose a machine for your 5 bonus spins[-]", session.Label("BonusSpinsChooseMachine/ChooseAMachine"));
		EnterMachine(session, "ReelsOne");
		Assert.Equal("5", session.Label("BonusSpinCount/BonusSpinsLabel"));

		decimal credits = App.Player.credits;
		decimal won = App.Player.Properties.TotalWon;
		for (int spin = 4; spin >= 0; spin--)
		{
			SpinAndWait(session);
			Assert.Equal(spin > 0 ? spin.ToString() : null, session.Label("BonusSpinCount/BonusSpinsLabel"));
		}
		Assert.Equal(credits + App.Player.Properties.TotalWon - won, App.Player.credits);

		// The bonus spins are over: the next spin takes the bet.
		decimal bet = Number(session.Label("TotalBetLabel"));
		credits = App.Player.credits;
		Assert.True(session.Tap("SpinButton"));
		Assert.Equal(credits - bet, App.Player.credits);
		WaitForSpinEnd(session);
		Assert.Equal("", Errors());
	}
	static void BackToLobby(Session session)
	{
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
	}

	[Fact]
	public void EachMachineShowsItsOwnFeatureDisplayWithTheValuesOfItsSpins()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 2);

		// Golden Dragon: the orbs carry the free games' line multipliers; no other machine's display is there.
		EnterMachine(session, "GoldenDragon");
		SpinAndWait(session);
		GoldenDragonSlotMachine dragon = (GoldenDragonSlotMachine)SlotsEngine.Instance.machine;
		for (int i = 0; i < dragon.freegameLineMultList.Count; i++)
		{
			Assert.Equal("x" + dragon.freegameLineMultList[i], session.Label("GoldenDragonUI/Orbs/Orb" + i + "/Orb/Multiplier"));
		}
		Assert.Null(Host.Find("FlamingPhoenixUI"));
		Assert.Null(Host.Find("WealthGodUI"));
		BackToLobby(session);

		// Mystery Stacks: before the reels turn, a spinner over each reel stops on the symbol that reel stacks.
		EnterMachine(session, "MysteryStacks");
		SpinAndWait(session);
		string[] mystery = ((MysteryStacksSlotMachine)SlotsEngine.Instance.machine).mysterySymbols;
		for (int i = 0; i < mystery.Length; i++)
		{
			Assert.Equal(mystery[i], Host.Find("MysterySymbolSpinners/Spinner" + i).GetComponent<UISprite>().spriteName);
		}
		Assert.Null(Host.Find("GoldenDragonUI"));
		BackToLobby(session);

		// Flaming Phoenix: a win's respin shows its multiplier in the fire ball.
		EnterMachine(session, "FlamingPhoenix");
		string shown = null;
		for (int spin = 0; spin < 10 && shown == null; spin++)
		{
			Assert.True(session.Tap("SpinButton"));
			for (float waited = 0f; waited < 30f && shown == null && !(SlotsEngine.Instance.IsIdle() && waited > 6f); waited += 0.25f)
			{
				session.Wait(0.25f);
				if (SlotsEngine.Instance.machine.spinType == SlotMachine.SpinType.RESPIN && session.Label("FlamingPhoenixUI/Multiplier") != "x1")
				{
					shown = session.Label("FlamingPhoenixUI/Multiplier");
				}
			}
		}
		Assert.Equal("x" + SlotsEngine.Instance.machine.creditWinningsMult, shown);
		Assert.NotEqual("x1", shown);
		WaitForFeatureEnd(session);
		BackToLobby(session);

		// Wealth God: its multiplier bar.
		EnterMachine(session, "WealthGod");
		SpinAndWait(session);
		Assert.Equal("x2", session.Label("WealthGodUI/Multiplier"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ThePayTableOnTheHelpPageListsTheMachinesPayouts()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("FullScreenButton"));
		session.Wait(1f);
		// One row per line symbol, the highest first: the counts that pay and their prizes, highest count first.
		Assert.Equal(10, Host.Find("HelpContents(Clone)/Paytable").transform.childCount);
		Assert.Equal("10", Host.Find("Paytable/001/Symbol/Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("5\n4\n3\n2", session.Label("Paytable/001/Count"));
		Assert.Equal("1440\n290\n120\n15", session.Label("Paytable/001/Prize"));
		Assert.Equal("01", Host.Find("Paytable/010/Symbol/Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("5\n4\n3", session.Label("Paytable/010/Count"));
		Assert.Equal("140\n30\n15", session.Label("Paytable/010/Prize"));
		Assert.Equal("", Errors());
	}

	// Taps spin until what the test looks for shows (checked every tenth of a second), at most this many spins.
	static bool SpinUntil(Session session, Func<bool> shown, int spins)
	{
		for (int spin = 0; spin < spins; spin++)
		{
			Assert.True(session.Tap("SpinButton"));
			for (float waited = 0f; waited < 20f; waited += 0.1f)
			{
				session.Wait(0.1f);
				if (shown())
				{
					return true;
				}
				if (waited > 4f && SlotsEngine.Instance.IsIdle() && session.Label("SpinButton/SpinLabel") == "spin!")
				{
					break;
				}
			}
		}
		return false;
	}

	[Fact]
	public void BirthdayPartysFreeSpinsTakeThePickedFeatureSetOrTheDrawnOneOnARandomPick()
	{
		foreach (string pick in new string[] { "Choice1", "RandomPick" })
		{
			Session session = ReturningPlayer(70, 1000000, 0, 10);
			EnterMachine(session, "BirthdayParty");
			Assert.True(SpinUntil(session, () => Host.Find("FreeSpinUI/BirthdayPartyChoice").activeInHierarchy, 3));
			SlotMachine machine = SlotsEngine.Instance.machine;
			int drawn = machine.GetTokenCount(SlotMachine.SpinType.FREESPIN);
			Assert.True(session.Tap(pick));
			session.Wait(1.5f);
			Assert.False(Host.Find("FreeSpinUI/BirthdayPartyChoice").activeInHierarchy);
			// The second set is 10 spins at twice the pay; the random pick keeps the set the machine drew.
			int spins = pick == "Choice1" ? 10 : drawn;
			Assert.Equal(spins.ToString(), session.Label("FreeSpinStartBar/SpinsLabel"));
			Assert.Equal(spins, machine.GetTokenCount(SlotMachine.SpinType.FREESPIN));
			if (pick == "Choice1")
			{
				Assert.True(session.Tap("SpinEmButton"));
				WaitUntil(session, () => machine.spinType == SlotMachine.SpinType.FREESPIN, 5f, 0.1f);
				Assert.Equal(SlotMachine.SpinType.FREESPIN, machine.spinType);
				Assert.Equal(2, machine.creditWinningsMult);
			}
			Assert.Equal("", Errors());
		}
	}

	[Fact]
	public void AtlantisCitysFreeSpinsEndInItsResultsWithTheBonusSymbolsAndWinnings()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 2);
		EnterMachine(session, "AtlantisCity");
		SpinUntilFreeSpins(session, 5);
		AtlantisSlotMachine machine = (AtlantisSlotMachine)SlotsEngine.Instance.machine;
		Assert.True(session.Tap("SpinEmButton"));
		WaitUntil(session, () => session.Label("AtlantisCityResults/TotalBonusCount") != null, 120f, 0.5f);
		Assert.Equal(machine.totalFreespinBonusSymbols.ToString(), session.Label("AtlantisCityResults/TotalBonusCount"));
		Assert.Equal(machine.totalFreespinPayout.ToString(), session.Label("AtlantisCityResults/TotalBonusValue"));
		Assert.Null(session.Label("FreeSpinResults/TotalWon"));

		Assert.True(session.Tap("AtlantisCityResults/Continue"));
		Assert.Null(session.Label("AtlantisCityResults/TotalBonusCount"));
		Assert.Equal(Shown(machine.totalFreespinPayout), session.Label("FreeSpinResults/TotalWon"));
		Assert.Equal("", Errors());
	}

	// The reel whose expanding-wild effect shows, or -1.
	static int ExpandedReel()
	{
		for (int reel = 0; reel < SlotsEngine.Instance.machine.numberOfReels; reel++)
		{
			if (ReelsManager.Instance.reelFX.GetReelFX<ReelFX.ReelFXTypeExpandingSymbol>(reel).gameObject.activeInHierarchy)
			{
				return reel;
			}
		}
		return -1;
	}

	static void AssertExpandedFrom(int reel, int row)
	{
		Assert.Equal(row, ReelsManager.Instance.reelFX.GetReelFX<ReelFX.ReelFXTypeExpandingSymbol>(reel).fullSymbolGrowEffect.desiredIndex);
		for (int r = 0; r < SlotsEngine.Instance.machine.numberOfRows; r++)
		{
			Assert.Equal(SlotMachine.SYMBOL_WILD, SlotsEngine.Instance.machine.GetSymbol(reel, r));
		}
	}

	[Fact]
	public void StarburstsWildExpandsOverItsReelWhichHoldsForARespin()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 1);
		EnterMachine(session, "Starburst");
		StarburstSlotMachine machine = (StarburstSlotMachine)SlotsEngine.Instance.machine;
		int reel = -1;
		Assert.True(SpinUntil(session, () => (reel = ExpandedReel()) >= 0, 1));
		Assert.True(machine.reelsExpandingAndLocking[reel]);
		AssertExpandedFrom(reel, machine.rowToExpandFrom[reel]);
		Assert.True(machine.reelsLocked[reel]);
		Assert.Equal(SlotMachine.SpinType.RESPIN, machine.NextToken());
		WaitForFeatureEnd(session);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void DoubleDiamondsNudgedReelsScrollTheirEffectsTheirOwnWay()
	{
		// A symbol that nudges its reel down stands on the top row (the last reel is not nudged down), or one that nudges
		// it up on the bottom row: each nudged reel's effect scrolls its own way before the respin moves them.
		Session session = ReturningPlayer(70, 1000000, 0, 2);
		EnterMachine(session, "DoubleDiamond");
		SlotMachine machine = SlotsEngine.Instance.machine;
		Assert.True(SpinUntil(session, () => machine.reelNudgeSteps.Contains(-1) && machine.reelNudgeSteps.Last() != -1, 20));
		int[] steps = (int[])machine.reelNudgeSteps.Clone();
		WaitUntil(session, () => machine.spinType == SlotMachine.SpinType.RESPIN, 20f, 0.1f);
		for (int reel = 0; reel < steps.Length; reel++)
		{
			if (steps[reel] != 0)
				Assert.Equal(steps[reel], Math.Sign(ReelsManager.Instance.reelFX.GetReelFX<ReelFX.ReelFXTypeNudge>(reel).scrollUVs.scrollSpeed.y));
		}
		WaitForFeatureEnd(session);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void WomanDeluxesWildsExpandOverTheSecondAndFourthReelsInFreeSpins()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 2);
		EnterMachine(session, "WomanDeluxe");
		SpinUntilFreeSpins(session, 5);
		WomanDeluxeSlotMachine machine = (WomanDeluxeSlotMachine)SlotsEngine.Instance.machine;
		Assert.Equal(-1, ExpandedReel());
		Assert.True(session.Tap("SpinEmButton"));
		int reel = -1;
		WaitUntil(session, () => (reel = ExpandedReel()) >= 0, 120f, 0.1f);
		Assert.Equal(SlotMachine.SpinType.FREESPIN, machine.spinType);
		Assert.True(reel == 1 || reel == 3);
		Assert.True(machine.reelsExpanding[reel]);
		AssertExpandedFrom(reel, machine.rowToExpandFrom[reel]);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void PitsMarksEachRowsBlankAndDashesItsOtherRows()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 1);
		EnterMachine(session, "Pits");
		SpinAndWait(session);
		// A row with a blank symbol shows the bad-row effect on the blank's reel; the others their dash on the first reel.
		int[] bad = ((PitsSlotMachine)SlotsEngine.Instance.machine).badSymbolReels;
		Assert.Contains(-1, bad);
		Assert.Contains(bad, b => b >= 0);
		for (int row = 0; row < bad.Length; row++)
		{
			ReelFX.ReelFXTypeExpandingRow fx = ReelsManager.Instance.reelFX.GetReelFX<ReelFX.ReelFXTypeExpandingRow>(Math.Max(bad[row], 0));
			Assert.True(fx.gameObject.activeInHierarchy);
			Assert.True((bad[row] < 0 ? fx.fullRowGrowEffect.dashEffects : fx.fullRowGrowEffect.rowEffects)[row].activeInHierarchy);
		}
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TumbleBurstsAWinsSymbolsAndTheOthersFallIntoTheirPlace()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 1);
		EnterMachine(session, "Tumble");
		TumblerSlotMachine machine = (TumblerSlotMachine)SlotsEngine.Instance.machine;
		decimal bet = Number(session.Label("TotalBetLabel"));
		decimal credits = App.Player.credits;
		decimal won = App.Player.Properties.TotalWon;
		string[,] before = null;
		bool[,] burst = null;
		Assert.True(SpinUntil(session, () =>
		{
			if (machine.NextToken() == SlotMachine.SpinType.RESPIN && before == null)
			{
				before = new string[machine.numberOfReels, machine.numberOfRows];
				for (int reel = 0; reel < machine.numberOfReels; reel++)
				{
					for (int row = 0; row < machine.numberOfRows; row++)
					{
						before[reel, row] = machine.GetSymbol(reel, row);
					}
				}
				burst = (bool[,])machine.burstingSymbols.Clone();
			}
			return machine.spinType == SlotMachine.SpinType.RESPIN;
		}, 1));
		WaitForFeatureEnd(session);
		// After the first tumble each reel shows the symbols that did not burst at its bottom, new ones above them.
		for (int reel = 0; reel < machine.numberOfReels; reel++)
		{
			int row = machine.numberOfRows - 1;
			for (int kept = machine.numberOfRows - 1; kept >= 0; kept--)
			{
				if (!burst[reel, kept])
				{
					Assert.Equal(before[reel, kept], ReelsManager.Instance.reels[reel].GetSymbolObject(row--).sprite.spriteName);
				}
			}
		}
		// One bet for the spin and its tumbles, which pay.
		Assert.Equal(credits - bet + App.Player.Properties.TotalWon - won, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void MeltyReelsUnlocksTheCellThatAFreeSpinSymbolMelts()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 7);
		EnterMachine(session, "MeltyReels");
		MeltyReelsSlotMachine machine = (MeltyReelsSlotMachine)SlotsEngine.Instance.machine;
		SpinAndWait(session);
		bool[,] melted = (bool[,])machine.meltedSymbols.Clone();
		Assert.Contains(true, melted.Cast<bool>());
		SpinAndWait(session);
		// Every cell still frozen shows locked; the melted one is free.
		for (int reel = 0; reel < machine.numberOfReels; reel++)
		{
			for (int row = 0; row < machine.numberOfRows; row++)
			{
				Assert.Equal(machine.symbolsLocked[reel, row], WinBoxes.Instance.GetWinBoxHighlighter(reel, row).isLocked);
				if (melted[reel, row])
				{
					Assert.False(WinBoxes.Instance.GetWinBoxHighlighter(reel, row).isLocked);
				}
			}
		}
		Assert.Contains(true, machine.symbolsLocked.Cast<bool>());
		Assert.Equal("", Errors());
	}

	[Fact]
	public void FortunateWheelMarksItsWheelPrizeOnTheLastReelAndPaysIt()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 23);
		EnterMachine(session, "FortunateWheel");
		FortunateWheelSlotMachine machine = (FortunateWheelSlotMachine)SlotsEngine.Instance.machine;
		Assert.True(SpinUntil(session, () => machine.minigameHitCreditValue > 0 && WinBoxes.Instance.GetWinBoxHighlighter(machine.numberOfReels - 1, machine.wheelRow).boxSprite.gameObject.activeInHierarchy, 4));
		WinBoxHighlighter box = WinBoxes.Instance.GetWinBoxHighlighter(machine.numberOfReels - 1, machine.wheelRow);
		Assert.Equal(Color.magenta, box.boxSprite.color);
		WaitForSpinEnd(session);
		Assert.True(machine.finalCreditPayout >= machine.minigameHitCreditValue);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void GoldenDragonsPrizeShowsItsMultiplierOfTheBet()
	{
		Session session = ReturningPlayer(70, 1000000, 0);
		EnterMachine(session, "GoldenDragon");
		decimal bet = Number(session.Label("TotalBetLabel"));
		// The engine's debug switch puts the prize symbols on the first and the last reel.
		SlotsEngine.Instance.debugForceMinigame = true;
		Assert.True(session.Tap("SpinButton"));
		SlotsEngine.Instance.debugForceMinigame = false;
		WaitForSpinEnd(session);
		Assert.Equal(10 * bet, SlotsEngine.Instance.machine.minigameCreditValue);
		Assert.Equal("x10", session.Label("GoldenDragonMultiplierMessage/Effect/Multiplier"));
		// The next spin takes it away.
		Assert.True(session.Tap("SpinButton"));
		Assert.Null(session.Label("GoldenDragonMultiplierMessage/Effect/Multiplier"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ThunderBuffalosWildsDoubleAFreeSpinsWin()
	{
		Session session = ReturningPlayer(70, 1000000, 0, 2);
		EnterMachine(session, "ThunderBuffalo");
		SpinUntilFreeSpins(session, 5);
		SlotMachine machine = SlotsEngine.Instance.machine;
		// The engine's debug switch stops the middle line on five 05 with a wild on the second reel.
		SlotsEngine.Instance.debugFixedResults = new string[] { "05", "wi", "05", "05", "05" };
		SlotsEngine.Instance.debugForceFixed = true;
		Assert.True(session.Tap("SpinEmButton"));
		WaitUntil(session, () => machine.spinType == SlotMachine.SpinType.FREESPIN, 5f, 0.1f);
		SlotsEngine.Instance.debugForceFixed = false;
		decimal win = machine.lineCreditValues.Sum() + machine.freespinHitCreditValue;
		int wilds = machine.numWildSymbols;
		Assert.True(win > 0 && wilds > 0);
		// Each wild in view doubles the spin's win, which the status bar counts up.
		string shown = Shown(win * (1 << wilds));
		WaitUntil(session, () => session.Label("FreeSpinStatusBar/TotalWon") == shown, 10f, 0.25f);
		Assert.Equal(shown, session.Label("FreeSpinStatusBar/TotalWon"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheReelColumnsStandBehindEachReelOfTheMachine()
	{
		// The level list is kept from the first start of the test run, whose column prefab is gone with that world.
		FieldInfo cached = typeof(LevelManager).GetField("cachedLevels", BindingFlags.Static | BindingFlags.NonPublic);
		ReturningPlayer(70, 1000000, 0);
		cached.SetValue(null, null);
		Session session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		EnterMachine(session, "Starburst");
		Transform columns = Host.Find("MachineFeatures/ReelColumnsBG").transform;
		Assert.Equal(SlotsEngine.Instance.machine.numberOfReels, columns.childCount);
		Assert.Equal("ReelColumnBG(Clone)0", columns.GetChild(0).name);
		Assert.Equal(ReelsManager.Instance.GetReelsGridWidth(), columns.GetComponent<UIGrid>().cellWidth);
		cached.SetValue(null, null);
		Assert.Equal("", Errors());
	}
}
