/*
 * Grants a weekly Friday credit gift, sized to the store package nearest a 4.5 price, and
 * schedules a local notification for it. FridayGiftLogic does the work. It reads a JSON gift
 * record from PlayerPrefs and grants the gift when today is the record's target date and the
 * player still meets its rule. It replaces any missing, past or no-longer-applying record with a
 * new one. It runs after purchases, bonus collection, data-ready and app resume, and every
 * updateIntervalSeconds once Initialize has registered the purchase listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using System.Linq;
using pririto.plugins;

public class VipRecognitionFriday : MonoBehaviour
{
	[SerializeField] private bool debug = false;
	[SerializeField] private bool cheat = false;
	private bool isInitialized = false;
	[SerializeField] private float updateIntervalSeconds = 30;
	private enum TypeOfUser
	{
		NonBuyer = 0,
		Buyer,
		Whale
	};
	/// <summary>
	/// Starting at -600 makes the first Update after the 5-second warm-up check at once, because
	/// Time.time already exceeds -600 + interval.
	/// </summary>
	private float LastCheckTime = -600f;
	
	static string futureGiftKey { get { return "player_scheduled_friday_gift"; } }

	/// <summary>
	/// Takes the first package the store returns; an empty result would fail the index.
	/// </summary>
	private PurchaseModel FiveDollarPackage { get { return StoreController.GetNearestPackagesToPrice(Consumable.credits, 4.5f)[0]; } }
	/// <summary>
	/// Clamped to int.MaxValue before the cast, so a very large package still yields a valid int.
	/// </summary>
	private int FiveDollarCredits { get { return (int)Math.Min(FiveDollarPackage.Credits, int.MaxValue); } }
	private bool PlayerIsPurchaser { get { return AdsWrapper.IsPurchaser(); } }

	public static bool IsFridayMorning
	{
		get
		{
			// Local time: true from 7:00 through 17:59 on Friday, because hour 17 still passes.
			if (DateTime.Now.DayOfWeek == DayOfWeek.Friday && DateTime.Now.Hour >= 7 && DateTime.Now.Hour <= 17)
				return true;

			return false;
		}
	}

    private DateTime LastFridayGranted
    {
        get
        {
            var value = PlayerPrefs.GetString("last_friday_reward", string.Empty);
            
            //if no reward exists, they're eligilbe by default
            if (string.IsNullOrEmpty(value))
                return DateTime.UtcNow.AddDays(-15); 
            
            // Reads back the text the setter wrote with ToString from a UtcNow value.
            DateTime lastGranted = DateTime.Parse(value);
            return lastGranted;
        }
        set
        {
            PlayerPrefs.SetString("last_friday_reward", value.ToString());
        }
    }
    
    
    private TimeSpan TimeSinceLastGranted
    {
        get { return DateTime.UtcNow - LastFridayGranted; }
    }
    
    private void OnBonusCollected()
    {
        FridayGiftLogic();
    }
    
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBonusCollected");
    }
    
    void Start()
    {
        Initialize();
    }

    void OnDataReady()
    {
        Initialize();
    }
    
    /// <summary>
    /// The first successful call registers the purchase listeners but doesn't run the gift logic;
    /// later calls, such as from OnDataReady, run FridayGiftLogic. Until App.Purchases exists
    /// nothing happens, and Update stays idle.
    /// </summary>
    void Initialize()
    {
        if (isInitialized)
        {
            FridayGiftLogic();
            return;
        }

        if (App.Purchases != null)
        {
            App.Purchases.addPurchaseListener(OnPurchaseCompleted, OnPurchaseFailed);
            isInitialized = true;
        }
    }

    void OnPurchaseCompleted(NativePurchase purchased)
    {
        var massaged = purchased.Sku;
        FridayGiftLogic();
    }

    public void OnPurchaseFailed(NativePurchase purchaseFailed)
    {
    }


	void DoCheckFridayReward()
	{
        // && binds tighter than ||, so this reads (Friday window and whale) or cheat.
        if (IsFridayMorning && VipRecognitionManager.PlayerIsWhale || cheat)
        {
			// Days counts whole days, so 6 days and 23 hours counts as 6 and passes.
			if(TimeSinceLastGranted.Days >= 6 || cheat)
				GrantFridayAward();
        }
	}
	
    public void DebugHackShowFridayAward()
    {
        debug = true;
        cheat = true;
		GrantFridayAward();
    }

	void GrantFridayAward()
	{
		StartCoroutine(WaitAndAward());
		// Recorded at once, before the coroutine adds the credits at end of frame.
		LastFridayGranted = DateTime.UtcNow;
	}
	
    IEnumerator WaitAndAward()
    {
        // The popup is filled and shown first; the credits are added and saved only after the
        // frame ends.
        ConnectionlessPopupManager.GetWindow<VIPGiftPopup>().SetData(FiveDollarCredits);
        ConnectionlessPopupManager.EnableWindow<VIPGiftPopup>(119, true);

        yield return new WaitForEndOfFrame();
        AwardUser();
    }
    
	
    void AwardUser()
    {
        App.Player.AddCredits(FiveDollarCredits);
        App.Player.SaveState();
    }
    
    void Update()
    {   

        // No checks before Initialize succeeds or in the first 5 seconds of play.
        if (!isInitialized || Time.time < 5f)
            return;

        if (Time.time > LastCheckTime + updateIntervalSeconds)
        {
            LastCheckTime = Time.time;
            FridayGiftLogic();
        }
    }
    
    void OnApplicationPause(bool pauseStatus)
    {
        // Runs only on resume (pauseStatus false), after the first 5 seconds, and once a player
        // exists.
        if (pauseStatus || Time.time <= 5f || App.Player == null)
            return;
        FridayGiftLogic();
    }
    
    private void PostNotification(DateTime targetTime, NotificationInterval interval, string description, string title)
    {        
        // Keeps only the date of targetTime, so the notification fires at 9:00 local time on that
        // day.
        DateTime morning = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day, 9, 0, 0, DateTimeKind.Local);
        LocalNotificationsPlugin.PostNotification(NotificationType.HAPPY_HOUR, morning, interval, title, description, null);
    }
    
    /// <summary>
    /// Returns true when it writes a new record and false when it keeps the current one. A future
    /// record whose type and rule still match is kept; a past date or a failed rule gets a new
    /// schedule.
    /// </summary>
    bool FridayGiftLogic()
    {
        var gift = ReadCurrentGift();
        
        if (gift == null)
            return ScheduleFutureGiftAndNotification();
            
        // On the target day the gift is granted if it still applies, and a new record is written
        // either way, so one record grants once. The new target is at least one day out, because
        // DaysUntilNextFriday never returns 0.
        if (SameDate(DateTime.Now, DateTime.Parse(gift["target_date"] as string)))
        {
            if (GiftStillApplies(gift))
                GrantFridayAward();
            return ScheduleFutureGiftAndNotification();
        }
        else if (!GiftStillApplies(gift) || DateTime.Parse(gift["target_date"] as string).Date < DateTime.Now.Date)
        {
            return ScheduleFutureGiftAndNotification();
        }
 
        return false;
    }
    
    
    bool GiftStillApplies(Dictionary<string, object> scheduledGift)
    {
        // The stored type name is parsed back into the enum; a name that isn't a member makes
        // Enum.Parse throw.
        TypeOfUser gift_type = (TypeOfUser)(int) Enum.Parse(typeof(TypeOfUser), scheduledGift["type"].ToString());
        TypeOfUser players_current_type = FindOutTypeOfUser();

        if (players_current_type != gift_type)
            return false;
        
        DateTime day_gift_scheduled_for = DateTime.Parse(scheduledGift["target_date"] as string);
        
        if (players_current_type == TypeOfUser.NonBuyer)
        {
            // Gaps are measured from the scheduled day, not from today: a NonBuyer needs last
            // daily credits at least 14 days before it, and a Buyer a last purchase at least 7
            // days before it. A Whale qualifies whenever the type matches.
            var time_since_last_daily = day_gift_scheduled_for - App.Player.last_daily_credits.ToLocalTime();
            if (time_since_last_daily.TotalDays >= 14.0)
            {
                return true;
            }
        }
        
        if (players_current_type == TypeOfUser.Buyer)
        {
            var time_since_last_purchase = day_gift_scheduled_for - App.Player.last_purchase.ToLocalTime();
            if (time_since_last_purchase.TotalDays >= 7.0f)
            {
                return true;
            }
        }
        
        if (players_current_type == TypeOfUser.Whale)
        {
            return true;
        }
        
        return false;
    }
    
    bool SameDate(DateTime dateOne, DateTime dateTwo)
    {
        // Compares only the calendar day, month and year; time of day and DateTimeKind are
        // ignored.
        return dateOne.Day == dateTwo.Day && dateOne.Month == dateTwo.Month && dateOne.Year == dateTwo.Year;
    }
        
    Dictionary<string, object> ReadCurrentGift()
    {
        if (!PlayerPrefs.HasKey(futureGiftKey))
            return null;
        // A stored value that isn't a JSON object gives null, which FridayGiftLogic treats as no
        // gift.
        return  Json.Deserialize(PlayerPrefs.GetString(futureGiftKey)) as Dictionary<string, object>;
    }
    
    bool ScheduleFutureGiftAndNotification()
    {
        // Removes the old notification and record first, so at most one scheduled gift exists at a
        // time.
        CleanupFutureGifts();
        
        var gift_details = new Dictionary<string, object>();
        
        TypeOfUser usertype = FindOutTypeOfUser();
        
        switch(usertype)
        {
            case TypeOfUser.NonBuyer:
                // All three types store the same fields; only the target-date rule differs by
                // type.
                gift_details.Add("target_date",        GetNextDateWhenGiftWillApply(usertype));
                gift_details.Add("amount",         FiveDollarCredits);
                gift_details.Add("type",               usertype.ToString());
                break;
            case TypeOfUser.Whale:
                gift_details.Add("target_date",    GetNextDateWhenGiftWillApply(usertype));
                gift_details.Add("amount",             FiveDollarCredits);
                gift_details.Add("type",               usertype.ToString());
                break;
            case TypeOfUser.Buyer:
                gift_details.Add("target_date",    GetNextDateWhenGiftWillApply(usertype));
                gift_details.Add("amount",             FiveDollarCredits);
                gift_details.Add("type",            usertype.ToString());
                break;
            
        }
        
        // The DateTime was put in the dictionary unchanged, so this cast reads it back as is.
        PostNotification((DateTime)gift_details["target_date"], NotificationInterval.WEEKLY, string.Empty, Localization.Localize("NM_DAILY_4"));
        
        // ReadCurrentGift reads this back and expects target_date as a string that DateTime.Parse
        // accepts.
        PlayerPrefs.SetString(futureGiftKey, Json.Serialize(gift_details));
        PlayerPrefs.Save();
        
        return true;
    }
    
    DateTime GetNextDateWhenGiftWillApply(TypeOfUser userType)
    {
        switch(userType)
        {
            case TypeOfUser.NonBuyer:
                // Example on a Monday: 4 + 7 = 11 days ahead. If the last daily credits fall under
                // 14 days before that date, the target becomes 4 + 14 = 18 days ahead, still a
                // Friday.
                DateTime day = DateTime.Now.AddDays(DaysUntilNextFriday(7));
                if ((day - App.Player.last_daily_credits).TotalDays >= 14d)
                    return day;
                else
                    return DateTime.Now.AddDays(DaysUntilNextFriday(14));
            case TypeOfUser.Buyer:
                // Example on Wednesday: add is 2. If the last purchase was 3 days ago, 3 + 2 < 7,
                // so the target moves to 2 + 7 = 9 days ahead.
                int add = DaysUntilNextFriday();
                var last_purchase_timespan = DateTime.Now - App.Player.last_purchase.ToLocalTime();
                if (last_purchase_timespan.TotalDays + add < 7.0)
                    add = DaysUntilNextFriday(7);
                return DateTime.Now.AddDays(add);
            case TypeOfUser.Whale:
                // A Whale gets the next Friday, which is 7 days ahead when today is Friday.
                return DateTime.Now.AddDays(DaysUntilNextFriday());
            default:
                return DateTime.Now.AddDays(DaysUntilNextFriday(7));
        }
    }
    
    bool IsFriday()
    {
        return DateTime.Now.DayOfWeek == DayOfWeek.Friday;
    }
    
    int DaysUntilNextFriday(int minimumDays = 0)
    {
        switch(DateTime.Now.DayOfWeek)
        {
            case DayOfWeek.Friday:
                // Gives the days to the next Friday plus minimumDays; a Friday counts as 7, so the
                // result is never 0.
                return 7 + minimumDays;   
            case DayOfWeek.Saturday:
                return 6 + minimumDays;
            case DayOfWeek.Sunday:
                return 5 + minimumDays;
            case DayOfWeek.Monday:
                return 4 + minimumDays;
            case DayOfWeek.Tuesday:
                return 3 + minimumDays;
            case DayOfWeek.Wednesday:
                return 2 + minimumDays;
            case DayOfWeek.Thursday:
                return 1 + minimumDays;
            default:
                return 7;
        }
    }
    
    void CleanupFutureGifts()
    {
        LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);
        PlayerPrefs.DeleteKey(futureGiftKey);
        PlayerPrefs.Save();
    }
    
    TypeOfUser FindOutTypeOfUser()
    {
        // Checked in order: a player with no purchases is a NonBuyer before the whale test runs;
        // otherwise whale status decides between Whale and Buyer.
        if (App.Player.TotalPurchase <= 0.0f)
            return TypeOfUser.NonBuyer;
        if (VipRecognitionManager.PlayerIsWhale)
            return TypeOfUser.Whale;
        return TypeOfUser.Buyer;
    }
}
