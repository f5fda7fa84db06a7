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
				Inspector.Set(manager, field, SaleLabels(Window<SaleWindow>(root, field)));
			}
			Inspector.Set(manager, "limitedTimeOffersWindow", LimitedTimeOffer(Window<LimitedTimeOfferWindow>(root, "limitedTimeOffersWindow")));
			Inspector.Set(manager, "reminder_vip_sale", SaleLabels(Window<ReminderVipSaleWindow>(root, "reminder_vip_sale")));
			// The game of the week's button raises the global event the window listens to, which opens the game's page.
			GameOfTheWeekWindow gameOfTheWeek = Window<GameOfTheWeekWindow>(root, "game_of_the_week", "Install", "installGameOfTheWeek");
			Inspector.Set(gameOfTheWeek, "gameNameLabel", Label(gameOfTheWeek.gameObject, "GameName"));
			Inspector.Set(gameOfTheWeek, "rewardLabel", Label(gameOfTheWeek.gameObject, "Reward"));
			Inspector.Set(gameOfTheWeek, "assetIconTexture", Child(gameOfTheWeek.gameObject, "Icon").AddComponent<UITexture>());
			Inspector.Set(gameOfTheWeek, "countDownLabel", Label(gameOfTheWeek.gameObject, "Countdown"));
			Inspector.Set(manager, "game_of_the_week", gameOfTheWeek);
			// The first-purchase reminder has no sale package: its countdown, and its button opens the store.
			SaleWindow firstPurchase = Window<SaleWindow>(root, "reminder_first_purchase", "Buy", null);
			Inspector.Set(firstPurchase, "countDownLabel", Label(firstPurchase.gameObject, "Countdown"));
			GameObject openStore = firstPurchase.transform.Find("Buy").gameObject;
			openStore.AddComponent<UIButton>();
			openStore.AddComponent<ButtonOpenStore>();
			UIButtonActivate hide = openStore.AddComponent<UIButtonActivate>();
			hide.target = firstPurchase.gameObject;
			hide.state = false;
			Inspector.Set(manager, "reminder_first_purchase", firstPurchase);
			return root;
		}

		// A sale window: its button, which raises the sale's purchase event that the window listens to, or another, global
		// event when one is named (none when null: the caller gives the button its action), and the close button.
		static T Window<T>(GameObject root, string name, string button = "Buy", string buttonEvent = SaleWindow.PurchaseSaleEvent) where T : SaleWindow
		{
			GameObject go = Child(root, name);
			T window = Inspector.Serialized(go.AddComponent<T>());
			GameObject buy = Child(go, button);
			buy.AddComponent<BoxCollider>();
			if (buttonEvent != null)
			{
				OnClickDispatchEvent dispatch = buy.AddComponent<OnClickDispatchEvent>();
				Inspector.Set(dispatch, "eventName", buttonEvent);
				Inspector.Set(dispatch, "local", buttonEvent == SaleWindow.PurchaseSaleEvent);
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

		// The sale's labels that SaleWindow fills: its title, price, credits and countdown.
		static T SaleLabels<T>(T window) where T : SaleWindow
		{
			Inspector.Set(window, "limitedTimeOfferLabel", Label(window.gameObject, "Title"));
			Inspector.Set(window, "saleDescriptionLabel", Label(window.gameObject, "Price"));
			Inspector.Set(window, "creditsQuantityLabel", Label(window.gameObject, "Credits"));
			Inspector.Set(window, "countDownLabel", Label(window.gameObject, "Countdown"));
			return window;
		}

		// The limited-time offer of a perk: its title ("unlock the" above the jackpot's), description, credits and price, a
		// title object per perk, the badge or the line countdown as the perk has it, Buy (it opens the store) and BuyPerk
		// (it buys the perk's package).
		static LimitedTimeOfferWindow LimitedTimeOffer(LimitedTimeOfferWindow window)
		{
			GameObject go = window.gameObject;
			Inspector.Set(window, "saleTitleLabel", Label(go, "Unlock"));
			Inspector.Set(window, "saleTitleLabelTwo", Label(go, "Title"));
			Inspector.Set(window, "saleDescriptionLabel", Label(go, "Description"));
			Inspector.Set(window, "creditsAmountLabel", Label(go, "Credits"));
			Inspector.Set(window, "priceLabel", Label(go, "Price"));
			GameObject titles = Child(go, "Titles");
			GameObject[] titleObject = new GameObject[10];
			for (int i = 0; i < titleObject.Length; i++)
			{
				titleObject[i] = Child(titles, (SaleType.TimedSale1_Jackpot + i).ToString());
			}
			Inspector.Set(window, "titleObject", titleObject);
			GameObject badge = Child(go, "BadgeCountdown");
			Inspector.Set(window, "badgeCountdownGroup", badge);
			Inspector.Set(window, "countDownLabel", Label(badge, "Countdown"));
			GameObject line = Child(go, "LineCountdown");
			Inspector.Set(window, "lineCountdownGroup", line);
			window.lineCountdownLabel = Label(line, "Countdown");
			GameObject buyPerk = Child(go, "BuyPerk");
			buyPerk.AddComponent<BoxCollider>();
			Inspector.Set(buyPerk.AddComponent<OnClickDispatchEvent>(), "eventName", LimitedTimeOfferWindow.PurchasePricePointEvent);
			Inspector.Set(window, "purchaseButtonTwo", buyPerk);
			return window;
		}
	}
}
