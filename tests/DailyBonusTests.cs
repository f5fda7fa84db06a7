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
public class DailyBonusTests : PlayerTests, IDisposable
{
	public new void Dispose()
	{
		StoreBilling.Answer = StoreBilling.Cancel;
		base.Dispose();
	}

	// A returning player at this level whose saved data also holds these keys and values (strings, or ints).
	static Session Returning(int level, params object[] prefs)
	{
		ReturningPlayer(level, 1000, 0);
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is int)
				PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
			else if (prefs[i + 1] is float)
				PlayerPrefs.SetFloat((string)prefs[i], (float)prefs[i + 1]);
			else
				PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		}
		PlayerPrefs.Save();
		Session session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		return session;
	}

	static string HoursAgo(double hours)
	{
		return DateTime.UtcNow.AddHours(-hours).ToString();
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
	public void NoMoreGamesBonusIsOfferedWhileNoGameOfTheNetworkIsInstalled()
	{
		// The last more-games bonus was two days ago, but none of the network's games is installed here.
		Session session = Returning(5, "last_more_games", HoursAgo(48));
		Assert.Equal("0", session.Label("MoreGamesBonus/Amount"));
		Assert.Equal("0/" + pririto.plugins.InstalledAppsPlugin.GetNetworkGames().Count, MoreGamesBonusManager.GamesInstalledRatio);
		Assert.False(MoreGamesBonusManager.CanCollect);
		session.Wait(2f);
		Assert.Null(session.Label("MoreGamesBonusWindow/Amount"));
		Assert.Equal(1000, App.Player.credits);
		Assert.Equal("", Errors());
	}
}
