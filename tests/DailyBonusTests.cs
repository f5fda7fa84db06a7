using System;
using System.Collections.Generic;
using Billing;
using EngineHost;
using MiniJSON;
using Start;
using UnityEngine;
using Xunit;

// The bonuses beside the periodic one, collected as a player does: the daily treasure, the VIPs' Friday gift and
// feedback, the more-games bonus, and their time gates (saved times set as a returning player's data).
public class DailyBonusTests : PlayerTests
{
	// A returning player at this level whose saved data also holds these keys and values.
	static Session Returning(int level, params object[] prefs)
	{
		return ReturningPlayer(level, 1000, prefs);
	}

	[Fact]
	public void TheDailyTreasureOpensOneFreeChestADayAndMoreChancesEndUnpaid()
	{
		// The chests were reset an hour ago and today's free chest is still to open: the lobby shows the treasure.
		Session session = Returning(5, "player_last_treasure", HoursAgo(1), "Free_Treasure_Chest", 1);
		Assert.Equal("Chances: 1", session.Label("DailyTreasureWindow/TreasurePanel/Chances"));
		Assert.StartsWith("22:59:", session.Label("DailyTreasureWindow/Time"));
		// The chests shuffle before they can be opened.
		session.Wait(10f);
		DailyTreasureChest chest = Host.Find("TreasureChest004").GetComponent<DailyTreasureChest>();
		Assert.True(session.Tap("TreasureChest004"));
		Assert.True(chest.isOpen);
		int[] opened = Array.Find(DailyTreasureManager.Instance.dailyTreasureOddsPrizes, p => p[1] == 1);
		decimal prize = opened[0];
		Assert.Equal(8, DailyTreasureManager.Instance.ChestRemainingCount);
		Assert.Equal(1000 + prize, App.Player.credits);
		Assert.Equal(0, DailyTreasureManager.NumChancesStatic);

		// No chance is left: another chest stays shut and the chance panel offers more, which end unpaid.
		Assert.True(Host.Find("DailyTreasureWindow/TreasurePanel/GetMoreChances").activeSelf);
		Assert.True(session.Tap("TreasureChest005"));
		Assert.False(Host.Find("TreasureChest005").GetComponent<DailyTreasureChest>().isOpen);
		Assert.False(Host.Find("DailyTreasureWindow/TreasurePanel").activeSelf);
		Assert.Equal("$0.99", session.Label("DailyTreasureWindow/ChancePanel/Pack1/Price"));
		Assert.True(session.Tap("DailyTreasureWindow/ChancePanel/Pack1"));
		session.Wait(1f);
		Assert.Equal("Purchase failed", session.Label("PurchaseFailedWindow/Message"));
		Assert.Equal(0, DailyTreasureManager.Instance.NumChances);
		Assert.Equal(1000 + prize, App.Player.credits);
		Assert.True(session.Tap("DailyTreasureWindow/Close"));

		// A day after the reset the chests close again with a new free chance; the lobby's button shows them.
		PlayerPrefs.SetString("player_last_treasure", HoursAgo(25));
		PlayerPrefs.Save();
		session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		Assert.True(session.Tap("OpenTreasure"));
		session.Wait(1f);
		Assert.Equal("Chances: 1", session.Label("DailyTreasureWindow/TreasurePanel/Chances"));
		Assert.Equal(9, DailyTreasureManager.Instance.ChestRemainingCount);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheVipFridayGiftIsGrantedOnItsDayAndNotBefore()
	{
		// A gift scheduled for today for a player who has not collected a bonus for fifteen days.
		Dictionary<string, object> gift = new Dictionary<string, object> { { "target_date", DateTime.Now.ToString() }, { "amount", 55000 }, { "type", "NonBuyer" } };
		Session session = Returning(5, "player_scheduled_friday_gift", Json.Serialize(gift), "player_last_daily_credits", HoursAgo(15 * 24));
		Assert.Equal("55,000", session.Label("VIPGiftPopup/Credits"));
		Assert.Equal(56000, App.Player.credits);
		Assert.True(session.Tap("VIPGiftPopup/Collect"));
		Assert.Null(session.Label("VIPGiftPopup/Credits"));

		// The next gift waits for a Friday at least a week away; until then the lobby grants nothing.
		gift = Json.Deserialize(PlayerPrefs.GetString("player_scheduled_friday_gift")) as Dictionary<string, object>;
		DateTime next = DateTime.Parse((string)gift["target_date"]);
		Assert.Equal(DayOfWeek.Friday, next.DayOfWeek);
		Assert.True(next > DateTime.Now.AddDays(7));
		session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		Assert.Null(session.Label("VIPGiftPopup/Credits"));
		Assert.Equal(56000, App.Player.credits);

		// The player missed the gift's Friday three days ago: the lobby schedules a gift for a Friday to come.
		gift["target_date"] = DateTime.Now.AddDays(-3).ToString();
		PlayerPrefs.SetString("player_scheduled_friday_gift", Json.Serialize(gift));
		PlayerPrefs.SetString("player_last_daily_credits", HoursAgo(20 * 24));
		PlayerPrefs.Save();
		session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		gift = Json.Deserialize(PlayerPrefs.GetString("player_scheduled_friday_gift")) as Dictionary<string, object>;
		Assert.True(DateTime.Parse((string)gift["target_date"]) > DateTime.Now, "the missed gift is rescheduled");
		Assert.Equal("", Errors());
	}

	[Fact]
	public void APurchaseThatMakesAWhaleRaisesTheVipLevelAndAsksForFeedbackOnce()
	{
		// A buyer of $89 so far (a whale buys over $90 in all), 50 VIP points short of the next VIP level.
		Session session = Returning(5, "player_total_purchased", 89f, "player_vip_points", 700);
		int vipLevel = VipHandler.Instance.GetVIPLevel();
		Assert.False(VipRecognitionManager.PlayerIsWhale);
		Assert.True(session.Tap("StoreButton"));
		session.Wait(0.5f);
		StoreBilling.Answer = (sku, onPurchased, onFailed) => onPurchased(sku, "test-token", "test.package");
		Assert.True(session.Tap("Packages/Grid/StoreItemButton(Clone)"));
		session.Wait(1f);
		Assert.Equal("slots_credits1", VipPreviewer.LastSelectedPack.Id);
		Assert.True(VipRecognitionManager.PlayerIsWhale);
		Assert.True(VipHandler.Instance.GetVIPLevel() > vipLevel);
		Assert.Equal("Whale", (Json.Deserialize(PlayerPrefs.GetString("player_scheduled_friday_gift")) as Dictionary<string, object>)["type"]);

		Assert.True(session.Tap("StoreWindow/Close"));
		session.Wait(1f);
		Assert.True(session.Tap("VipFeedbackPopup/Feedback/Yes"));
		Assert.True(Host.Find("VipFeedbackPopup/ThankYou").activeInHierarchy);
		Assert.True(VipRecognitionFeedback.HasPromptedFeedback);
		Assert.True(session.Tap("VipFeedbackPopup/ThankYou/Close"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void NoMoreGamesBonusIsOfferedWhileNoGameOfTheNetworkIsInstalledAndTheOutOfCreditsPromptLeadsToIt()
	{
		// A level-8 player who never bought, out of credits, whose last more-games bonus was two days ago; none of the
		// network's games is installed here.
		Session session = ReturningPlayer(8, 0, 0);
		PlayerPrefs.SetString("last_more_games", HoursAgo(48));
		PlayerPrefs.Save();
		session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		Assert.Equal("0", session.Label("MoreGamesBonus/Bonus"));
		Assert.Equal("0/" + pririto.plugins.InstalledAppsPlugin.GetNetworkGames().Count, MoreGamesBonusManager.GamesInstalledRatio);
		Assert.False(MoreGamesBonusManager.CanCollect);
		Assert.Null(session.Label("MoreGamesBonusWindow/Amount"));

		// The out-of-credits flow opens the network bonus prompt; its more games button leaves the flow for the lobby.
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("SpinButton"));
		session.Wait(1f);
		Assert.True(session.Tap("NetworkBonusPrompt/MoreGames"));
		session.Wait(2f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.False(StoreViewUI.GetInstance() != null && StoreViewUI.GetInstance().IsOpen);
		Assert.Equal("0", session.Label("MoreGamesBonus/Bonus"));
		Assert.Null(session.Label("MoreGamesBonusWindow/Amount"));
		Assert.Equal(0, App.Player.credits);
		Assert.Equal("", Errors());
	}

	static Dictionary<string, object> Goal(string id, int target, int done, int reward, Dictionary<string, object> parameters = null)
	{
		Dictionary<string, object> goal = new Dictionary<string, object> { { "goal_id", id }, { "goal_goalvalue", target.ToString() }, { "goal_currvalue", done.ToString() }, { "goal_reward", reward.ToString() }, { "goal_completed", false } };
		if (parameters != null)
			goal.Add("goal_parameters", parameters);
		return goal;
	}

	[Fact]
	public void TheDailyGoalsAdvanceWithTheBonusSpinsAndWinsAndTheirRewardIsCollectedOnce()
	{
		// Daily goals belong to the games SlotsDailyGoalsComponent names; this start runs as one of them (--game NextGen).
		ApplicationConfigPrefab.Game = GlobalGameNames.GameNames.NextGen;
		// Today's goals, drawn an hour ago: collect a bonus; play ReelsOne ten times (nine played); win anything.
		Dictionary<string, object> goals = new Dictionary<string, object>
		{
			{ "dg_currentgoals", new object[] { Goal("goal_collect_bonus_credits", 1, 0, 500), Goal("goal_play_10_times", 10, 9, 700, new Dictionary<string, object> { { "machine", "ReelsOne" } }), Goal("goal_win_over_limit", 1, 0, 600) } },
			{ "dg_firstsetcompleted", true },
			{ "dg_timecreated", HoursAgo(1) },
			{ "dg_rewardcollected", false },
		};
		Session session = Returning(8, "dg_dailyGoals_data", Json.Serialize(goals), "player_last_daily_credits", HoursAgo(5), "player_last_wheel_spin", HoursAgo(1), "wheel_free_spin", 0);

		// Collecting the periodic bonus completes the first goal, and the goals window follows the bonus popup.
		Assert.True(session.Tap("BonusCollect/CollectGroup/CollectBonus"));
		Assert.True(session.Tap("LoginBonusPopup/Collect"));
		session.Wait(1f);
		Assert.True(Host.Find("DailyGoalsWindow/Goal0/Done").activeSelf);
		Assert.Equal("Collect your bonus", session.Label("DailyGoalsWindow/Goal0/Description"));
		Assert.Equal("Spin 10 times on Reels One", session.Label("DailyGoalsWindow/Goal1/Description"));
		Assert.False(Host.Find("DailyGoalsWindow/Goal1/Done").activeSelf);
		Assert.Equal("Continue", session.Label("DailyGoalsWindow/Collect/Label"));
		Assert.StartsWith("22:59:", session.Label("DailyGoalsWindow/Time"));
		decimal credits = App.Player.credits;
		Assert.True(session.Tap("DailyGoalsWindow/Collect"));
		Assert.Null(session.Label("DailyGoalsWindow/Collect/Label"));
		Assert.Equal(credits, App.Player.credits);
		// The collect's bonus-machines window (and from level 5 its upsell) leads on to the bonus spins.
		session.Wait(1f);
		Assert.True(session.Tap("BonusMachines/Collect"));
		session.Wait(3f);
		Assert.True(session.Tap("PostBonusUpsell/Close"));

		// The tenth spin on ReelsOne and a win complete the other two.
		EnterMachine(session, "ReelsOne");
		for (int spin = 0; spin < 20 && DailyGoalsManager.Instance.completedGoals < 3; spin++)
		{
			SpinAndWait(session);
		}
		Assert.Equal(3, DailyGoalsManager.Instance.completedGoals);
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		credits = App.Player.credits;
		Assert.True(session.Tap("DailyGoalsButton"));
		session.Wait(1f);
		Assert.Equal("Collect", session.Label("DailyGoalsWindow/Collect/Label"));
		Assert.Equal("1800", session.Label("DailyGoalsWindow/Collect/Amount"));
		Assert.True(session.Tap("DailyGoalsWindow/Collect"));
		session.Wait(4f);
		Assert.Equal(credits + 1800, App.Player.credits);
		Assert.Contains("\"dg_rewardcollected\":true", PlayerPrefs.GetString("dg_dailyGoals_data"));

		// Collected once: the window says so and pays nothing more.
		Assert.True(session.Tap("DailyGoalsButton"));
		session.Wait(1f);
		Assert.Equal("Collected", session.Label("DailyGoalsWindow/Collect/Label"));
		session.Tap("DailyGoalsWindow/Collect");
		session.Wait(1f);
		Assert.Equal(credits + 1800, App.Player.credits);
		// Drawing and describing the goals at start-up (in the first scene) loads the LevelManager before any PlayerScore
		// exists, which the game logs; nothing else goes wrong.
		Assert.Equal("", Errors().Replace("ERROR: No PlayerScore present in Boot", "").Trim());
	}
}
