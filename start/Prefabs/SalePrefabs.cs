// The sales: the store configuration (the sale package ids, the subscription's), the store's sale button with the
// sale's countdown, the lobby's SaleWindowInstantiator and the SaleWindowManager prefab that it loads: the sale windows
// (the five sale looks, the limited-time offer, the first-purchase and VIP reminders, the game of the week) and the
// SalesTrigger window that puts a sale in the window queue. Art is blank.
using EngineHost;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class SalePrefabs
	{
		public static void Register()
		{
			Host.RegisterPrefab("StoreConfig", StoreConfig);
			Host.RegisterPrefab("prefabs/SaleWindowManager", SaleWindowManager);
		}

		static Object StoreConfig()
		{
			StoreConfig config = ScriptableObject.CreateInstance<StoreConfig>();
			for (int i = 1; i <= 10; i++)
			{
				config.salesIds.Add("slots_epic_sale" + i);
			}
			config.PurchasePackages.AddRange(new[] { "_chest1", "_chest2", "_chest3" });
			config.subscription = "slots_subscription";
			config.SubscriptionsEnabled = true;
			return config;
		}

		// The lobby's loader of the sale windows.
		public static void Instantiator()
		{
			new GameObject("SaleWindowInstantiator").AddComponent<SaleWindowInstantiator>();
		}

		// The sale button (a tap shows the current sale).
		public static void SalesButton(GameObject parent)
		{
			GameObject go = Child(parent, "SalesButton");
			go.AddComponent<BoxCollider>();
			GameObject countdown = Child(go, "Countdown");
			GameObject label = Child(go, "SaleLabel");
			SalesButton button = go.AddComponent<SalesButton>();
			Inspector.Set(button, "countdownLabel", countdown.AddComponent<UILabel>());
			Inspector.Set(button, "saleLabel", label.AddComponent<UILabel>());
			OnClickDispatchEvent show = go.AddComponent<OnClickDispatchEvent>();
			Inspector.Set(show, "eventName", global::SaleWindowManager.ShowSaleWindowEvent);
			Inspector.Set(show, "local", false);
		}

		// The limited-time perks of the lobby: the time left on the first active one, and one display per perk, shown
		// while it is active (this game offers none for sale), with its time left and its renew button.
		public static void Perks(GameObject parent)
		{
			GameObject go = Child(parent, "LimitedTimePerks");
			LimitedTimePerksManager manager = go.AddComponent<LimitedTimePerksManager>();
			manager.timerLabel = Label(go, "Timer");
			manager.buttonGroup = Child(go, "Buttons");
			for (SaleType perk = SaleType.TimedSale1_Jackpot; perk <= SaleType.TimedSale10_2xTournamentWinning; perk++)
			{
				GameObject display = Child(manager.buttonGroup, perk.ToString());
				LimitedTimePerksDisplay perksDisplay = display.AddComponent<LimitedTimePerksDisplay>();
				foreach (string label in new string[] { "titleSingleLabel", "titleTopSmallLabel", "titleBottomBigLabel", "titleTopBigLabel", "titleBottomSmallLabel", "activeLabel", "vipOnlyLabel" })
				{
					Inspector.Set(perksDisplay, label, Label(display, label));
				}
				perksDisplay.timeGroup = Child(display, "Time");
				Inspector.Set(perksDisplay, "timeLabel", Label(perksDisplay.timeGroup, "TimeLeft"));
				perksDisplay.saleButton = Child(display, "Renew");
				perksDisplay.saleButton.AddComponent<BoxCollider>();
				UIButtonMessage renew = perksDisplay.saleButton.AddComponent<UIButtonMessage>();
				renew.target = display;
				renew.functionName = "ExtendTiming";
				perksDisplay.priceLabel = Label(perksDisplay.saleButton, "Price");
				Inspector.Set(perksDisplay, "enableGroup", Child(display, "Enabled"));
				Inspector.Set(perksDisplay, "disableGroup", Child(display, "Disabled"));
				perksDisplay.iconSprite = Child(display, "Icon").AddComponent<UISprite>();
				perksDisplay.spriteNames = new string[10];
				perksDisplay.currentPerk = perk;
			}
		}

		static Object SaleWindowManager()
		{
			GameObject root = new GameObject("SaleWindowManager");
			root.AddComponent<ConnectionlessPopupManager>();
			GameObject background = Child(root, "Background");
			background.SetActive(false);
			GameObject trigger = Child(root, "SalesTrigger");
			trigger.AddComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Full;
			trigger.AddComponent<SalesTrigger>();
			trigger.SetActive(false);

			SaleWindowManager manager = root.AddComponent<SaleWindowManager>();
			manager.background = background.AddComponent<UIPanel>();
			foreach (string field in new string[] { "dueForDalneVexSaleWindow", "vipMembersOnlySaleWindow", "betDalneVexBigSaleWindow", "specialDeliverySaleWindow", "skysTheLimitSaleWindow" })
			{
				Inspector.Set(manager, field, Window<SaleWindow>(root, field));
			}
			Inspector.Set(manager, "limitedTimeOffersWindow", Window<LimitedTimeOfferWindow>(root, "limitedTimeOffersWindow"));
			Inspector.Set(manager, "reminder_vip_sale", Window<ReminderVipSaleWindow>(root, "reminder_vip_sale"));
			GameOfTheWeekWindow gameOfTheWeek = Window<GameOfTheWeekWindow>(root, "game_of_the_week");
			Inspector.Set(gameOfTheWeek, "gameNameLabel", Label(gameOfTheWeek.gameObject, "GameName"));
			Inspector.Set(gameOfTheWeek, "rewardLabel", Label(gameOfTheWeek.gameObject, "Reward"));
			Inspector.Set(manager, "game_of_the_week", gameOfTheWeek);
			// The first-purchase reminder has no sale package: its button opens the store.
			SaleWindow firstPurchase = Window<SaleWindow>(root, "reminder_first_purchase");
			GameObject openStore = firstPurchase.transform.Find("Buy").gameObject;
			openStore.AddComponent<UIButton>();
			openStore.AddComponent<ButtonOpenStore>();
			UIButtonActivate hide = openStore.AddComponent<UIButtonActivate>();
			hide.target = firstPurchase.gameObject;
			hide.state = false;
			Inspector.Set(manager, "reminder_first_purchase", firstPurchase);
			return root;
		}

		// A sale window: its title, price, credits and countdown, the buy button (it raises the purchase event the
		// window listens to) and the close button.
		static T Window<T>(GameObject root, string name) where T : SaleWindow
		{
			GameObject go = Child(root, name);
			T window = Inspector.Serialized(go.AddComponent<T>());
			Inspector.Set(window, "limitedTimeOfferLabel", Label(go, "Title"));
			Inspector.Set(window, "saleDescriptionLabel", Label(go, "Price"));
			Inspector.Set(window, "creditsQuantityLabel", Label(go, "Credits"));
			Inspector.Set(window, "countDownLabel", Label(go, "Countdown"));
			GameObject buy = Child(go, "Buy");
			buy.AddComponent<BoxCollider>();
			if (name != "reminder_first_purchase")
			{
				Inspector.Set(buy.AddComponent<OnClickDispatchEvent>(), "eventName", SaleWindow.PurchaseSaleEvent);
			}
			Inspector.Set(window, "purchaseButtonOne", buy);
			GameObject close = Child(go, "Close");
			close.AddComponent<BoxCollider>();
			close.AddComponent<CloseSalesPopupListener>();
			UIButtonActivate hide = close.AddComponent<UIButtonActivate>();
			hide.target = go;
			hide.state = false;
			go.SetActive(false);
			return window;
		}
	}
}
