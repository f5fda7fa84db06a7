using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Start;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// In the lobby and the slots game scene: the progressive jackpot, the win celebrations, machine leveling,
// the bet prompt and the low-credit flows.
public class JackpotAndWinTests : PlayerTests, IDisposable
{
	// A test run as another game puts back what that game's economy changed.
	readonly Dictionary<FieldInfo, object> economy = SaveEconomy();

	public new void Dispose()
	{
		RestoreEconomy(economy);
		base.Dispose();
	}

	[Fact]
	public void TheJackpotGrowsAndAHitPaysItAndResetsIt()
	{
		Session session = ReturningPlayer(10, 100000, 0);
		Assert.True(Number(session.Label("MachineDisplayRoot_BlazingSevens/Jackpot/JackpotLabel")) > 0);
		Assert.Null(session.Label("MachineDisplayRoot_ReelsOne/Jackpot/JackpotLabel"));

		EnterMachine(session, "BlazingSevens");
		Assert.True(session.Tap("MaxBet"));
		session.Wait(1f);
		decimal shown = Number(session.Label("GameControlUI/Jackpot/JackpotLabel"));
		Assert.True(shown > 0);

		// The jackpot roll is one in ten million; the engine's own debug switch makes it hit.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceJackpot = true;
		decimal credits = App.Player.credits - Number(session.Label("TotalBetLabel"));
		Assert.True(session.Tap("SpinButton"));
		// The win window counts up to the amount won and then closes.
		string counted = null;
		for (float waited = 0f; waited < 12f && (counted == null || session.Label("JackPotWinEffect/CoinLabel") != null); waited += 0.25f)
		{
			counted = session.Label("JackPotWinEffect/CoinLabel") ?? counted;
			session.Wait(0.25f);
		}
		decimal jackpot = Number(counted);
		Assert.True(jackpot >= shown);
		// The jackpot may hold a fraction of a credit that its label rounds.
		Assert.True(App.Player.credits > credits + jackpot - 1);
		Assert.Equal("0", session.Label("GameControlUI/Jackpot/JackpotLabel"));

		// From zero it grows again with the clock.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceJackpot = false;
		Stopwatch clock = Stopwatch.StartNew();
		while (session.Label("GameControlUI/Jackpot/JackpotLabel") == "0" && clock.Elapsed.TotalSeconds < 10)
		{
			session.Wait(0.5f);
		}
		Assert.True(Number(session.Label("GameControlUI/Jackpot/JackpotLabel")) > 0);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AWinCyclesItsLinesPlaysCoinsShowsItsMessageAndKeepsTheBiggestWin()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		decimal won = 0;
		for (int spin = 0; spin < 20 && !session.Show().Contains(" lines"); spin++)
		{
			decimal credits = App.Player.credits - Number(session.Label("TotalBetLabel"));
			Assert.True(session.Tap("SpinButton"));
			WaitUntil(session, () => App.Player.credits != credits, 10f, 0.25f);
			won = Math.Max(won, App.Player.credits - credits);
			session.Wait(0.5f);
		}
		// Two or more winning lines: their message, and coins falling that then fly to the credits.
		Assert.Matches("^[2-9]|[1-9][0-9] lines$", session.Show().Split('\n').First(line => line.EndsWith(" lines")).Split(": ")[1]);
		Assert.True(Object.FindObjectsOfType<FlyingCoin>().Count(coin => coin.gameObject.activeInHierarchy) > 0);

		// After all lines together, one line at a time, the win boxes sparkling in its colour.
		LinesManager lines = Object.FindObjectOfType<LinesManager>();
		List<LineMaker> shown = new List<LineMaker>();
		for (float waited = 0f; waited < 4f; waited += 0.25f)
		{
			session.Wait(0.25f);
			LineMaker[] active = lines.lines.Where(l => l.gameObject.activeInHierarchy && l.enabled).ToArray();
			if (active.Length == 1)
			{
				Color colour = lines.GetLineColor(Array.IndexOf(lines.lines, active[0]) + 1);
				Assert.Equal(colour, active[0].color);
				Assert.All(Object.FindObjectsOfType<WinBoxParticleEffect>().Where(effect => effect.gameObject.activeInHierarchy), effect => Assert.Equal(colour, effect.GetComponent<ParticleSystem>().startColor));
				shown.Add(active[0]);
			}
		}
		Assert.True(shown.Distinct().Count() > 1);
		WaitUntil(session, () => !Object.FindObjectsOfType<FlyingCoin>().Any(coin => coin.gameObject.activeInHierarchy), 5f, 0.5f);
		Assert.Equal(0, Object.FindObjectsOfType<FlyingCoin>().Count(coin => coin.gameObject.activeInHierarchy));

		// The biggest win is kept for the machine, and each machine's thresholds once (the first run saved them twice).
		Assert.True(DalneVexCollectionsManager.getLastSavedDalneVex("ReelsOne") >= won);
		Assert.Equal(LevelManager.Instance.levels.Length, DalneVexCollectionsManager.collectionDataList.Select(item => item.machineName).Distinct().Count());
		Assert.Equal(LevelManager.Instance.levels.Length, DalneVexCollectionsManager.collectionDataList.Count);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void SpinsLevelUpTheMachineWhichIsSavedAndRaisesTheBonus()
	{
		// A returning player whose ReelsOne is 10 experience short of its level 2 (500).
		string data = StartTests.NewDataFolder();
		Session.Boot(data, 3);
		PlayerPrefs.SetInt("player_level", 10);
		PlayerPrefs.SetString("player_credits", "100000");
		PlayerPrefs.SetString("player_machine_scores", "{\"ReelsOne\":{\"level\":1,\"xp\":490}}");
		PlayerPrefs.Save();
		Session session = Session.Boot(data, 3);
		session.Wait(3f);
		Assert.Equal("1", session.Label("MachineDisplayRoot_ReelsOne/MachineLevel/Level"));
		Assert.Equal("98.00%", session.Label("MachineDisplayRoot_ReelsOne/MachineLevel/Experience"));

		EnterMachine(session, "ReelsOne");
		Assert.Equal("1", session.Label("GameControlUI/MachineLevel/Level"));
		int bonus = BonusCollect.CalculateBonus();
		decimal bet = Number(session.Label("TotalBetLabel"));
		Assert.True(bet >= 20);
		Assert.True(session.Tap("SpinButton"));
		WaitUntil(session, () => session.Label("GameControlUI/MachineLevel/Level") == "2", 8f, 0.25f);
		Assert.Equal("2", session.Label("GameControlUI/MachineLevel/Level"));
		// The spin's experience once (its bet, at most a share of the 500): 490 + it - 500 towards level 2's 1,000.
		session.Wait(2f);
		int xp = (int)Math.Min(bet, (int)(500 * Economy.machineXPThrottle)) - 10;
		Assert.Equal((xp / 10f).ToString("F2") + "%", session.Label("GameControlUI/MachineLevel/Experience"));
		Assert.Equal(bonus + 5, BonusCollect.CalculateBonus());
		Assert.Contains("\"ReelsOne\":{\"level\":2,\"xp\":" + xp + "}", PlayerPrefs.GetString("player_machine_scores"));

		// The next start loads it.
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		session = Session.Boot(data, 3);
		session.Wait(3f);
		Assert.Equal("2", session.Label("MachineDisplayRoot_ReelsOne/MachineLevel/Level"));

		// A spin whose experience lands exactly on level 2's 1,000 levels it up to 3, the bar starting over.
		EnterMachine(session, "ReelsOne");
		bet = Number(session.Label("TotalBetLabel"));
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		int gain = (int)Math.Min(bet, (int)(1000 * Economy.machineXPThrottle));
		PlayerPrefs.SetString("player_machine_scores", "{\"ReelsOne\":{\"level\":2,\"xp\":" + (1000 - gain) + "}}");
		PlayerPrefs.Save();
		session = Session.Boot(data, 3);
		session.Wait(3f);
		EnterMachine(session, "ReelsOne");
		Assert.Equal(bet, Number(session.Label("TotalBetLabel")));
		Assert.True(session.Tap("SpinButton"));
		WaitUntil(session, () => session.Label("GameControlUI/MachineLevel/Level") == "3", 8f, 0.25f);
		Assert.Equal("3", session.Label("GameControlUI/MachineLevel/Level"));
		session.Wait(2f);
		Assert.Equal("0.00%", session.Label("GameControlUI/MachineLevel/Experience"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void FromLevelSixTheBetPromptOffersTiersOfTheCreditsAndATapSetsThatBet()
	{
		Session session = ReturningPlayer(10, 100000, 0);
		// A tap elsewhere (here leaving the machine) closes it.
		EnterMachine(session, "ReelsOne");
		Assert.NotNull(session.Label("BetPrompt/FourBets/bgOne/Bet"));
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		Assert.Null(session.Label("BetPrompt/FourBets/bgOne/Bet"));
		EnterMachine(session, "BlazingSevens");
		// Four bets, rising with the share of the credits (5, 15, 35 and 70 %), each with the jackpot at that bet.
		decimal[] tiers = new[] { "bgOne", "bgTwo", "bgThree", "bgFour" }.Select(name => Number(session.Label("BetPrompt/FourBets/" + name + "/Bet"))).ToArray();
		Assert.Equal(tiers.OrderBy(bet => bet), tiers);
		Assert.True(tiers[0] < tiers[3]);
		Assert.True(Number(session.Label("BetPrompt/FourBets/bgFour/Jackpot/Amount").TrimStart('$')) > 0);

		Assert.True(session.Tap("bgThree"));
		session.Wait(1f);
		Assert.Equal(tiers[2], Number(session.Label("TotalBetLabel")));
		Assert.Null(session.Label("BetPrompt/FourBets/bgThree/Bet"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ABuyerLowOnCreditsGetsTheConsolationAwardOnce()
	{
		// A level-8 buyer (over 90 spent) low on credits, with the award a purchase left (a quarter of its credits).
		string data = StartTests.NewDataFolder();
		Session.Boot(data, 3);
		PlayerPrefs.SetInt("player_level", 8);
		PlayerPrefs.SetString("player_credits", "7");
		PlayerPrefs.SetFloat("player_total_purchased", 100f);
		PlayerPrefs.SetFloat("locred_award", 500f);
		PlayerPrefs.Save();
		Session session = Session.Boot(data, 3);
		session.Wait(3f);
		EnterMachine(session, "ReelsOne");
		// One line at the lowest bet: a spin that wins less than its price leaves the credits at the low-credit mark.
		OneLineAtTheLowestBet(session);
		for (int spin = 0; spin < 3 && session.Label("ConsolationAwardPopup/Credits") == null; spin++)
		{
			Assert.True(session.Tap("SpinButton"));
			session.Wait(6f);
		}
		Assert.Equal("500", session.Label("ConsolationAwardPopup/Credits"));
		decimal credits = App.Player.credits;
		Assert.True(session.Tap("ConsolationAwardPopup/Collect"));
		Assert.Equal(credits + 500, App.Player.credits);
		session.Wait(1f);
		Assert.Null(session.Label("ConsolationAwardPopup/Credits"));
		// Granted once: the award is spent.
		Assert.Equal(0f, PlayerPrefs.GetFloat("locred_award"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void APlayerWhoSeesAdsLowOnCreditsGetsTheSlideDownThenTheOutOfCreditsFlowEndingInTheStore()
	{
		// A level-8 player who never bought (ads are shown) with a few credits.
		Session session = ReturningPlayer(8, 4, 0);
		EnterMachine(session, "ReelsOne");
		Assert.Null(session.Label("LowCreditsSlideDown/Message"));
		// One line at the lowest bet: the first spin that leaves the credits at the low mark slides the store offer down.
		OneLineAtTheLowestBet(session);
		for (int spin = 0; spin < 3 && session.Label("LowCreditsSlideDown/Message") == null; spin++)
		{
			SpinAndWait(session);
			// A big win offers the multiplier wheel.
			session.Tap("MultiplierWheelWindow/Close");
		}
		Assert.Equal("Low on credits", session.Label("LowCreditsSlideDown/Message"));

		Assert.Equal("", Errors());

		// Without the credits for a spin the flow starts: the network bonus prompt, not the message.
		session = ReturningPlayer(8, 0, 0);
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("SpinButton"));
		session.Wait(1f);
		Assert.NotNull(session.Label("NetworkBonusPrompt/Message"));
		Assert.Null(session.Label("OutOfCreditsMessage/Message"));
		// Closing it the flow tries an ad (none is ever available) and ends in the credits store.
		Assert.True(session.Tap("NetworkBonusPrompt/Close"));
		session.Wait(0.5f);
		Assert.True(StoreViewUI.GetInstance().IsOpen);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ThePeriodicBonusIsThePeriodicCreditsWithTheMachineLevelsBonusOnce()
	{
		// A returning player whose ReelsOne reached level 2, with the periodic bonus due and the wheel spun: the periodic
		// credits, 40 for each machine's level 1 and 5 for ReelsOne's level 2 (the periodic credits were added twice).
		string data = StartTests.NewDataFolder();
		Session.Boot(data, 3);
		PlayerPrefs.SetInt("player_level", 5);
		PlayerPrefs.SetString("player_machine_scores", "{\"ReelsOne\":{\"level\":2,\"xp\":0}}");
		PlayerPrefs.SetString("player_last_daily_credits", DateTime.UtcNow.AddHours(-5).ToString());
		PlayerPrefs.SetString("player_last_wheel_spin", DateTime.UtcNow.AddHours(-1).ToString());
		PlayerPrefs.SetInt("wheel_free_spin", 0);
		PlayerPrefs.Save();
		Session session = Session.Boot(data, 3);
		session.Wait(3f);
		Assert.Equal(Shown(Economy.periodicCreditBonus + 40 * LevelManager.Instance.levels.Length + 5), session.Label("LoginBonusPopup/Amount"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AnXpSymbolFliesToTheExperienceBarAndAddsNoRubyExperienceInThisEconomy()
	{
		// Age2's reels hold "xp" symbols. This game's economy has no ruby bonus (Economy.rubySymbolsPerSpinPercent is 0),
		// so the spin adds its bet's experience alone.
		Session session = ReturningPlayer(70, 1000000, 0);
		EnterMachine(session, "Age2");
		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		decimal experience = 0;
		for (int spin = 0; spin < 20 && machine.numRubySymbols == 0; spin++)
		{
			experience = App.Player.experience;
			SpinAndWait(session);
		}
		Assert.True(machine.numRubySymbols > 0);
		Assert.Equal(Number(session.Label("TotalBetLabel")), App.Player.experience - experience);
		// It flies from its place on the reels to the bar.
		GameObject flying = GameObject.Find("FlyingExpSymbol(Clone)");
		session.Wait(3f);
		Assert.Equal(GameObject.Find("GameControlUI/XPBar").transform.position, flying.transform.position);
		Assert.Equal("", Errors());
	}

	// The bet of an earlier test in the same run may be kept (SlotsEngine outlives a start).
	static void OneLineAtTheLowestBet(Session session)
	{
		for (int tap = 0; tap < 30 && session.Label("Lines/LinesLabel") != "1"; tap++)
		{
			session.Tap("Lines");
		}
		for (int tap = 0; tap < 20 && Number(session.Label("TotalBetLabel")) > 1; tap++)
		{
			session.Tap("BetMinus");
		}
	}

	[Fact]
	public void OnAMachineWithKeysASpinDropsAKeyAndShowsTheKeyEarnedWindow()
	{
		// Keys drop on the machines of the game LevelManager gives them to (jqka_lv), from FeatureLocker's KEYS level.
		ApplicationConfigPrefab.Game = GlobalGameNames.GameNames.jqka_lv;
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		int keys = App.Player.Properties.keys;
		for (int spin = 0; spin < 30 && App.Player.Properties.keys == keys; spin++)
		{
			Assert.True(session.Tap("SpinButton"));
			session.Wait(1f);
			WaitUntil(session, () => App.Player.Properties.keys != keys || session.Label("SpinButton/SpinLabel") == "spin!", 10f, 0.25f);
		}
		Assert.Equal(keys + 1, App.Player.Properties.keys);
		Assert.True(GameObject.Find("Windows/KeyEarnedWindow").activeInHierarchy);
		// Its key reaches its place, then the window hides; the key is kept for the next start.
		session.Wait(2f);
		Assert.Null(GameObject.Find("Windows/KeyEarnedWindow"));
		session.Quit();
		Session.Boot(Application.persistentDataPath, 3);
		Assert.Equal(keys + 1, App.Player.Properties.keys);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void InAGameWithRubiesAnXpSymbolAddsItsExperience()
	{
		// Ruby XP belongs to the games whose economy sets rubySymbolsPerSpinPercent (FlappersInner): a spin on every line
		// may add an "xp" symbol, which adds experience beside the bet's.
		ApplicationConfigPrefab.Game = GlobalGameNames.GameNames.FlappersInner;
		Economy.initialized = false;
		Session session = ReturningPlayer(1, 500, 0);
		EnterMachine(session, "ReelsOne");
		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		decimal experience = 0;
		for (int spin = 0; spin < 20 && machine.numRubySymbols == 0; spin++)
		{
			experience = App.Player.experience;
			SpinAndWait(session);
		}
		// One symbol at the bet of 5 (0.25 on 20 lines): 15 (0.25 x ruby multiplier 2 x 30) with the bet's 5, shown as a number.
		Assert.Equal(1, machine.numRubySymbols);
		Assert.Equal("5", session.Label("TotalBetLabel"));
		Assert.Equal(experience + 20, App.Player.experience);
		Assert.Equal(Shown(App.Player.experience), session.Label("GameControlUI/XPLabel"));
		// Each spin on every line draws the symbol at the economy's 30 in 100: here three of the next twelve.
		int rubySpins = 0;
		for (int spin = 0; spin < 12; spin++)
		{
			SpinAndWait(session);
			rubySpins += machine.numRubySymbols > 0 ? 1 : 0;
		}
		Assert.Equal(3, rubySpins);
		Assert.Equal("", Errors());
	}
}
