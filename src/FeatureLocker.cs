/*
 * Holds the configured list of lockable features and broadcasts lock checks and launch requests to
 * FeatureCreeper components through two static events. Notifications refresh the cached player
 * level and fire the check event, with init true on OnDataReady and false on level-up or purchase.
 * They then show a FeaturePopUp for features that have become available. LaunchingFeature routes a
 * request to a registered creeper with that name or falls back to the back-to-menu button.
 * TimelineFeatures builds the list of upcoming unlocks, padded with generated milestones, for
 * FeatureTimeLine.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeatureLocker : PersistentGameObject {
	/// <summary>
	/// One inspector-configured feature: its unlock level, purchase gate, popup and launch flags,
	/// timeline flag, and which localized text to use.
	/// </summary>
	[System.Serializable]
	public class LockedFeature {
		public UIAtlas spriteAtlas;
		public enum InfoKey {
			NONE,
			COUPONS,
			DAILYGOALS,
			HAPPYHOUR,
			LEADERBOARDS,
			SCRAPBOOKS,
			TOURNAMENTS,
			HIGHROLLER,
			CLUBS
		};

		public string featureName		= string.Empty;
		public string spriteName		= string.Empty;

		public int unlockLevel			= 0;
		public bool purchaseRequired	= false;
		public bool displaysPopUp		= false;

		public bool launchOptions		= false;

		public InfoKey localizeInfoKey	= InfoKey.NONE;

		public bool onTimeLine			= false;

		string couponsInfo 		= "[00f6ff]Coupons:[-] Save money on Credits by using Coupons.";
		string dailyGoalsInfo 	= "[00f6ff]Daily Goals:[-] Complete the Daily Goals for a big Credit prize. New Daily Goals every day!";
		string happyHourInfo 	= "[00f6ff]Happy Hour:[-] Play during Happy Hour to get special benefits.";
		string leaderboardInfo 	= "[00f6ff]Leaderboards:[-] Earn the most winnings and compete against players all over the world.";
		string scapbookInfo 	= "[00f6ff]Scrapbooks:[-] Complete Scrapbooks to earn Credit rewards. Use Keys to unlock scapbooks pieces.";
		string tournamentInfo 	= "[00f6ff]Tournaments:[-] Compete for huge prize pools by playing in Tournaments.";
		string highRollerInfo 	= "[00f6ff]High Roller:[-] No limit on max bet!";
		string clubInfo			= "[00f6ff]Clubs:[-] Work together with your Club to earn free credits.";

		/// <summary>
		/// Only CLUBS, DAILYGOALS and TOURNAMENTS have localized names; every other key falls back
		/// to the raw featureName.
		/// </summary>
		public string GetLocalizedFeatureName {
			get {
				string str = string.Empty;

				switch(localizeInfoKey) {
				case InfoKey.CLUBS:
					str = Localization.Localize("CLUBS", "CLUBS");
					break;
				case InfoKey.DAILYGOALS:
					str = Localization.Localize("DAILY_GOALS", "DAILY GOALS");
					break;
				case InfoKey.TOURNAMENTS:
					str = Localization.Localize("TOURNAMENTS", "TOURNAMENTS");
					break;
				default:
					str = featureName;
					break;
				}

				return str;
			}
		}

		/// <summary>
		/// Gets the info description for the feature. Determines the localization key based on the enum InfoKey.
		/// </summary>
		/// <value>The info.</value>
		public string GetLocalizedInfoFromKey {
			// With NONE no case matches, and the empty string is returned.
			get {
				string str = string.Empty;
				switch (localizeInfoKey) {
				case InfoKey.COUPONS:
					str = Localization.Localize("feature_coupons", string.Empty);
					break;
				case InfoKey.DAILYGOALS:
					str = Localization.Localize("feature_daily_goals", string.Empty);
					break;
				case InfoKey.HAPPYHOUR:
					str = Localization.Localize("feature_happy_hour", string.Empty);
					break;
				case InfoKey.LEADERBOARDS:
					str = Localization.Localize("feature_leaderboards", string.Empty);
					break;
				case InfoKey.SCRAPBOOKS:
					str = Localization.Localize("feature_scrapbooks", string.Empty);
					break;
				case InfoKey.TOURNAMENTS:
					str = Localization.Localize("feature_tournaments", string.Empty);
					break;
				case InfoKey.HIGHROLLER:
					str = Localization.Localize("feature_highroller", string.Empty);
					break;
				case InfoKey.CLUBS:
					str = Localization.Localize("feature_locker_clubs", string.Empty);
					break;
				}
				
				return str;
			}
		}
	}

	/// <summary>
	/// Fired with init true after data loads so creepers read their settings, and with false on
	/// level-up or purchase to recheck only.
	/// </summary>
	public delegate void CheckFeatures(bool init);
	public static event CheckFeatures CheckFeatureCreepers;

	/// <summary>
	/// Fired with featureToLaunch after data loads, so a creeper matching that name can act on a
	/// pending launch.
	/// </summary>
	public delegate void LaunchFeatures(string name);
	public static event LaunchFeatures LaunchFeatureCreepers;

	public string milestoneSpriteName = "gift2";
	public int milestoneLevelGap = 10;

	private static FeatureLocker _instance;
	/// <summary>
	/// Lazily finds the scene instance and caches it; returns null while none exists.
	/// </summary>
	public static FeatureLocker Instance {
		get {
			if (_instance == null) {
				_instance = (FeatureLocker) FindObjectOfType(typeof(FeatureLocker));
			}
			
			return _instance;
		}
	}

	public List<LockedFeature> featureList = new List<LockedFeature>();

	private decimal milestoneReward = new decimal(2000);


	public int milestoneStartLevel = 15;

	private List<FeatureCreeper> registeredLaunchCreeps = new List<FeatureCreeper>();
	/// <summary>
	/// Static, so the pending launch name outlives scene loads and is read by creepers in their
	/// Start and by OnDataReady; an empty string means none is pending.
	/// </summary>
	public static string featureToLaunch = string.Empty;

	public GameObject milestonePrefab;
	public GameObject featurePopUpPrefab;
	
	private ButtonBackToMenu backButton;
	private Transform rootNode;
	private int playerLevel;

	private bool justLaunchedFeature;
	private bool wasPurchaserBefore;

	private FeatureTimeLine _featureTimeLine;
	private FeatureTimeLine featureTimeLine { get { if (null == _featureTimeLine) { _featureTimeLine = ConnectionlessPopupManager.GetWindow<FeatureTimeLine>(); } return _featureTimeLine; } }

	
	public bool continuousTimeLine = false;

	#region STATIC

	public static bool FeatureExists(string featureName) {
		if (Instance != null) {
			return Instance.HasFeature(featureName);
		} else {
			Debug.LogWarning("[WARNING] No Instance of FeatureLocker present for FeatureExists() check. Returning false for " + featureName);
			return false;
		}
	}

	/// <summary>
	/// Reads the unlock level and purchase flag from the list when the feature exists; otherwise it
	/// uses defaultUnlockLevel with no purchase gate. The level comes from the cached PlayerLevel
	/// when an instance exists, and otherwise straight from App.Player.
	/// </summary>
	public static bool IsFeatureUnlocked (string featureName, int defaultUnlockLevel) {
		int unlockLevel = defaultUnlockLevel;
		bool purchaseRequired = false;

		if (Instance != null) {

			LockedFeature feature = Instance.GetFeatureFromName(featureName);
			if (feature != null) {
				unlockLevel = feature.unlockLevel;
				purchaseRequired = feature.purchaseRequired;
			}
		} 

		if (purchaseRequired == true && PlayerIsPurchaser == false) {
			return false;
		}

		if (null != Instance) {
			return Instance.PlayerLevel >= unlockLevel;
		}

		return App.Player.level >= unlockLevel;
	}

	public int getFeatureLevel(string featureName, int defaultLevel) {
		foreach (LockedFeature lockedFeature in featureList) {
			if (lockedFeature.featureName == featureName) 
				return lockedFeature.unlockLevel;
		}
		return defaultLevel;
	}

	#endregion

	#region PROPERTIES

	public bool JustLaunchedFeature { get { return justLaunchedFeature; } }

	public int PlayerLevel { get { return playerLevel; } }

	public List<FeatureCreeper> RegisteredLaunchCreeps { get { return registeredLaunchCreeps; } set { registeredLaunchCreeps = value; } }

	#endregion

	#region SCRIPT

	protected override void Awake () {
		base.Awake();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnNoAdsPurchaseCompleted");
		
		// playerLevel is read here only when storage exists; Start and OnDataReady refresh it
		// again.
		if (App.Storage != null) {
			playerLevel = App.Player.level;
		}
	}

	void Start() {
		rootNode = OtherWindowsManager.Instance.transform;
		
		backButton = (ButtonBackToMenu)FindObjectOfType(typeof(ButtonBackToMenu));
		
		if (null != App.Player) {
			playerLevel = App.Player.level;
		}

		wasPurchaserBefore = PlayerIsPurchaser;
	}
	
	void OnDataReady() {
		playerLevel = App.Player.level;

		if (null != CheckFeatureCreepers) {
			CheckFeatureCreepers(true);
		}

		if (null != LaunchFeatureCreepers) {
			LaunchFeatureCreepers(featureToLaunch);
		}
	}

	void OnLevelUp() {
		playerLevel = App.Player.level;
		
		if (null != CheckFeatureCreepers) {
			CheckFeatureCreepers(false);
		}

		// Runs after the check broadcast, using the level cached above to find features unlocking
		// at exactly this level.
		CheckForPopUps();

		// The timeline window is looked up lazily and refreshed only if one exists.
		if (null != featureTimeLine) {
			featureTimeLine.SetUpTimeLine();
		}
	}

	void OnPurchaseCompleted() {
		if (null != CheckFeatureCreepers) {
			CheckFeatureCreepers(false);
		}

		// Only the first purchase seen by this instance triggers the popup pass; later purchases
		// just recheck creepers.
		if (wasPurchaserBefore == false) {
			CheckForPopUps(true);
			wasPurchaserBefore = true;
		}
	}

	/// <summary>
	/// A no-ads purchase is handled exactly like any other purchase.
	/// </summary>
	void OnNoAdsPurchaseCompleted() {
		OnPurchaseCompleted();
	}

	protected bool HasFeature(string feature) {
		bool hasValue = false;
		
		foreach (LockedFeature item in featureList) {
			if (item.featureName == feature) {
				hasValue = true;
				break;
			}
		}
		
		return hasValue;
	}
	
	/// <summary>
	/// Linear search where the first entry with a matching name wins; returns null when none
	/// matches, which FeatureCreeper.SetUp treats as a signal to remove the creeper.
	/// </summary>
	public LockedFeature GetFeatureFromName(string featureName) {
		LockedFeature feat = null;
		
		for (int i = 0; i < featureList.Count; i++) {
			if (featureList[i].featureName == featureName) {
				feat = featureList[i];
				break;
			}
		}
		
		return feat;
	}

	/// <summary>
	/// On purchase, shows every purchase-gated popup feature whose level the player has already
	/// reached. Otherwise it shows popup features unlocking at exactly the cached level, skipping
	/// purchase-gated ones for non-purchasers. Example: at level 20 a popup feature at level 20
	/// shows, while one at 18 does not.
	/// </summary>
	private void CheckForPopUps(bool onPurchase = false) {
		if (onPurchase == true) {
			foreach (LockedFeature item in featureList) {	
				int playerLvl = App.Player.level;

				if (item.purchaseRequired == true && item.displaysPopUp == true && playerLvl >= item.unlockLevel) {
					showFeaturePopup(item);
				}
			}
		} else {
			int largestUnlockLevel = 0;

			for (int i = 0; i < featureList.Count; i++) {
				 
				LockedFeature item = featureList[i];
				
				if (item.unlockLevel == playerLevel && item.displaysPopUp == true) {
					
					if (item.purchaseRequired == false || PlayerIsPurchaser) {
						showFeaturePopup(item);
					}
				}

				if (item.displaysPopUp && item.unlockLevel > largestUnlockLevel) {
					largestUnlockLevel = item.unlockLevel;
				}
			}
		}
	}
	
	private void showFeaturePopup (LockedFeature LF) {
		// The popup is parented under the window manager, set inactive and placed at z -600 before
		// ShowWindow is called.
		GameObject obj = NGUITools.AddChild(OtherWindowsManager.Instance.gameObject, featurePopUpPrefab);

		NGUITools.SetActive(obj, false);
		obj.transform.localPosition = new Vector3(0, 0, -600);
		
		FeaturePopUp fpu = obj.GetComponent<FeaturePopUp>();
		fpu.SetUp(LF.featureName, LF.GetLocalizedFeatureName, LF.spriteName, LF.spriteAtlas, LF.launchOptions, LF.GetLocalizedInfoFromKey);
		// Launchable features get a priority one step higher than info-only ones.
		if(LF.launchOptions == false) {
			OtherWindowsManager.Instance.ShowWindow(obj, OtherWindowsManager.WindowAttributes.DefaultPriorityIndex + 1);
		} else {
			OtherWindowsManager.Instance.ShowWindow(obj, OtherWindowsManager.WindowAttributes.DefaultPriorityIndex + 2);
		}
	}

	/// <summary>
	/// Stores the name statically and routes it to the first registered creeper with that name.
	/// With no match, or no registered creepers, it goes back to the main menu, where creepers
	/// starting later can pick up featureToLaunch.
	/// </summary>
	public void LaunchingFeature(string launchName) {
		featureToLaunch = launchName;
		
		justLaunchedFeature = true;

		if (registeredLaunchCreeps.Count > 0) {
			FeatureCreeper creep = FindLaunchFeature(launchName);
			
			if (creep != null) {
				creep.LaunchFeature(launchName);
			} else {
				BackToMainMenu();
			}
		} else {
			BackToMainMenu();
		}
	}

	public void BackToMainMenu() {
		// Looked up fresh on each call rather than reusing the reference cached in Start; nothing
		// happens when no button exists.
		backButton = (ButtonBackToMenu)FindObjectOfType(typeof(ButtonBackToMenu));

		if (null != backButton) {
			backButton.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	private FeatureCreeper FindLaunchFeature(string launchName) {
		FeatureCreeper creep = null;

		if (registeredLaunchCreeps.Count > 0) {
			for (int i = 0; i < registeredLaunchCreeps.Count; i++) {
				if (registeredLaunchCreeps[i].featureName == launchName) {
					creep = registeredLaunchCreeps[i];
					break;
				}
			}
		}

		return creep;
	}

	public List<LockedFeature> TimelineFeatures { // feature is greater than player level but not milestone
		get {
			List<LockedFeature> newList = new List<LockedFeature>();
			for (int i = 0; i < featureList.Count; i++) {
				if (featureList[i].unlockLevel > playerLevel && featureList[i].onTimeLine == true) {
					newList.Add(featureList[i]);
				} 
			}

			// With continuousTimeLine on, generated milestones pad the list to four entries. They
			// start at the milestone threshold at or after the last listed feature's level (or
			// after the next level) and step by milestoneLevelGap. Example with start 15, gap 10,
			// player level 12 and no features: milestones at 15, 25, 35 and 45.
			if (newList.Count < 4 && continuousTimeLine == true) {
				int numToAdd = 4 - newList.Count;
				int startingLevel = newList.Count > 0 ? LevelThresholdFromLevel(newList[newList.Count-1].unlockLevel) : LevelThresholdFromLevel(playerLevel+1);
				for (int i = 0; i < numToAdd; i++) {
					newList.Add(CreateMileStone(startingLevel));
					startingLevel += milestoneLevelGap;
				}
			}
			
			// Sorted by unlock level, so features and milestones interleave in order.
			if (newList != null) {
				newList.Sort(delegate (LockedFeature x, LockedFeature y) {
					return x.unlockLevel.CompareTo(y.unlockLevel);
				});
			}
			return newList;

		}
	}

	private LockedFeature CreateMileStone(int hitLevel) {
		return new LockedFeature(){unlockLevel = hitLevel, spriteName = milestoneSpriteName, 
			featureName = string.Empty};
	}

	/// <summary>
	/// Rounds a level up to the next milestone level of the form milestoneStartLevel plus a
	/// multiple of milestoneLevelGap; levels below the start map to the start. Example with 15 and
	/// 10: 15 gives 15, 16 gives 25 and 3 gives 15.
	/// </summary>
	private int LevelThresholdFromLevel( int lvl ) {
		int row = 0;
		if (lvl >= milestoneStartLevel) {
			if ((lvl - milestoneStartLevel) % milestoneLevelGap == 0) {	// equals
				row = (lvl - milestoneStartLevel)/milestoneLevelGap;
			} else {
				row = Mathf.FloorToInt( (float) ((lvl - milestoneStartLevel)/milestoneLevelGap) )+1;
			}
		}
		int ret = milestoneStartLevel + milestoneLevelGap*row;
		
		return ret;
	}

	/// <summary>
	/// True once the player's total purchases exceed zero; reads App.Player directly.
	/// </summary>
	public static bool PlayerIsPurchaser { get { return App.Player.TotalPurchase > 0f; } }

	#endregion

}
