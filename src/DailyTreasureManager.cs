/*
 * Runs a daily treasure feature: nine chests, each with a prize value and an opened state, a pool
 * of chances to open them, and a timer that resets the chests. Saved state comes from
 * App.Player.Properties and PlayerPrefs when the "OnDataReady" notification arrives. UpdateLogic
 * then recomputes the remaining time and calls Reset once hoursTillReset hours have passed since
 * lastResetTime. Reset closes every chest, grants one free collect, saves, posts
 * "DailyTreasureTimeReset", may show the window and schedules local notifications. The window
 * reads dailyTreasureOddsPrizes and calls ConsumeChest or AddChances. Both of those post
 * "DailyTreasureUpdateChanceUI" so the window can refresh its chance display.
 */
using UnityEngine;
using System;

using Collections = System.Collections.Generic;
using LocalNotificationsPlugin = pririto.plugins.LocalNotificationsPlugin;
using NotificationType = pririto.plugins.NotificationType;

public class DailyTreasureManager : FrameSkipper
{
	private const string ONE_FREE_KEY = "Free_Treasure_Chest";
	private const int PACKAGES_AMOUNT = 3;

	private static DailyTreasureManager _instance;
	/// <summary>
	/// Looks up the scene object with FindObjectOfType the first time and caches it. If none
	/// exists, it logs a warning and returns null, and the lookup repeats on the next access.
	/// </summary>
	public static DailyTreasureManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DailyTreasureManager)) as DailyTreasureManager;
				if (_instance == null)
				{
					Debug.LogWarning("DailyTreasureManager is not present in " + Application.loadedLevelName);
				}
			}
			return _instance;
		}
	}
	
	public bool queueTheWindow = true;
	public bool autoShowWindowAfterReset = false;
	public int hoursTillReset = 24;
	/// <summary>
	/// Static copy of hoursTillReset, set in Awake, so the static GetTimeUntilNextTreasure can use
	/// the configured value. It stays 24 until an instance's Awake runs.
	/// </summary>
	public static int HoursUntilReset = 24;
	private int numChances = 0;
	private DateTime lastResetTime;

	/// <summary>
	/// 1 while the free collect granted by a reset is still unused; ConsumeChest spends it before
	/// any bought chance.
	/// </summary>
	private int oneFreeCollect = 0;
	
	private TimeSpan remaining;
	private bool hasReset;
	private bool dataLoaded;

	public bool sendClubPoints;

	CarouselRecycler carouselRecycler;
	private bool hasShown;

	public static bool GameIsDailyTreasure
	{
		get
		{
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.FrogMuseum)
			{
				return true;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.Reel20Dragons)
			{
				return true;
			}
			return false;
		}
	}
	
	public static bool GameHasTreasures
	{
		get
		{
			if (GameIsDailyTreasure)
			{
				return true;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.ShakespeareSisters)
			{
				return true;
			}
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.SwampRoyale)
			{
				return true;
			}
			return false;
		}
	}

	public string TimerMessage
	{
		get
		{
			// The Hours component leaves out whole days, and minutes and seconds are zero-padded.
			// For example, 5 h 3 min 9 s gives "5:03:09".
			return string.Format("{0}:{1}:{2}", remaining.Hours, remaining.Minutes.ToString("00"), remaining.Seconds.ToString("00"));
		}
	}

	public static int NumChancesStatic
	{
		get
		{
			// Reads the saved values directly, so it works without a loaded instance. The free key
			// defaults to 1 when it has never been saved.
			return App.Player.Properties.treasure_chances + PlayerPrefs.GetInt(ONE_FREE_KEY, 1);
		}
	}

	public int NumChances
	{
		get
		{
			return numChances + oneFreeCollect;
		}
	}

	public bool ResetToggle { get; set; }

	/// <summary>
	/// Counts chests whose state is exactly 0, meaning not yet opened.
	/// </summary>
	public int ChestRemainingCount 
	{
		get 
		{
			int chestRemainingCount = 0;
			
			for (int i = 0; i < dailyTreasureOddsPrizes.Length; i++)
			{
				if (dailyTreasureOddsPrizes[i][1] == 0)
				{
					chestRemainingCount++;
				}
			}
			return chestRemainingCount;
		}
	}
	
	public static TimeSpan GetTimeUntilNextTreasure()
	{
		// Becomes negative once the next treasure is overdue.
		return App.Player.Properties.last_treasure.AddHours(HoursUntilReset) - DateTimeCheat.UtcNow;
	}

	private int[] defaultPrizes = new int[] { 250, 250, 250, 250, 500, 1000, 2500, 5000, 10000 };
	private int[] shakespearePrizes = new int[] { 150000, 150000, 150000, 150000, 200000, 200000, 250000, 350000, 1000000 };
	/// <summary>
	/// Nine rows of [prize value, state]. A state of 0 means closed and 1 means opened, as set by
	/// ConsumeChest. LoadData seeds the rows from the prize tables by index, so each table needs at
	/// least nine entries.
	/// </summary>
	public int[][] dailyTreasureOddsPrizes = new int[][]
	{ 
		new int[2],
		new int[2],
		new int[2],
		new int[2],
		new int[2], 
		new int[2],
		new int[2],
		new int[2],
		new int[2],
	};
	
	void Awake()
	{
		HoursUntilReset = hoursTillReset;
		// Subscribes to the "OnDataReady" notification, which is handled by the OnDataReady method
		// below.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		CarouselRecycler.RegisterForCarousel += OnCarouselRegister;
	}

	private void OnCarouselRegister(CarouselRecycler carouselInstance)
	{
		if (carouselInstance.carouselID == "default")
		{
			// Unsubscribes once the "default" carousel arrives, so later registrations cannot
			// replace it.
			CarouselRecycler.RegisterForCarousel -= OnCarouselRegister;
			carouselRecycler = carouselInstance;
		}
	}

	void OnDataReady()
	{
		dataLoaded = true;
		LoadData();

		remaining = lastResetTime.AddHours(hoursTillReset) - DateTimeCheat.UtcNow;

		// Queues the window at most once per instance, and only in a scene whose name contains
		// "Menu", with at least one chance and at least one unopened chest.
		if (NumChances >= 1 && Application.loadedLevelName.Contains("Menu") && !hasShown && DailyTreasureManager.Instance.ChestRemainingCount > 0)
		{
			QueueShowWindow();
			hasShown = true;
		}
	}
	
	void OnEnable()
	{
		Register();
	}

	protected override void UpdateLogic()
	{
		if (dataLoaded)
		{
			remaining = lastResetTime.AddHours(hoursTillReset) - DateTimeCheat.UtcNow;
			// For example, with lastResetTime at 10:00 UTC and hoursTillReset at 24, the reset
			// fires on the first update at or after 10:00 the next day. Reset moves lastResetTime
			// to now, so this check stays false afterwards.
			if ((DateTimeCheat.UtcNow - lastResetTime).TotalHours >= hoursTillReset)
				Reset();
		}
		
		// Editor-only shortcut: pressing the 0 key forces a reset.
		if (Input.GetKeyDown("0") && Application.isEditor)
		{
			Reset();
		}
	}

	void OnDisable()
	{
		Unregister();
	}
	
	void OnDestroy()
	{
		CarouselRecycler.RegisterForCarousel -= OnCarouselRegister;
		Unregister();
	}

	void Reset()
	{
		lastResetTime = DateTimeCheat.UtcNow;

		for (int i = 0; i < dailyTreasureOddsPrizes.Length; i++)
		{
			dailyTreasureOddsPrizes[i][1] = 0;
		}
		
		oneFreeCollect = 1;
		SaveInfoToPlayerData();

		SendTimeReset();
		
		// Set before the window logic so that, if the window can't be shown yet, OnRecyclerReady
		// shows it later. QueueShowWindow clears the flag.
		hasReset = true;

		// With no carousel known, the window is shown directly. With a carousel, it is shown only
		// once the carousel is ready.
		if (carouselRecycler == null)
		{
			if (autoShowWindowAfterReset)
				Instance.QueueShowWindow();
		}
		else if (autoShowWindowAfterReset && carouselRecycler.IsReady)
			Instance.QueueShowWindow();

		sendClubPoints = true;


		DoPushNotifications();
	}

	void SendTimeReset()
	{
		// Left set so that a window refreshing later still runs its DailyReset, even if it missed
		// the notification. The window clears it.
		ResetToggle = true;
		NotificationCenter.DefaultCenter.PostNotification(this, "DailyTreasureTimeReset");
	}
	
	void SendUpdateChanceUI()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "DailyTreasureUpdateChanceUI");
	}

	void Register()
	{
		CarouselRecycler.OnRecyclerReady += OnRecyclerReady;
	}

	void Unregister()
	{
		CarouselRecycler.OnRecyclerReady -= OnRecyclerReady;
	}
	
	public string[] ChancePackPrices
	{
		get
		{
			InitChancePacks();
			return chancePackPrices;
		}
	}
	
	public int[] ChancePackAmount
	{
		get
		{
			InitChancePacks();
			return chancePackAmount;
		}
	}

	private string[] chancePackPrices;
	private int[] chancePackAmount;
	private bool initialized;

	private void InitChancePacks()
	{
		// Built once, lazily. Slots are filled by package id "_chest1" to "_chest3"; an id missing
		// from the special packages leaves a null price and a zero amount. The quantity cast needs
		// a boxed int.
		if (chancePackAmount != null && chancePackPrices != null)
			return;

		chancePackAmount = new int[PACKAGES_AMOUNT];
		chancePackPrices = new string[PACKAGES_AMOUNT];

		Collections.List<Collections.Dictionary<string, object>> packages = PackagesManager.GetSpecialPackages();
		for (int i = 0; i < packages.Count; i++)
		{
			Collections.Dictionary<string, object> info = packages[i];
			if (info["id"].ToString() == "_chest1")
			{
				chancePackPrices[0] = info["sale_price"].ToString();
				chancePackAmount[0] = (int)info["quantity"];
			}
			if (info["id"].ToString() == "_chest2")
			{
				chancePackPrices[1] = info["sale_price"].ToString();
				chancePackAmount[1] = (int)info["quantity"];
			}
			if (info["id"].ToString() == "_chest3")
			{
				chancePackPrices[2] = info["sale_price"].ToString();
				chancePackAmount[2] = (int)info["quantity"];
			}
		}
	}

	string FindPurchasePack(string substr)
	{
		// Returns the first store package whose id contains the substring, or null if none does.
		foreach (string pack in App.StoreConfig.PurchasePackages)
		{
			if (pack.Contains(substr))
				return pack;
		}
		return null;
	}
	
	void Purchase(string packId)
	{
		App.Purchases.Purchase(packId);
	}
	
	public void BuyItemOne()
	{
		Purchase(FindPurchasePack("chest1"));
	}
	
	public void BuyItemTwo()
	{
		Purchase(FindPurchasePack("chest2"));
	}
	
	public void BuyItemThree()
	{
		Purchase(FindPurchasePack("chest3"));
	}
	
	public void PurchasedChance(int index)
	{
		// The index is 1-based: PurchasedChance(2) adds ChancePackAmount[1].
		AddChances(ChancePackAmount[index - 1]);
	}
	
	public void AddChances(int num)
	{
		// Loads saved data first, so the save below doesn't write default chest values over stored
		// ones.
		if (!initialized)
			LoadData();
		numChances += num;
		SaveInfoToPlayerData();
		SendUpdateChanceUI();
	}

	public int NumClosedChests()
	{
		int closedChests = 0;
		for (int i = 0; i < dailyTreasureOddsPrizes.Length; i++)
		{
			if (dailyTreasureOddsPrizes[i][1] <= 0)
			{
				closedChests++;
			}
		}
		return closedChests;
	}
	
	public void ConsumeChest(int index)
	{
		// For example, with oneFreeCollect at 1 and numChances at 3, the first call leaves 0 and 3
		// and the second leaves 0 and 2.
		if (oneFreeCollect > 0)
			oneFreeCollect = 0;
		else
			numChances--;
		dailyTreasureOddsPrizes[index][1] = 1;
		SendUpdateChanceUI();
	}
	
	public int[] GetTreasurePrizes()
	{
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.ShakespeareSisters)
		{
			return shakespearePrizes;
		}
		
		return defaultPrizes;
	}
	
	public int GetHighestPrize()
	{
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.ShakespeareSisters)
		{
			// The prize tables are in ascending order, so the last entry is the largest.
			return shakespearePrizes[shakespearePrizes.Length - 1];
		}
		
		return defaultPrizes[defaultPrizes.Length - 1];
	}
	
	public void LoadData()
	{
		oneFreeCollect = PlayerPrefs.GetInt(ONE_FREE_KEY, 1);
		lastResetTime = App.Player.Properties.last_treasure;
		numChances = App.Player.Properties.treasure_chances;
		System.Collections.IList values = App.Player.Properties.chest_values;
		System.Collections.IList states = App.Player.Properties.chest_states;
		// With no saved chest values, or a first value of zero or less, chests are seeded from the
		// current game's prize table, all closed. Otherwise the saved lists are copied, and they
		// must hold at least nine entries.
		if (values.Count == 0 || (int)(values[0]) <= 0)
		{
			int[] qq = GetTreasurePrizes();
			for (int i = 0; i < dailyTreasureOddsPrizes.Length; i++)
			{
				dailyTreasureOddsPrizes[i][0] = qq[i];
				dailyTreasureOddsPrizes[i][1] = 0;
			}
		}
		else
		{
			for (int i = 0; i < dailyTreasureOddsPrizes.Length; i++)
			{
				dailyTreasureOddsPrizes[i][0] = (int)(values[i]);
				dailyTreasureOddsPrizes[i][1] = (int)(states[i]);
			}
		}
		initialized = true;
	}
	
	public void SaveInfoToPlayerData()
	{
		PlayerPrefs.SetInt(ONE_FREE_KEY, oneFreeCollect);
		Collections.List<int> values = new Collections.List<int>();
		Collections.List<int> states = new Collections.List<int>();
		// Splits the rows into parallel value and state arrays, in the same order LoadData reads
		// them back.
		for (int i = 0; i < dailyTreasureOddsPrizes.Length; i++)
		{
			values.Add(dailyTreasureOddsPrizes[i][0]);
			states.Add(dailyTreasureOddsPrizes[i][1]);
		}
		App.Player.Properties.SaveTreasures(lastResetTime, numChances, values.ToArray(), states.ToArray());
		App.Player.SaveState();
	}

	private void OnRecyclerReady(string id)
	{
		// Shows a window that was held back at reset because the carousel wasn't ready.
		if (hasReset)
		{
			QueueShowWindow();
		}
	}
	
	public void QueueShowWindow()
	{
		hasReset = false;

		// Goes through the popup manager's queue when queueTheWindow is set, and otherwise
		// activates the window object directly.
		if (queueTheWindow)
		{
			ConnectionlessPopupManager.EnableWindow<DailyTreasureWindow>(123);
		}
		else
		{
			var DT = ConnectionlessPopupManager.GetWindow<DailyTreasureWindow>();
			NGUITools.SetActive(DT.gameObject, true);
		}

		if (null != MoreGamesBonusManager.Instance && MoreGamesBonusManager.CanCollect)
			MoreGamesBonusManager.Instance.ShowNetworkBonus();
	}


	private void DoPushNotifications()
	{
		// Failures from the notification plugin are caught and logged, so Reset still finishes.
		try
		{
			//Cancel any posted notifications
			LocalNotificationsPlugin.KillNotification(NotificationType.BONUS_CREDITS);
			
			//Post first notification
			LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(Economy.getPeriodicIntervalSeconds() + 5), 
				null, //default Alert Text
				null);
			
			var secondsForBonus = 1 * 24 * 60 * 60; // one day
			//Post second notification
			LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(secondsForBonus + 5), 
				null, //default Alert Text
				null);
		} 
		catch (Exception ex) 
		{
			Debug.LogError("Exception while collecting credits: " + ex.Message + ", " + ex.StackTrace);
		}
	}
}
