using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Billing;
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

// The store as a player uses it: opening it from the lobby and the game, buying (the billing stand-in answers
// cancelled), and what a paid purchase grants (paid only here, in the tests).
public class StoreTests : PlayerTests
{
	// The store answers every purchase as paid, as a real store would after the player paid.
	static void Paid()
	{
		StoreBilling.Answer = (sku, onPurchased, onFailed) => onPurchased(sku, "test-token", "test.package");
	}

	// The labels of one row of package buttons ("Packages", "Bundles").
	static string[] PackageLabels(string row, string label)
	{
		return Host.AllObjects.Where(go => go.activeInHierarchy && go.name == label && go.transform.parent.parent.parent.name == row)
			.Select(go => go.GetComponent<UILabel>().text).ToArray();
	}

	static void OpenStore(Session session)
	{
		Assert.True(session.Tap("StoreButton"));
		session.Wait(0.5f);
		Assert.True(StoreViewUI.GetInstance().IsOpen);
	}

	[Fact]
	public void TheStoreOpensFromTheLobbyWithItsPackagesAndClosesBackToIt()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		Assert.Equal(new[] { "20,000", "55,000", "120,000" }, PackageLabels("Packages", "Amount"));
		Assert.Equal(new[] { "$1.99", "$4.99", "$9.99" }, PackageLabels("Packages", "Price"));
		Assert.Equal(new[] { "150,000" }, PackageLabels("Bundles", "Amount"));
		Assert.Equal(new[] { "$9.99" }, PackageLabels("Bundles", "Price"));
		Assert.Equal(new[] { "$14.99" }, PackageLabels("Bundles", "FalsePrice"));

		Assert.True(session.Tap("StoreWindow/Close"));
		session.Wait(0.5f);
		Assert.False(StoreViewUI.GetInstance().IsOpen);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void MachineButtonsShowTheirPriceAndEachStoreVisitOffersThePurchaseUpsell()
	{
		Session session = ReturningPlayer(1, 600, 0);
		Assert.Equal("1", session.Label("MachineDisplayRoot_ReelsOne/Price"));
		// Every second visit would show the earn-more-videos group, but no reward video is ever available here.
		for (int visit = 1; visit <= 2; visit++)
		{
			OpenStore(session);
			Assert.True(Host.Find("StoreWindow/Upsell/OmniPurchase").activeInHierarchy);
			Assert.False(Host.Find("StoreWindow/Upsell/EarnMoreVideos(Clone)").activeInHierarchy);
			Assert.Equal(visit, PlayerPrefs.GetInt("times_looked_at_upsell"));
			Assert.True(session.Tap("StoreWindow/Close"));
			session.Wait(0.5f);
		}
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheGamesStoreButtonIsOffWhileTheReelsSpin()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("SpinButton"));
		Assert.False(session.Tap("GameControlUI/StoreButton"));
		WaitForSpinEnd(session);

		OpenStore(session);
		Assert.Equal(PurchasePoints.Store_Game_Button, App.Purchases.CurrentPurchasePoint);
		Assert.True(session.Tap("StoreWindow/Close"));
		session.Wait(0.5f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.True(session.Tap("SpinButton"));
		WaitForSpinEnd(session);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void EveryPaidItemAnswersCancelledWithTheFailureNoticeAndNoGoods()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		foreach (string item in new[] { "StoreItemButton(Clone)", "StoreWindow/NoAds" })
		{
			Assert.True(session.Tap(item), item);
			session.Wait(0.5f);
			Assert.Equal("Purchase failed", session.Label("PurchaseFailedWindow/Message"));
			Assert.True(session.Tap("PurchaseFailedWindow/OK"));
			session.Wait(0.5f);
			Assert.Null(session.Label("PurchaseFailedWindow/Message"));
		}
		Assert.Equal(600, App.Player.credits);
		Assert.Equal(0, App.Player.NumPurchase);
		Assert.False(RemoveAdsPurchasedHandler.PurchasedRemoveAds);
		Assert.True(StoreViewUI.GetInstance().IsOpen);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void APaidPackageGrantsItsCreditsTripledTheFirstTimeWithVipPointsAndAReceipt()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		Paid();
		Assert.True(session.Tap("Packages/Grid/StoreItemButton(Clone)"));
		session.Wait(1f);
		// The first purchase adds twice its credits (VipHandler), and earns VIP points by its price.
		Assert.Equal(60600, App.Player.credits);
		Assert.Equal(180, App.Player.VipPonts);
		Assert.Equal(1, App.Player.NumPurchase);
		Assert.Equal(1.99f, App.Player.TotalPurchase);
		Assert.Equal("+60,000 credits\n+180 VIP points", session.Label("PurchaseCompleteWindow/Message"));
		Assert.Equal("60,600", session.Label("TopBar/Credits"));
		// The purchase is posted for validation; the server stand-in validates none.
		for (int i = 0; i < 20 && GooglePurchasesBridge.TrustUser; i++)
		{
			session.Wait(0.25f);
		}
		Assert.False(GooglePurchasesBridge.TrustUser);

		Assert.True(session.Tap("PurchaseCompleteWindow/OK"));
		Assert.True(session.Tap("Packages/Grid/StoreItemButton(Clone)"));
		session.Wait(1f);
		Assert.Equal(80600, App.Player.credits);
		Assert.Equal("", Errors());
	}

	// The purchase as the handlers passed it on (TrackingHandler keeps it for the server's validation).
	static PurchaseModel LastPurchase()
	{
		return (PurchaseModel)typeof(TrackingHandler).GetField("currentPurchase", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TrackingHandler.Instance);
	}

	[Fact]
	public void APaidPackageDrawsAScratchCardByItsWeightsThatNothingPays()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		Paid();
		// The draw depends on the seed alone, not on what the lobby drew before.
		Host.Seed(3);
		Assert.True(session.Tap("Packages/Grid/StoreItemButton(Clone)"));
		session.Wait(1f);
		// This seed draws the instant bonus upsell card (weight 5000 of 10000), worth the package's 20,000 credits; no
		// code reads the card, so only the package and the first purchase's VIP credits are granted.
		PurchaseModel purchase = LastPurchase();
		Assert.Equal(ScratchCardType.INSTANT_BONUS_UPSELL, purchase.TypeOfScratchcard);
		Assert.Equal(20000m, purchase.ScratchCardAmount);
		Assert.Equal(60600, App.Player.credits);
		// The next purchase is taken as the upsell's: no card, and the upsell's extra credits, which only
		// PurchaseCurrentUpsell (called by nothing) sets, are 0.
		Assert.True(session.Tap("PurchaseCompleteWindow/OK"));
		Assert.True(session.Tap("Packages/Grid/StoreItemButton(Clone)"));
		session.Wait(1f);
		Assert.Equal(ScratchCardType.NONE, LastPurchase().TypeOfScratchcard);
		Assert.Equal(80600, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void APaidBundleGrantsItsCreditsKeysAndPowerups()
	{
		Session session = ReturningPlayer(1, 600, 0);
		int keys = App.Player.Properties.keys;
		OpenStore(session);
		Paid();
		Assert.True(session.Tap("Bundles/Grid/StoreItemButton(Clone)"));
		session.Wait(1f);
		// Bundles earn no VIP extras or points.
		Assert.Equal(150600, App.Player.credits);
		Assert.Equal(keys + 5, App.Player.Properties.keys);
		Assert.Equal(0, App.Player.VipPonts);
		Assert.Equal(9.99f, App.Player.TotalPurchase);
		Assert.Equal("+150,000 credits\n+5 keys\n+3 power-ups", session.Label("BundlePurchaseCompleteWindow/Message"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void PaidNoAdsIsKeptAndHidesTheAdUI()
	{
		Session session = ReturningPlayer(1, 600, 0);
		Assert.NotNull(Host.Find("AdsUI/RemoveAds"));
		Assert.True(Host.Find("AdsUI/RemoveAds").activeInHierarchy);
		Paid();
		Assert.True(session.Tap("AdsUI/RemoveAds"));
		session.Wait(1f);
		Assert.Equal(2, PlayerPrefs.GetInt("player_no_ads", 0));
		Assert.Equal(2, App.Player.no_ads);
		Assert.False(Host.Find("AdsUI/RemoveAds").activeInHierarchy);
		Assert.Equal("Thank you! Ads are now removed.", session.Label("ErrorPopup/Message"));
		Assert.Equal(600, App.Player.credits);

		OpenStore(session);
		Assert.False(Host.Find("StoreWindow/NoAds").activeSelf);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void APaidMultiplierWheelSpinMultipliesTheBigWin()
	{
		// A level-5 player's first spin on ReelsOne with this seed is a big win of 240, which offers the wheel.
		Session session = ReturningPlayer(5, 600, 0);
		EnterMachine(session, "ReelsOne");
		// The bet of an earlier test in this process may stay: back to the lowest, then the spin depends on the seed alone.
		for (int tap = 0; tap < 20 && session.Label("BetList/BetLabel") != "1"; tap++)
		{
			session.Tap("BetMinus");
		}
		Host.Seed(3);
		SpinAndWait(session);
		Assert.Equal("240", session.Label("MultiplierWheelWindow/Amount"));
		Paid();
		Assert.True(session.Tap("MultiplierWheelWindow/Buy"));
		session.Wait(1f);
		// The spin comes with the first credits package (tripled, a first purchase); the wheel doubles the win.
		Assert.Equal("x2", session.Label("MultiplierWheelWindow/Result"));
		Assert.Equal("480", session.Label("MultiplierWheelWindow/Amount"));
		Assert.Equal(580 + 240 + 60000 + 240, App.Player.credits);
		Assert.True(session.Tap("MultiplierWheelWindow/Close"));
		Assert.Equal("", Errors());
	}

	static Dictionary<string, object> Goal(string id)
	{
		return new Dictionary<string, object> { { "goal_id", id }, { "goal_goalvalue", "1" }, { "goal_currvalue", "0" }, { "goal_reward", "500" }, { "goal_completed", false } };
	}

	[Fact]
	public void APaidPurchaseCompletesTodaysPurchaseGoal()
	{
		// Daily goals run only in the games SlotsDailyGoalsComponent names (--game NextGen); the third is to buy.
		ApplicationConfigPrefab.Game = GlobalGameNames.GameNames.NextGen;
		ReturningPlayer(8, 600, 0);
		PlayerPrefs.SetString("dg_dailyGoals_data", MiniJSON.Json.Serialize(new Dictionary<string, object>
		{
			{ "dg_currentgoals", new object[] { Goal("goal_collect_bonus_credits"), Goal("goal_win_over_limit"), Goal("goal_purchase") } },
			{ "dg_firstsetcompleted", true }, { "dg_timecreated", DateTime.UtcNow.AddHours(-1).ToString() }, { "dg_rewardcollected", false },
		}));
		PlayerPrefs.Save();
		Session session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		OpenStore(session);
		Paid();
		Assert.True(session.Tap("Packages/Grid/StoreItemButton(Clone)"));
		session.Wait(1f);
		Assert.True(session.Tap("PurchaseCompleteWindow/OK"));
		Assert.True(session.Tap("StoreWindow/Close"));
		session.Wait(1f);
		Assert.True(session.Tap("DailyGoalsButton"));
		session.Wait(1f);
		Assert.True(Host.Find("DailyGoalsWindow/Goal2/Done").activeSelf);
		Assert.False(Host.Find("DailyGoalsWindow/Goal1/Done").activeSelf);
		// The goals loaded at start-up, in the first scene, log this (see DailyBonusTests).
		Assert.Equal("", Errors().Replace("ERROR: No PlayerScore present in Boot", "").Trim());
	}

	// A returning player at this level who has bought before for this price (0: never), with the sale they were last
	// offered, if any. Each boot is a new launch of the game, so the sale windows, which load once a launch, load again.
	static Session SalePlayer(int level, float lastPurchase, Sale saved = null, TimedSale perk = null)
	{
		string data = StartTests.NewDataFolder();
		Session.Boot(data, 3);
		PlayerPrefs.SetInt("player_level", level);
		PlayerPrefs.SetFloat("player_total_purchased", lastPurchase);
		PlayerPrefs.SetFloat("player_last_purchase_price", lastPurchase);
		if (saved != null)
		{
			PlayerPrefs.SetString("player_current_sale", saved.Encode());
		}
		if (perk != null)
		{
			PlayerPrefs.SetString("saved_time_sales", MiniJSON.Json.Serialize(new List<object> { perk.Encode() }));
		}
		PlayerPrefs.Save();
		typeof(SaleWindowInstantiator).GetField("loaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(SaleWindowManager).GetField("initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Session session = Session.Boot(data, 3);
		session.Wait(4f);
		return session;
	}

	// The $14.99 sale (the third sale package), not yet seen, with its 15 minutes just started.
	static Sale FifteenMinuteSale()
	{
		return new Sale { saleType = SaleType.normal_sale, pricePoint = 14.99f, packageIndex = 2, amount = 252100,
			saleWindowType = SaleWindowType.DueForDalneVexSale, expirationTime = DateTime.UtcNow.AddMinutes(15) };
	}

	[Fact]
	public void ASaleShowsFromLevelTwoWithItsCountdownAndIsBought()
	{
		Session session = SalePlayer(2, 4.99f, FifteenMinuteSale());
		Assert.Equal("252,100", session.Label("dueForDalneVexSaleWindow/Credits"));
		Assert.Equal("for $14.99", session.Label("dueForDalneVexSaleWindow/Price"));
		Assert.StartsWith("14:", session.Label("dueForDalneVexSaleWindow/Countdown"));
		Sale sale = SalesHandler.Instance.GetCurrentSale();
		Assert.True(sale.seen);

		// Closing a sale counts against the player as a buyer.
		Assert.True(session.Tap("dueForDalneVexSaleWindow/Close"));
		Assert.Null(session.Label("dueForDalneVexSaleWindow/Credits"));
		Assert.Equal(1, AdsNonBuyerScore.Instance.Score);
		// The store's sale button counts the sale down and shows it again.
		OpenStore(session);
		Assert.StartsWith("00:14:", session.Label("SalesButton/Countdown"));
		Assert.True(session.Tap("StoreWindow/SalesButton"));
		session.Wait(1f);
		Assert.True(session.Tap("dueForDalneVexSaleWindow/Buy"));
		session.Wait(1f);
		Assert.Equal("Purchase failed", session.Label("PurchaseFailedWindow/Message"));
		Assert.Equal(600, App.Player.credits);
		Assert.True(session.Tap("PurchaseFailedWindow/OK"));

		// Paid, it grants the sale's credits and the sale is over.
		Assert.True(session.Tap("StoreWindow/SalesButton"));
		session.Wait(1f);
		Paid();
		Assert.True(session.Tap("dueForDalneVexSaleWindow/Buy"));
		session.Wait(1f);
		Assert.Equal(600 + 252100, App.Player.credits);
		Assert.Equal(19.98f, App.Player.TotalPurchase, 2);
		Assert.StartsWith("+252,100 credits", session.Label("PurchaseCompleteWindow/Message"));
		Assert.NotSame(sale, SalesHandler.Instance.GetCurrentSale());
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AnExpiredSaleIsGone()
	{
		Session session = SalePlayer(2, 4.99f, FifteenMinuteSale());
		Assert.NotNull(session.Label("dueForDalneVexSaleWindow/Credits"));
		// Fifteen minutes later (the sales run on the real clock).
		SalesHandler.Instance.GetCurrentSale().expirationTime = DateTime.UtcNow.AddSeconds(-1);
		session.Wait(2f);
		Assert.Null(session.Label("dueForDalneVexSaleWindow/Credits"));
		Sale next = SalesHandler.Instance.GetCurrentSale();
		Assert.True(next.expirationTime > DateTime.UtcNow.AddMinutes(14));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void NoSaleBeforeLevelTwoAndANonBuyerIsRemindedToBuy()
	{
		Session session = SalePlayer(1, 0);
		OpenStore(session);
		Assert.Null(session.Label("SalesButton/Countdown"));
		Assert.Null(SalesHandler.Instance.GetCurrentSale());

		session = SalePlayer(2, 0, new Sale { saleType = SaleType.non_purchasers_reminder, expirationTime = DateTime.UtcNow.AddMinutes(15) });
		Assert.Equal(SaleType.non_purchasers_reminder, SalesHandler.Instance.GetCurrentSale().saleType);
		Assert.True(session.Tap("reminder_first_purchase/Buy"));
		session.Wait(1f);
		Assert.True(StoreViewUI.GetInstance().IsOpen);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheGameOfTheWeekOpensItsGamesPageAndAPromoLinkShowsAPerksLimitedTimeOffer()
	{
		// A non-buyer may be offered the network's game of the week that the shipped knobs name.
		Session session = SalePlayer(2, 0, new Sale { saleType = SaleType.game_of_the_week, expirationTime = DateTime.UtcNow.AddMinutes(15) });
		Assert.Equal("Bingo Nights", session.Label("game_of_the_week/GameName"));
		Assert.Equal("50,000 Coins", session.Label("game_of_the_week/Reward"));
		Assert.True(session.Tap("game_of_the_week/Install"));
		Assert.Equal("market://details?id=com.example.bingonights&referrer=utm_source%3Dgameoftheweek", Host.OpenedURLs.Last());

		// A promo link names the sale by its number: 28 is the 2x XP perk, whose second button buys the perk's package.
		session.Deeplink("promo=28");
		session.Wait(2f);
		Assert.Equal("2x XP", session.Label("limitedTimeOffersWindow/Title"));
		Assert.EndsWith("purchase to unlock\n2x XP for 1 hour. Level up 2x quicker!", session.Label("limitedTimeOffersWindow/Description"));
		Assert.StartsWith("for $", session.Label("limitedTimeOffersWindow/Price"));
		Assert.StartsWith("LIMITED TIME OFFER!  14:", session.Label("limitedTimeOffersWindow/LineCountdown/Countdown"));
		Assert.True(session.Tap("limitedTimeOffersWindow/BuyPerk"));
		session.Wait(1f);
		Assert.Equal("Purchase failed", session.Label("PurchaseFailedWindow/Message"));
		Assert.Equal("", Errors());
	}

	// A returning player (level 2 unless given, who bought for $4.99) with this limited-time perk bought minutesAgo, for
	// an hour, in the lobby once the sale they were offered is closed.
	static Session PerkPlayer(SaleType perk, int minutesAgo, int level = 2)
	{
		TimedSale sale = new TimedSale { saleType = perk, pricePoint = 4.99f, durationInMinutes = 60 };
		sale.startDate = DateTime.UtcNow.AddMinutes(-minutesAgo);
		Session session = SalePlayer(level, 4.99f, FifteenMinuteSale(), sale);
		Assert.True(session.Tap("dueForDalneVexSaleWindow/Close"));
		return session;
	}

	static decimal ExperienceOfOneSpin(Session session)
	{
		EnterMachine(session, "ReelsOne");
		decimal experience = App.Player.experience;
		SpinAndWait(session);
		return App.Player.experience - experience;
	}

	[Fact]
	public void ALimitedTimePerkShowsItsTimeLeftAndDoublesTheExperienceWhileActive()
	{
		Session session = PerkPlayer(SaleType.TimedSale8_2xXP, 1);
		Assert.Equal("2X XP", session.Label("TimedSale8_2xXP/titleSingleLabel"));
		Assert.StartsWith("00:58:", session.Label("TimedSale8_2xXP/Time/TimeLeft"));
		Assert.StartsWith("00:58:", session.Label("LimitedTimePerks/Timer"));
		Assert.Equal("RENEW   $4.99", session.Label("TimedSale8_2xXP/Renew/Price"));
		Assert.Null(session.Label("TimedSale7_2xChanceToWinJackpot/titleTopSmallLabel"));

		// Renewing is a purchase: cancelled here.
		Assert.True(session.Tap("TimedSale8_2xXP/Renew"));
		session.Wait(1f);
		Assert.Equal("Purchase failed", session.Label("PurchaseFailedWindow/Message"));
		Assert.True(session.Tap("PurchaseFailedWindow/OK"));
		// Paid, the renewal grants its package with the perk's extra credits and adds three hours to the perk.
		Paid();
		Assert.True(session.Tap("TimedSale8_2xXP/Renew"));
		session.Wait(1f);
		Assert.Equal(600 + 55000 + 16500, App.Player.credits);
		Assert.StartsWith("03:57:", session.Label("TimedSale8_2xXP/Time/TimeLeft"));
		decimal doubled = ExperienceOfOneSpin(session);

		// The same perk bought two hours ago is over: not shown, and the experience is not doubled.
		session = PerkPlayer(SaleType.TimedSale8_2xXP, 120);
		Assert.Null(session.Label("TimedSale8_2xXP/titleSingleLabel"));
		Assert.True(string.IsNullOrEmpty(session.Label("LimitedTimePerks/Timer")));
		Assert.True(doubled > ExperienceOfOneSpin(session));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheUnlockAllPerkOpensTheLockedMachinesOnlyWhileActive()
	{
		Session session = PerkPlayer(SaleType.TimedSale5_UnlockMachines, 1);
		Assert.Null(session.Label("MachineDisplayRoot_Pyramid/Locked/UnlockLevel"));
		Assert.True(session.Tap("MachineDisplayRoot_Pyramid"));
		session.Wait(1.5f);
		Assert.Equal("Pyramid", LevelManager.CurrentLevel.levelName);

		session = PerkPlayer(SaleType.TimedSale5_UnlockMachines, 120);
		Assert.Equal("6", session.Label("MachineDisplayRoot_Pyramid/Locked/UnlockLevel"));
		Assert.Equal("", Errors());
	}

	// A max-bet spin on Blazing Sevens whose jackpot roll is, with this seed, 9,999,999 of 10,000,000: one short of a
	// jackpot, the extra chance that the jackpot perk adds.
	static bool JackpotRollHits(Session session)
	{
		EnterMachine(session, "BlazingSevens");
		Assert.True(session.Tap("MaxBet"));
		session.Wait(1f);
		Host.Seed(3698887);
		Assert.True(session.Tap("SpinButton"));
		for (float waited = 0f; waited < 12f; waited += 0.25f)
		{
			session.Wait(0.25f);
			if (session.Label("JackPotWinEffect/CoinLabel") != null)
			{
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void TheJackpotChancePerkWinsTheJackpotOnTheRollJustShortOfItOnlyWhileActive()
	{
		Assert.True(JackpotRollHits(PerkPlayer(SaleType.TimedSale7_2xChanceToWinJackpot, 1, 10)));
		Assert.False(JackpotRollHits(PerkPlayer(SaleType.TimedSale7_2xChanceToWinJackpot, 120, 10)));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheSubscriptionAnswersCancelledAndAPaidOneGrantsNothingUnvalidated()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		Assert.True(session.Tap("StoreWindow/Subscription"));
		session.Wait(1f);
		Assert.False(StoreViewUI.GetInstance().IsOpen);
		Assert.Equal("$19.99", session.Label("SubscriptionWindow/Price"));
		Assert.Equal("START FREE TRIAL", session.Label("SubscriptionWindow/Subscribe/Label"));
		Assert.True(session.Tap("SubscriptionWindow/Subscribe"));
		session.Wait(1f);
		// The failure notice waits in the window queue until the offer is closed.
		Assert.True(session.Tap("SubscriptionWindow/Close"));
		session.Wait(1f);
		Assert.Equal("Purchase failed", session.Label("PurchaseFailedWindow/Message"));
		Assert.True(session.Tap("PurchaseFailedWindow/OK"));

		// Paid, the subscription is sent to the server to be validated; the server stand-in validates none.
		Paid();
		OpenStore(session);
		Assert.True(session.Tap("StoreWindow/Subscription"));
		session.Wait(1f);
		Assert.True(session.Tap("SubscriptionWindow/Subscribe"));
		for (int i = 0; i < 20; i++)
		{
			System.Threading.Thread.Sleep(50);
			session.Wait(0.1f);
		}
		Assert.Null(SubscriptionHandler.Instance.CurrentSubscription);
		Assert.False(PlayerPrefs.HasKey("player_subscribed_gift"));
		Assert.Equal(600, App.Player.credits);
		Assert.Equal(0, App.Player.NumPurchase);
		Assert.Equal("", Errors());
	}
}
