using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using pririto.plugins;
using pririto.storage;

public class TrackingComponent : AppComponent
{

    protected CurrencyTracker      currencyTracker;

    protected AmplitudePlugin      amplitude;

    protected AppLovinWrapper applovin;

    protected AmazonAnalytics amazonAnalytics;

    protected AdjustTracking adjustTracking;

    protected FacebookTracker facebookTracker;

    public TrackingComponent(string gameName, string gameObjectName)
        : base(gameName, gameObjectName)
    {
        this.componentName = "TrackingComponent";
    }

    public override bool RunInMainThread
    {
        get
        {
            return true;
        }
    }

    protected virtual string EconomyVersion         
    {
        get
        {
            return DeviceIdPlugin.GetClientVersion();
        }
    }

    protected List<string> DebugIds
    {
        get
        {
			return new List<string>()
			{
				"ip-F8B2ED63-F623-49DF-B431-D30B13E4CB9E",
				"ip-C0DD8C09-1A5F-4B69-A52E-4DC6D4996931",
				"ip-630C6EEB-12E7-4313-B323-8D5665BD64E0",
				"ip-89885AC8-A7B8-4ED6-9997-FED09A7126BA",
				"ip-145A1BE6-36F4-4C65-A65D-ABEB77F00F20",
				"ip-45E4680D-2F71-46FC-A7D9-30B36760ADA5"
			};
        }
    }

    protected virtual void postTrackerLogic()
    {
    }

    protected virtual int GamesToShowAds
    {
        get
        {
            return 10;
        }
    }

    protected virtual bool GameSpecificAdLogic()
    {
        return true;
    }

    public AmplitudePlugin Amplitude
    {
        get
        {
            return amplitude;
        }
    }

    public AppLovinWrapper AppLovin
    {
        get
        {
            return applovin;
        }
    }

    protected virtual void assignDebugIds()
    {
        AllowedDevices.Init(DebugIds);
    }

    public override void initializeOnMainThread()
    {
        assignDebugIds();
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJNI.AttachCurrentThread();
        }
#endif

        initializeTrackers();
        initializeGeneralEvents();
        initializeSpecificEvents(); 
        addTrackers();
        postTrackerLogic();

        App.Tracker.identify(DeviceIdPlugin.GetDeviceId());
        App.Tracker.track(Events.APP_LAUNCHED, new Dictionary<string, object> { { "Count", "1" } }, true);

        TrackLogin();

        //a whole bunch people and super properties we wanna track
        var free = "Free";
        App.Tracker.superProperty(Events.APPLICATION_VERSION, free);
        App.Tracker.peopleProperty(Events.APPLICATION_VERSION, free);
        App.Tracker.superProperty(Events.BUCKET, App.Player.playerBucket);
        App.Tracker.peopleProperty(Events.BUCKET, App.Player.playerBucket);
        App.Tracker.superProperty(Events.PROCESSOR_TYPE, SystemInfo.processorType);
        App.Tracker.peopleProperty(Events.PROCESSOR_TYPE, SystemInfo.processorType);
        App.Tracker.superProperty(Events.PROCESSOR_COUNT, SystemInfo.processorCount.ToString());
        App.Tracker.peopleProperty(Events.PROCESSOR_COUNT, SystemInfo.processorCount.ToString());
        App.Tracker.superProperty(Events.SYSTEM_MEMORY_SIZE, SystemInfo.systemMemorySize.ToString());
        App.Tracker.peopleProperty(Events.SYSTEM_MEMORY_SIZE, SystemInfo.systemMemorySize.ToString());
        App.Tracker.superProperty(Events.GRAPHICS_MEMORY_SIZE, SystemInfo.graphicsMemorySize.ToString());
        App.Tracker.peopleProperty(Events.GRAPHICS_MEMORY_SIZE, SystemInfo.graphicsMemorySize.ToString());
        App.Tracker.superProperty(Events.GRAPHICS_DEVICE_NAME, SystemInfo.graphicsDeviceName);
        App.Tracker.peopleProperty(Events.GRAPHICS_DEVICE_NAME, SystemInfo.graphicsDeviceName);
        App.Tracker.superProperty(Events.GRAPHICS_DEVICE_VENDOR, SystemInfo.graphicsDeviceVendor);
        App.Tracker.peopleProperty(Events.GRAPHICS_DEVICE_VENDOR, SystemInfo.graphicsDeviceVendor);

        HelpshiftPlugin.Instance.Init(GAME_OBJECT_NAME,
                                      App.Config.Key("helpshiftApiKey"),
                                      App.Config.Key("helpshiftDomainName"),
                                      App.Config.Key("helpshiftAppId"),
                                      getPlayerVirtualCurrencies);
    }

    public virtual string getPlayerVirtualCurrencies()
    {
        return string.Empty;
    }

    private void initializeTrackers()
    {
        this.currencyTracker = new CurrencyTracker();
        this.applovin = new AppLovinWrapper();
        this.amplitude = new AmplitudePlugin(App.Config.amplitudeApiKey, DeviceIdPlugin.GetDeviceId());

        this.adjustTracking = new AdjustTracking(App.Config.Key("adjustAppToken"));
        this.facebookTracker = new FacebookTracker();

        this.currencyTracker.initEconomyVersion(this.EconomyVersion);
    }

    private void addTrackers()
    {
        App.Tracker.addTracker(this.currencyTracker);
        App.Tracker.addTracker(this.amplitude);
        App.Tracker.addTracker(this.applovin);
        App.Tracker.addTracker(this.adjustTracking);
        App.Tracker.addTracker(this.facebookTracker);
    }

    private void initializeGeneralEvents()
    {
        this.currencyTracker.AddEvent(Events.PLAY_PORTRAIT, "Amount");
        this.currencyTracker.AddEvent(Events.PLAY_LANDSCAPE, "Amount");
        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.LOCATION_PURCHASE_COUNT)), "Amount");
        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.LOCATION_PURCHASE_CASH_SPENT)), "Amount");
        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.BOGO)), "Amount");
        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.BONUS)), "Amount");
        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.DISCOUNT)), "Amount");
        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.FIRST_TIME_BUYER)), "Amount");
        this.currencyTracker.AddEvent(Events.LEVELUP_CREDITS, "Amount");
        this.currencyTracker.AddEvent(Events.PERIODIC_CREDITS, "Amount");
        this.currencyTracker.AddEvent(Events.PURCHASE_CREDITS, "Quantity");
        this.currencyTracker.AddEvent(Events.MEGABONUS_CREDITS, "Amount");
        this.currencyTracker.AddEvent(Events.ALT_PAY_CREDITS, "Amount");

        this.currencyTracker.AddEvent(ContactsPlugin.INVITER_OPENED_EVENT, "Count");
        this.currencyTracker.AddEvent(ContactsPlugin.INVITER_SMS_SENT_EVENT, "Count");
        this.currencyTracker.AddEvent(ContactsPlugin.INVITER_EMAIL_SENT_EVENT, "Count");
        this.currencyTracker.AddEvent(ContactsPlugin.INVITER_RECEIVE_REWARD_EVENT, "Amount");

        this.currencyTracker.AddEvent(Events.HOURLY_LEADERBOARD_REWARD, "Amount");
        this.currencyTracker.AddEvent(Events.DAILY_LEADERBOARD_REWARD, "Amount");
        this.currencyTracker.AddEvent(Events.WEEKLY_LEADERBOARD_REWARD, "Amount");

	this.currencyTracker.AddEvent(Events.TOURNAMENT_SPEND, "Amount");
	this.currencyTracker.AddEvent(Events.TOURNAMENT_WIN, "Amount");
	this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.TOURNAMENT_SPEND)), "Amount");
	this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.TOURNAMENT_WIN)), "Amount");

	this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.SPIN_SPEND)), "Amount");
	this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.SPIN_WIN)), "Amount");
	this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.FREE_SPIN_WIN)), "Amount");
	this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.MINIGAME_WIN)), "Amount");

        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", "Notification Opened ")), "Count");
        this.currencyTracker.AddEvent(new Regex(string.Format("{0} *", "Promo Opened ")), "Count");

	//Adjust
	this.adjustTracking.AddEvent(Events.SIGNUP, "Count");
        this.adjustTracking.AddEvent(Events.APP_LAUNCHED, "Count");
        this.adjustTracking.AddEvent(Events.GAME_INITIATED_FTUX, null);
        this.adjustTracking.AddEvent(Events.PURCHASE_INTENT, null);
        this.adjustTracking.AddEvent(Events.CURRENT_LEVEL, "Level");
        this.adjustTracking.AddEvent(Events.BUY_BUTTON, null);

	App.AdjustConfig.LinkTokens(this.adjustTracking);

	//AppLovin
        this.applovin.AddEvent(Events.LOGIN, null);
        this.applovin.AddEvent(Events.LEVEL_UP, null);
        this.applovin.AddEvent("Spin Complete", null);
        this.applovin.AddEvent(Events.TRANSACTION, null);

	//Amplitude
        this.amplitude.AddEvent(Events.LOGIN, null);
        this.amplitude.AddEvent(Events.PURCHASE_SUCCESSFUL_FTUX, null);
        this.amplitude.AddEvent(Events.COUPONS_RECEIVE_COUPONS, null);
        this.amplitude.AddEvent(Events.LEVEL_GIFT, null);
        this.amplitude.AddEvent(Events.TRANSACTION, null);
        this.amplitude.AddEvent("Free Credits", null);
        this.amplitude.AddEvent("Spin Complete", null);
        this.amplitude.AddEvent(Events.OUT_OF_CREDITS, null);
        this.amplitude.AddEvent(Events.LEVEL_UP, null);
        this.amplitude.AddEvent("DalneVex Star", null);
        this.amplitude.AddEvent("Unity Crash", null);

	//Facebook
        this.facebookTracker.AddEvent(Events.CURRENT_LEVEL, "Level");
        this.facebookTracker.AddEvent("FB" + Events.APP_LAUNCHED, null);
        this.facebookTracker.AddEvent(Events.PURCHASE_INTENT, null);
        this.facebookTracker.AddEvent(Events.BUY_BUTTON, null);
        this.facebookTracker.AddEvent(Events.GAME_INITIATED_FTUX, null);
    }

    protected virtual void initializeSpecificEvents()
    {
    }

    public override void onInitialServerUpdate()
    {
        AdsWrapper.Update();

        if (App.Player.isNew)
        {
            App.Tracker.track(Events.SIGNUP, new Dictionary<string, object> { { "Count", "1" } }, true);

            App.Tracker.superProperty(Events.CURRENT_LEVEL, App.Player.level.ToString());
            App.Tracker.peopleProperty(Events.CURRENT_LEVEL, App.Player.level.ToString());

            App.Tracker.flush();
        }
        else
        {
            App.Tracker.clearCache();
        }
    }

    public override void onServerUpdate()
    {
        App.Tracker.flush();
    }

    public override void onApplicationPause(bool pauseStatus)
    {           
        base.onApplicationPause(pauseStatus);
        if (!pauseStatus)
        {
            TrackLogin(true);
            App.Tracker.flush();
        }
    }

    public enum AppLaunchTriggers
    {
        Organic = 1,
        Push_Notification,  //from_notification
        Deeplink, //cross_promo, deeplink
        MoreGames
    }

    protected void TrackLogin(bool fromPause = false)
    {
        Dictionary<string, object> loginParams = new Dictionary<string, object> {
            {"local_time", DateTime.Now.ToString()}
        }; 

        AppLaunchTriggers trigger = ChooseTrigger();

        if (fromPause && trigger == AppLaunchTriggers.Organic)
            return;

        loginParams.Add("login_trigger", trigger.ToString());
        loginParams.Add("login_trigger_value", ChooseTriggerValue(trigger));

        string referal = ChooseReferal();
        loginParams.Add("login_referal", referal);

        App.Tracker.track(Events.LOGIN, loginParams, true);

        if (trigger == AppLaunchTriggers.Push_Notification)
            App.Tracker.track("Notification Opened " + ChooseTriggerValue(trigger), new Dictionary<string, object>{{"Count", 1}}, true);

        if (trigger == AppLaunchTriggers.Deeplink && DeeplinkComponent.Promo != null)
            App.Tracker.track("Promo Opened " + DeeplinkComponent.Promo, new Dictionary<string, object>{{"Count", 1}}, true);

	DeeplinkComponent.Flush();
    }

    protected AppLaunchTriggers ChooseTrigger()
    {
        if (DeeplinkPlugin.GetSwipedNotification() != string.Empty)
            return AppLaunchTriggers.Push_Notification;

        if (DeeplinkComponent.Promo != null || DeeplinkComponent.CurrentReward != null)
            return AppLaunchTriggers.Deeplink;

        if (DeeplinkPlugin.GetMoreGamesReferal() != string.Empty)
            return AppLaunchTriggers.MoreGames;

        return AppLaunchTriggers.Organic;
    }

    protected string ChooseTriggerValue(AppLaunchTriggers trigger)
    {
        switch (trigger)
        {
            case AppLaunchTriggers.Deeplink:
                if (!string.IsNullOrEmpty(DeeplinkComponent.Promo))
                    return DeeplinkComponent.Promo;
                return "Currency_Reward";
            case AppLaunchTriggers.Push_Notification:
                NotificationType type = LocalNotificationsPlugin.ConvertIdToNotification(DeeplinkPlugin.GetSwipedNotification());
                if (type != NotificationType.DAILY_REMINDER)
                    return type.ToString();
                else
                    return DeeplinkComponent.NotificationType;
            case AppLaunchTriggers.MoreGames:
                return "moregames";
            case AppLaunchTriggers.Organic:
            default:
                return string.Empty;
        }
    }

    protected string ChooseReferal()
    {
        if (string.IsNullOrEmpty(DeeplinkComponent.Referal))
            return string.Empty;

        return DeeplinkComponent.Referal;
    }
    
}
