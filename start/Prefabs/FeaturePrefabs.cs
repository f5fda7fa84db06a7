// The features that open with the player's level: FeatureLocker's list in the Monolith (with the popup that
// announces a feature on the level that opens it), the lobby's timeline of the features still to come, and the game
// scene's windows of a level up: the machine it unlocks and the level-5 gift, or the secret gift of the games that
// give one. Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class FeaturePrefabs
	{
		// The games whose economy moves a secret-gift level (Economy.nextSecretCreditBonusLevel, first at 5): their inits
		// (Romance, Shakespeare, Favorites) set it and their gain steps move it on. Under SLOTS it stays unset.
		public static bool SecretGift
		{
			get
			{
				GlobalGameNames.GameNames game = ApplicationConfigPrefab.Game;
				return game == GlobalGameNames.GameNames.FairyTaleSlots || game == GlobalGameNames.GameNames.ShakesSlots || game == GlobalGameNames.GameNames.Favorites || game == GlobalGameNames.GameNames.FairyTaleSlotsLive;
			}
		}

		// The levels are the ones the code falls back on where it asks (FACEBOOK 7, DAILY_GOALS 8, HAPPY HOUR 1, DOUBLE UP
		// 1, WATCH VIDEOS 0), the clubs from level 12 and the keys from the first level. SECRET GIFT only in the games
		// whose economy gives it (from level 5, its first gift; it replaces the level-5 gift), as each game's Monolith would.
		public static void Locker(GameObject monolith)
		{
			FeatureLocker locker = monolith.AddComponent<FeatureLocker>();
			Feature(locker, "KEYS", 1, FeatureLocker.LockedFeature.InfoKey.NONE);
			Feature(locker, "DOUBLE UP", 1, FeatureLocker.LockedFeature.InfoKey.NONE);
			Feature(locker, "WATCH VIDEOS", 0, FeatureLocker.LockedFeature.InfoKey.NONE);
			Feature(locker, "HAPPY HOUR", 1, FeatureLocker.LockedFeature.InfoKey.HAPPYHOUR);
			Feature(locker, "FACEBOOK", 7, FeatureLocker.LockedFeature.InfoKey.NONE).onTimeLine = true;
			FeatureLocker.LockedFeature goals = Feature(locker, "DAILY_GOALS", 8, FeatureLocker.LockedFeature.InfoKey.DAILYGOALS);
			goals.onTimeLine = goals.displaysPopUp = true;
			// The lobby's Clubs button (a FeatureCreeper) opens the clubs when the popup's "go to" launches them.
			FeatureLocker.LockedFeature clubs = Feature(locker, "CLUBS", 12, FeatureLocker.LockedFeature.InfoKey.CLUBS);
			clubs.onTimeLine = clubs.displaysPopUp = clubs.launchOptions = true;
			if (SecretGift)
			{
				Feature(locker, "SECRET GIFT", 5, FeatureLocker.LockedFeature.InfoKey.NONE);
			}
			locker.featurePopUpPrefab = FeaturePopUp(monolith);
		}

		static FeatureLocker.LockedFeature Feature(FeatureLocker locker, string name, int level, FeatureLocker.LockedFeature.InfoKey info)
		{
			FeatureLocker.LockedFeature feature = new FeatureLocker.LockedFeature();
			feature.featureName = name;
			feature.unlockLevel = level;
			feature.localizeInfoKey = info;
			locker.featureList.Add(feature);
			return feature;
		}

		// The popup's template: the feature's name, icon and info, "go to" (a feature with launch options) and close.
		static GameObject FeaturePopUp(GameObject monolith)
		{
			GameObject go = Child(monolith, "FeaturePopUp");
			go.SetActive(false);
			go.AddComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Full;
			FeaturePopUp popup = go.AddComponent<FeaturePopUp>();
			popup.mainMessage = Child(go, "Main");
			popup.titleLabel = Label(popup.mainMessage, "Title");
			popup.infoLabel = Label(popup.mainMessage, "Info");
			popup.featureIcon = Child(popup.mainMessage, "Icon").AddComponent<UISprite>();
			popup.iconFreezeScale = popup.featureIcon.gameObject.AddComponent<FreezeScale>();
			popup.alphaTween = go.AddComponent<TweenAlpha>();
			popup.alphaTween.enabled = false;
			// The opening tween shows the "go to" options after it (yieldShowOptions).
			TweenScale open = go.AddComponent<TweenScale>();
			open.eventReceiver = go;
			open.callWhenFinished = "yieldShowOptions";
			popup.optionGroup = Child(go, "Options");
			GameObject launch = Button(popup.optionGroup, "GoTo");
			popup.buttonLabel = Label(launch, "Label");
			Message(launch, go, "LaunchFeature");
			Message(Button(go, "Close"), go, "DestroyPopUp");
			popup.warningMessage = Child(go, "Warning");
			Message(Button(popup.warningMessage, "Continue"), go, "ContinueLaunchFeature");
			return go;
		}

		// The lobby's timeline of the next features, opened from its Features button.
		public static void Lobby(GameObject windows)
		{
			GameObject window = Window(windows, "FeatureTimeLine");
			FeatureTimeLine timeLine = window.AddComponent<FeatureTimeLine>();
			timeLine.table = Child(window, "Items").AddComponent<UITable>();
			timeLine.completeLabel = Label(window, "Complete");
			GameObject templates = Child(window, "Templates");
			templates.SetActive(false);
			timeLine.timeLinePrefab = Child(templates, "Item");
			TimelineItem item = timeLine.timeLinePrefab.AddComponent<TimelineItem>();
			item.featureLabel = Label(timeLine.timeLinePrefab, "Feature");
			item.levelLabel = Label(timeLine.timeLinePrefab, "Level");
			item.iconSprite = Child(timeLine.timeLinePrefab, "Icon").AddComponent<UISprite>();
			Button(new GameObject("FeaturesButton"), "Features").AddComponent<UIButtonActivate>().target = window;
			UIButtonActivate close = Button(window, "Close").AddComponent<UIButtonActivate>();
			close.target = window;
			close.state = false;
		}

		// The game scene's level-up windows: the machine the new level unlocks, and the gift of level 5.
		public static void Game(GameObject windows)
		{
			GameObject unlocked = Window(windows, "NewMachineUnlockedWindow");
			NewMachineUnlockedWindow window = unlocked.AddComponent<NewMachineUnlockedWindow>();
			window.machineSprite = Child(unlocked, "Machine").AddComponent<UISprite>();
			window.logoSprite = Child(unlocked, "Logo").AddComponent<UISprite>();
			Message(Button(unlocked, "Close"), unlocked, "OnClosePressed");

			GameObject gift = Window(windows, "Level5GiftAward");
			gift.AddComponent<Level5GiftAward>().awardLabel = Label(gift, "Award");
			Message(Button(gift, "Collect"), gift, "OnFinished");
			if (SecretGift)
			{
				SecretGiftWindows(windows);
			}
		}

		// The secret gift of the games that give it: the gift opening on its level, the teaser of the level-ups before the
		// first, and the HUD's indicator of the next gift's level, which opens the window that tells of it.
		static void SecretGiftWindows(GameObject windows)
		{
			GameObject animation = Window(windows, "SecretGiftAnimation");
			animation.AddComponent<SecretGiftAnimation>().creditsLabel = Label(animation, "Credits");
			Message(Button(animation, "Collect"), animation, "OnCollectPressed");

			GameObject teaser = Window(windows, "SecretGiftTeaser");
			SecretGiftTeaser secretGiftTeaser = teaser.AddComponent<SecretGiftTeaser>();
			secretGiftTeaser.textLabel = Label(teaser, "Text");
			secretGiftTeaser.lvlLabel = Label(teaser, "Level");
			Message(Button(teaser, "Close"), teaser, "OnFinished");

			GameObject window = Window(windows, "SecretGiftWindow");
			SecretGiftWindow secretGiftWindow = window.AddComponent<SecretGiftWindow>();
			secretGiftWindow.levelCounterLabel = Label(window, "Level");
			secretGiftWindow.levelDetailsLabel = Label(window, "Details");
			UIButtonActivate close = Button(window, "Close").AddComponent<UIButtonActivate>();
			close.target = window;
			close.state = false;

			GameObject indicator = Button(windows.transform.parent.gameObject, "SecretGiftIndicator");
			indicator.AddComponent<SecretGiftIndicator>().levelCounterLabel = Label(indicator, "Level");
			indicator.AddComponent<UIButtonActivate>().target = window;
		}

		static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
	}
}
