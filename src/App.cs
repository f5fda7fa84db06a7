/*
 * The first scene's boot component. Awake loads the configuration, loads the player from
 * PlayerPrefs (or creates a new one), sets up storage, tracking, purchases and the server
 * requester, and creates and starts the app components. Once the scene has started it posts
 * "OnDataReady", and again after every scene load, so each scene's observers fill in the player's
 * data. The App object survives scene loads; a second App (the first scene loaded again) removes
 * itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using pririto.net;

public class App : MonoBehaviour
{
	[Tooltip("Game identity, server URL and keys; a default configuration is used when empty")]
	public ApplicationConfig config;
	public StoreConfig storeConfig;
	public AchievementsForGame achievements;
	public AdjustProductConfig adjustConfig = new AdjustProductConfig();

	private static App instance;
	private static List<AppComponent> components = new List<AppComponent>();
	private static bool initialServerUpdateDone;
	private static bool dataReadyPending;

	public static Player Player { get; private set; }
	public static ApplicationConfig Config { get; private set; }
	public static StoreConfig StoreConfig { get; private set; }
	public static Storage Storage { get; private set; }
	public static Tracker Tracker { get; private set; }
	public static PurchasesHandler Purchases { get; private set; }
	public static JsonApiRequester ApiRequester { get; private set; }
	public static AchievementsForGame Achievements { get; private set; }
	public static AdjustProductConfig AdjustConfig { get; private set; }

	/// <summary>
	/// The app component of that type (or derived from it), or null.
	/// </summary>
	public static new AppComponent GetComponent(Type type)
	{
		foreach (AppComponent component in components)
		{
			if (type.IsInstanceOfType(component))
			{
				return component;
			}
		}
		return null;
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		Boot();
	}

	void Start()
	{
		QueueDataReady();
	}

	void OnLevelWasLoaded(int level)
	{
		if (instance == this)
		{
			QueueDataReady();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (instance != this)
		{
			return;
		}
		if (pauseStatus && Player != null)
		{
			Player.SaveState();
			ScheduleNotifications();
		}
		foreach (AppComponent component in components.ToArray())
		{
			component.onApplicationPause(pauseStatus);
		}
	}

	void OnApplicationQuit()
	{
		if (instance == this && Player != null)
		{
			Player.SaveState();
			ScheduleNotifications();
		}
	}

	/// <summary>
	/// On leaving the app: the daily reminders and the machine releases (each at most once a day).
	/// </summary>
	private static void ScheduleNotifications()
	{
		ScheduleNotificationManager.scheduleLocalNotifications(pririto.plugins.NotificationType.DAILY_REMINDER);
		ScheduleNotificationManager.scheduleMachineNotifications();
	}

	private void Boot()
	{
		Config = config != null ? config : Resources.Load("ApplicationConfig") as ApplicationConfig;
		if (Config == null)
		{
			Config = ScriptableObject.CreateInstance<ApplicationConfig>();
		}
		Achievements = achievements != null ? achievements : ScriptableObject.CreateInstance<AchievementsForGame>();
		AdjustConfig = adjustConfig != null ? adjustConfig : new AdjustProductConfig();
		StoreConfig = storeConfig != null ? storeConfig : Resources.Load("StoreConfig") as StoreConfig;
		if (StoreConfig == null)
		{
			StoreConfig = ScriptableObject.CreateInstance<StoreConfig>();
		}
		if (StoreConfig.CurrencyTheme == null)
		{
			StoreConfig.CurrencyTheme = ScriptableObject.CreateInstance<GameCurrencyTheme>();
		}
		Tracker = new Tracker();
		ApiRequester = new JsonApiRequester(Config.GetServerURL(), false);
		Purchases = new PurchasesHandler();
		Storage = new Storage();

		// Player only ever sets isNew; a player loaded from an earlier session is not new.
		bool playerSaved = PlayerPrefs.GetInt("player_client_created", 0) >= 1;
		Player = ScriptableObject.CreateInstance<Player>();
		Player.Initialize();
		Player.isNew = !playerSaved;

		CreateComponents();
		pririto.plugins.LocalNotificationsPlugin.Initialize(Config.gameName, true);
		FacebookPlugin.init(gameObject.name, Config.gameName);
	}

	private void CreateComponents()
	{
		string gameName = Config.gameName;
		string gameObjectName = gameObject.name;
		components.Clear();
		initialServerUpdateDone = false;
		dataReadyPending = false;
		components.Add(new SlotsTrackingComponent(gameName, gameObjectName));
		components.Add(new GooglePlayServicesComponent(gameName, gameObjectName));
		components.Add(new SlotsNativeLeaderboardsComponent(gameName, gameObjectName));
		components.Add(new UpdatePromptComponent(gameName, gameObjectName));
		components.Add(new SlotsAppRaterComponent(gameName, gameObjectName));
		components.Add(new SlotsDailyGoalsComponent(gameName, gameObjectName));

		foreach (AppComponent component in components)
		{
			component.onStartApp();
			if (component.RunInMainThread)
			{
				component.initializeOnMainThread();
			}
		}
	}

	private void QueueDataReady()
	{
		if (!dataReadyPending)
		{
			dataReadyPending = true;
			StartCoroutine(PostDataReady());
		}
	}

	/// <summary>
	/// Waits one frame so that the scene's objects have started, then tells them the data is
	/// ready. The first time, the locally loaded data also stands for the first server update.
	/// </summary>
	private IEnumerator PostDataReady()
	{
		yield return null;
		dataReadyPending = false;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnDataReady");
		if (!initialServerUpdateDone)
		{
			initialServerUpdateDone = true;
			foreach (AppComponent component in components.ToArray())
			{
				component.onInitialServerUpdate();
			}
		}
	}
}
