// The lobby's bonuses: LoginManager, which opens the bonus window on entering the lobby; the periodic bonus panel
// (BonusCollect with its collect button and countdown), the bonus wheel (BonusWheelManager, its button and window with
// the buy-spins store group) and the login bonus popup that collects, as children of the window queue; in the game
// scene, the bonus windows of a spin. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	/// <summary>
	/// Builds the bonus objects of the lobby and game scenes in code. Buttons are wired to their
	/// targets either by a UIButtonMessage that names a function to call on the target, or by a
	/// UIButtonActivate that shows the target, or hides it when its state is false.
	/// </summary>
	public static class BonusPrefabs
	{
		/// <summary>
		/// The order of the steps matters. The strip is built first because the login popup's
		/// collect messages it. The popup is built before the collect panel because the panel's
		/// button activates the popup, and the panel then hooks the popup's "Collect" child, which
		/// it finds by that name.
		/// </summary>
		public static void Lobby(GameObject windows)
		{
			GameObject lobby = new GameObject("Bonuses");
			GameObject loginBonus = LoginBonusWindow(windows, CheckOffStrip(lobby));
			GameObject wheelManager = new GameObject("BonusWheelManager");
			// The manager's object stays inactive until its grades are filled and the wheel window
			// is built. Unity starts the components of an inactive object only when the object is
			// activated, so the manager starts with its fields already set.
			wheelManager.SetActive(false);
			BonusWheelManager manager = wheelManager.AddComponent<BonusWheelManager>();
			// The loop puts a new grade in each of the nine slots before any is used. Only slot 0
			// is given a unique name, "Jackpot".
			manager.wedgeGrades = new BonusWheelManager.WedgeGrade[9];
			for (int i = 0; i < manager.wedgeGrades.Length; i++)
			{
				manager.wedgeGrades[i] = new BonusWheelManager.WedgeGrade();
			}
			manager.wedgeGrades[0].uniqueName = "Jackpot";
			BonusWheelWindow(windows);
			wheelManager.SetActive(true);

			GameObject wheelButton = Child(lobby, "BonusWheelButton");
			BonusWheelButton button = wheelButton.AddComponent<BonusWheelButton>();
			button.button = Button(wheelButton, "OpenWheel");
			button.plusButton = Button(wheelButton, "BuySpins");
			button.countLabel = Label(wheelButton, "SpinCount");
			button.timerLabel = Label(wheelButton, "Timer");

			GameObject panel = Child(lobby, "BonusCollect");
			// The panel is filled while it is inactive and switched on at the end, so the collect
			// component starts with all its groups and labels assigned.
			panel.SetActive(false);
			// BonusCollectMachineLeveling is added and held through its BonusCollect type, so
			// every field set below belongs to the base type.
			BonusCollect collect = panel.AddComponent<BonusCollectMachineLeveling>();
			collect.CollectGroup = Child(panel, "CollectGroup");
			GameObject collectButton = Button(collect.CollectGroup, "CollectBonus");
			// One collect button carries two message components, one for each flow's function
			// name, and an activator that shows the login bonus popup.
			Message(collectButton, panel, "BonusCollectFlow");
			Message(collectButton, panel, "BonusCollectNewFlow");
			collectButton.AddComponent<UIButtonActivate>().target = loginBonus;
			collect.TimeGroup = Child(panel, "TimeGroup");
			collect.countdownTimerLabel = Child(collect.TimeGroup, "Timer").AddComponent<CountdownTimerLabel>();
			Inspector.Set(collect.countdownTimerLabel, "timerLabel", collect.countdownTimerLabel.gameObject.AddComponent<UILabel>());
			// An empty array is given rather than leaving the field unset; the same holds for the
			// strip's coin stacks and the lights.
			collect.coinStacks = new GeneralCoinStack[0];
			// After the popup's collect the panel sets its groups again (its timer until the bonus is due).
			Message(loginBonus.transform.Find("Collect").gameObject, panel, "SetUpState");
			panel.SetActive(true);

			GameObject countdown = Child(lobby, "BonusCountdown");
			countdown.SetActive(false);
			BonusCollectCountdown timer = countdown.AddComponent<BonusCollectCountdown>();
			GameObject ready = Child(countdown, "Ready");
			GameObject soon = Child(countdown, "Soon");
			// These private fields are named by string, so each string must keep matching a field
			// of BonusCollectCountdown.
			Inspector.Set(timer, "ReturnToLobbyGroup", ready);
			Inspector.Set(timer, "OOCGroup", soon);
			Inspector.Set(timer, "CollectBonusLabel", Label(ready, "CollectLabel"));
			Inspector.Set(timer, "CollectSoonLabel", Label(soon, "SoonLabel"));
			Inspector.Set(timer, "timerLabel", Label(soon, "Time"));
			countdown.SetActive(true);

			HappyHours(lobby, windows);
			// LoginManager is created last, after every window it can open already exists.
			new GameObject("LoginManager").AddComponent<LoginManager>();
		}

		// The current happy hour's name (HappyHourManager) and the calendar window of the week's specials, opened from
		// the lobby's calendar button.
		static void HappyHours(GameObject lobby, GameObject windows)
		{
			// The mini display label sits under the lobby, while the calendar goes into the window
			// queue.
			GameObject happyHour = Child(lobby, "HappyHour");
			happyHour.AddComponent<HappyHourManager>().miniDisplay = Label(happyHour, "Name");
			GameObject window = Window(windows, "HappyHourCalendar");
			UICalendar calendar = window.AddComponent<UICalendar>();
			calendar.table = Child(window, "Days").AddComponent<UITable>();
			GameObject templates = Child(window, "Templates");
			// The day template sits under an inactive parent so it never shows itself; the
			// calendar uses it as dayPrefab for each day row in the table.
			templates.SetActive(false);
			calendar.dayPrefab = Child(templates, "Day");
			UICalendarDay day = calendar.dayPrefab.AddComponent<UICalendarDay>();
			day.dayLabel = Label(calendar.dayPrefab, "DayLabel");
			day.detailLabel = Label(calendar.dayPrefab, "Detail");
			day.marker = Child(calendar.dayPrefab, "Today");
			Button(lobby, "CalendarButton").AddComponent<UIButtonActivate>().target = window;
			// A state of false makes this close button hide the window instead of showing it.
			UIButtonActivate close = Button(window, "Close").AddComponent<UIButtonActivate>();
			close.target = window;
			close.state = false;
		}

		// The game scene's windows: the multiplier wheel that a big win or Queen's favor offers (MultiplierWheelManager
		// binds the feature and shows the window; leaving the scene unbinds it).
		public static void Game(GameObject windows)
		{
			// The manager gets its own root object, and the wheel's window is queued with the
			// others.
			new GameObject("MultiplierWheelManager").AddComponent<MultiplierWheelManager>();
			GameObject window = Window(windows, "MultiplierWheelWindow");
			MultiplierWheelWindow wheel = window.AddComponent<MultiplierWheelWindow>();
			wheel.featureNameLabel = Label(window, "FeatureName");
			wheel.featureWinLabel = Label(window, "FeatureWin");
			wheel.amountLabel = Label(window, "Amount");
			wheel.resultLabel = Label(window, "Result");
			wheel.buyButton = Button(window, "Buy");
			// The buy button's package id is fixed here.
			wheel.storePackageID = "slots_credits1";
			Message(wheel.buyButton, window, "OnBuyPressed");
			Message(Button(window, "Close"), window, "OnClosePressed");
			QueensFavor(windows);
		}

		// Queen's favor: the meter of winnings toward the next level and the spins left in the cycle, its help and
		// unlock-info popups, and the reward window that the queue shows when a cycle ends with levels gained.
		static void QueensFavor(GameObject windows)
		{
			// The meter is placed beside the window queue, under its parent. If windows has no
			// parent, transform.parent is null and this line throws.
			GameObject meter = Child(windows.transform.parent.gameObject, "QueensFavor");
			meter.SetActive(false);
			QueensFavorManager manager = meter.AddComponent<QueensFavorManager>();
			manager.winningsLabel = Label(meter, "Winnings");
			manager.levelLabel = Label(meter, "Level");
			manager.spinsLeftLabel = Label(meter, "SpinsLeft");
			manager.icoUnlock = Child(meter, "Unlocked");
			GameObject bar = Child(meter, "Bar");
			manager.QFSlider = bar.AddComponent<UISlider>();
			manager.sliderEffect = bar.AddComponent<SliderParticleEffect>();
			manager.sliderEffect.energyOrbs = bar.AddComponent<ParticleSystem>();
			Message(Button(meter, "HelpButton"), meter, "ShowHelpPopup");
			// Each popup starts inactive, with its close button wired to its own Close function.
			manager.Help = Popup<QueensFavorHelp>(meter, "Help");
			manager.UnlockInfo = Popup<QueensFavorUnlockInfo>(meter, "UnlockInfo");

			GameObject window = Window(windows, "QueensFavorReward");
			QueensFavorReward reward = window.AddComponent<QueensFavorReward>();
			reward.popupInitialLevelLabel = Label(window, "FromLevel");
			reward.popupCurrentLevelLabel = Label(window, "ToLevel");
			reward.totalRewardsLabel = Label(window, "Reward");
			reward.multiplierLabel = Label(window, "Multiplier");
			reward.collectButton = Button(window, "Collect");
			Message(reward.collectButton, window, "collectRewardsPopup");
			reward.increaseButton = Button(window, "Increase");
			Message(reward.increaseButton, window, "Increase");
			meter.SetActive(true);
		}

		/// <summary>
		/// Builds a hidden popup whose text label shows its own object name, for example "Help" or
		/// "UnlockInfo".
		/// </summary>
		static T Popup<T>(GameObject parent, string name) where T : QueensFavorPopup
		{
			GameObject go = Child(parent, name);
			T popup = go.AddComponent<T>();
			Label(go, "Text").text = name;
			Message(Button(go, "Close"), go, "Close");
			go.SetActive(false);
			return popup;
		}

		// Collects the periodic bonus or the wheel's winnings; each collect checks off the strip's next item.
		static GameObject LoginBonusWindow(GameObject windows, GameObject strip)
		{
			// A single collect on this popup checks off the strip's item, readies the next one,
			// and then runs the popup's own collect, in three separate message components.
			GameObject window = Window(windows, "LoginBonusPopup");
			LoginBonusPopup popup = window.AddComponent<LoginBonusPopup>();
			popup.amountLabel = Label(window, "Amount");
			GameObject collect = Button(window, "Collect");
			Message(collect, strip, "CollectAndCheckOff");
			Message(collect, strip, "ReadyNextItem");
			Message(collect, window, "OnCollectPressed");
			return window;
		}

		// The check-off strip: five collects, then the mega bonus.
		static GameObject CheckOffStrip(GameObject lobby)
		{
			GameObject strip = Child(lobby, "BonusStrip");
			strip.SetActive(false);
			BonusCreditCheckOffManager manager = strip.AddComponent<BonusCreditCheckOffManager>();
			// There are five items and five colours, one colour for each index from 0 to 4.
			manager.checkItems = new BonusCreditCheckOffItem[5];
			manager.checkItemColors = new Color[] { Color.red, Color.yellow, Color.green, Color.blue, Color.magenta };
			manager.coinStacks = new GeneralCoinStack[0];
			manager.bonusCreditsLabel = Label(strip, "Label");
			for (int i = 0; i < manager.checkItems.Length; i++)
			{
				GameObject item = Child(strip, "Item" + i);
				manager.checkItems[i] = item.AddComponent<BonusCreditCheckOffItem>();
				manager.checkItems[i].checkedSprite = Child(item, "Checked").AddComponent<UISprite>();
				manager.checkItems[i].readySprite = Child(item, "Ready").AddComponent<UISprite>();
				manager.checkItems[i].particles = item.AddComponent<ParticleSystem>();
			}
			// The strip is activated only after its items exist, for the same reason as the panel.
			strip.SetActive(true);
			return strip;
		}

		// The wheel of 20 wedges, its spin, continue (to collect) and buy buttons, the win and jackpot groups, and the
		// store group where spins and the second jackpot wedge are bought.
		static void BonusWheelWindow(GameObject windows)
		{
			GameObject window = Window(windows, "BonusWheelWindow");
			// The sound list holds one blank clip, so it is never empty.
			window.AddComponent<PlaySoundOnActivate>().sound = new AudioClip[] { new AudioClip { name = "BonusWheelOpen" } };
			BonusWheelWindow wheel = Inspector.Serialized(window.AddComponent<BonusWheelWindow>());
			wheel.wheelGroup = Child(window, "WheelGroup");
			wheel.grid = Child(wheel.wheelGroup, "Wedges").AddComponent<UIRadialGrid>();
			// The wedge is an inactive template under Templates, handed to the window to copy.
			wheel.wedge = Wedge(window);
			wheel.spinButton = Button(wheel.wheelGroup, "Spin");
			wheel.spinButtonSprite = wheel.spinButton.AddComponent<UISprite>();
			wheel.numSpinsLabel = Label(wheel.wheelGroup, "SpinsLabel");
			wheel.timeLabel = Label(wheel.wheelGroup, "TimeLabel");
			wheel.totalCounter = Child(wheel.wheelGroup, "Total").AddComponent<CountUpFormatLabel>();
			wheel.continueButton = Button(wheel.wheelGroup, "Continue");
			Message(wheel.continueButton, window, "ShowBonusCompleteWindow");
			UIButtonActivate close = Button(window, "Close").AddComponent<UIButtonActivate>();
			close.target = window;
			close.state = false;
			wheel.lightEffects = Lights(wheel.wheelGroup, "Lights");
			wheel.jplightEffects = Lights(wheel.wheelGroup, "JackpotLights");
			wheel.winGroup = Child(wheel.wheelGroup, "WinGroup");
			wheel.addJackpotGroup = Child(wheel.wheelGroup, "AddJackpotGroup");
			wheel.wedgeHighlight = Child(wheel.wheelGroup, "WedgeHighlight");
			wheel.coinLauncher = Child(wheel.wheelGroup, "Coins").AddComponent<ParticleSystem>();
			wheel.jackpotButton = Button(wheel.wheelGroup, "AddJackpot");
			wheel.doubleJackpotGroup = Child(wheel.wheelGroup, "DoubleJackpot");
			wheel.jackpotLabel = Label(wheel.wheelGroup, "JackpotLabel");
			wheel.jackpotGroup = Child(window, "JackpotGroup");
			wheel.coinLabel = Label(wheel.jackpotGroup, "CoinLabel");
			// Each tween is added disabled, so it stays still until the window plays it.
			wheel.jackpotTweenPos = Tween<TweenPosition>(wheel.jackpotGroup);
			wheel.jackpotGroup.SetActive(false);
			Inspector.Set(wheel, "WheelGroupTween", Tween<TweenScale>(wheel.wheelGroup));

			// The store group hides at the end of this method. The wheel's Buy button shows it.
			wheel.storeGroup = Child(window, "StoreGroup");
			Inspector.Set(wheel, "StoreGroupTween", Tween<TweenScale>(wheel.storeGroup));
			Inspector.Set(wheel, "JackpotGroupTween", Tween<TweenScale>(wheel.addJackpotGroup));
			wheel.buyButton = Button(wheel.wheelGroup, "Buy");
			wheel.buyButton.AddComponent<UIButtonActivate>().target = wheel.storeGroup;
			BonusWheelBuyWindow buy = wheel.storeGroup.AddComponent<BonusWheelBuyWindow>();
			buy.bonusWheelWindow = wheel;
			wheel.storeLabels = new UILabel[3];
			// Pack numbers start at 1, so at i = 0 the button is "Pack1" and it calls
			// "PurchasePack1" on the store group.
			for (int i = 0; i < 3; i++)
			{
				GameObject pack = Button(wheel.storeGroup, "Pack" + (i + 1));
				Message(pack, wheel.storeGroup, "PurchasePack" + (i + 1));
				buy.spins[i] = Label(pack, "Spins");
				buy.price[i] = Label(pack, "Price");
				wheel.storeLabels[i] = Label(pack, "Credits");
			}
			buy.buy2ndWedgeButton = Button(wheel.storeGroup, "Buy2ndWedge");
			// Buying the second jackpot wedge calls a function on the store group, like the packs
			// do, not on the wheel.
			Message(buy.buy2ndWedgeButton, wheel.storeGroup, "JackpotWedgePurchase");
			wheel.storeGroup.SetActive(false);
		}

		/// <summary>
		/// Builds the wedge template with its amount label and three sprites: body, frame and
		/// jackpot mark.
		/// </summary>
		static GameObject Wedge(GameObject window)
		{
			GameObject templates = Child(window, "Templates");
			templates.SetActive(false);
			GameObject go = Child(templates, "Wedge");
			WheelWedgeData wedge = go.AddComponent<WheelWedgeData>();
			wedge.amountLabel = Label(go, "Amount");
			wedge.wedgeSprite = Child(go, "Sprite").AddComponent<UISprite>();
			wedge.wedgeFrame = Child(go, "Frame").AddComponent<UISprite>();
			wedge.wedgeJackpot = Child(go, "Jackpot").AddComponent<UISprite>();
			return go;
		}

		/// <summary>
		/// Returns a light effect whose light list is empty.
		/// </summary>
		static LightEffects Lights(GameObject parent, string name)
		{
			LightEffects lights = Child(parent, name).AddComponent<LightEffects>();
			lights.lights = new GameObject[0];
			return lights;
		}

		/// <summary>
		/// Adds a tween of the given type to the object, disabled.
		/// </summary>
		static T Tween<T>(GameObject go) where T : UITweener
		{
			T tween = go.AddComponent<T>();
			tween.enabled = false;
			return tween;
		}

		/// <summary>
		/// This method is public because DailyBonusPrefabs wires its buttons through it. Each call
		/// adds another message component, so one button can call several functions.
		/// </summary>
		public static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
	}
}
