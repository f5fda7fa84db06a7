/*
 * Keeps the player's weekly credit subscription. Store purchase events are validated with the
 * server, and the resulting SubscriptionModel is kept in PlayerPrefs. The server is then asked to
 * collect, and its reply adds credits for the elapsed periods. Initialize must run before the
 * subscription is read; Awake, Start, MustValidate and the CurrentSubscription getter all call it,
 * and it registers the purchase listener and data-ready observer once. A first purchase grants an
 * initial bonus, runs the shared purchase handlers, forces a server collection and shows a
 * receipt. SubscriptionModel holds the stored fields and converts them to and from JSON.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using System;
using pririto.storage;


public class SubscriptionHandler : DefaultHandler
{
    public const string SubscribedEvent = "SubscribedEvent";
    /// <summary>
    /// Reported as the sale price of a first purchase, both to RegisterPurchase and to the other
    /// purchase handlers.
    /// </summary>
    private const float subscriptionPrice = 19.99f;
    private const int frameSkipper = 60;
    /// <summary>
    /// Days per collection period, used by AmountToCollect.
    /// </summary>
    private const int collectInterval = 7;
    private const string subscription_key = "player_subscribed_gift";

    private NativePurchase currentNativePurchase;
    private PurchaseModel currentPurchase;
    private SubscriptionModel currentSubscription;
    #region Properties: Instance

    private static SubscriptionHandler _instance = null;
    private bool initialized;
    /// <summary>
    /// Set by CollectWithServer and read by OnCollectWithServer. A forced collection adds credits
    /// without the collect animation, because OnPurchaseValidated shows its own receipt.
    /// CollectCurrentSubscription and ForceCollectWithServer clear it.
    /// </summary>
    private bool forcedCollect = false;

    /// <summary>
    /// Credit amount shown on the receipt and replayed by ShowReceiptAndAnimation; only
    /// OnPurchaseValidated sets it.
    /// </summary>
    public decimal cachedAmount;

    /// <summary>
    /// Reading initializes lazily, so a caller that runs before Awake still sees the stored
    /// subscription; writing also persists it to PlayerPrefs.
    /// </summary>
    public SubscriptionModel CurrentSubscription
    {
        get
        {
            if (!initialized)
            {
                Initialize();
            }
            return currentSubscription;
        }
        set {
            currentSubscription = value;
            SaveCurrentSubscription();
        }
    }

    /// <summary>
    /// Entry point for store subscription purchases, registered in Initialize. Builds the
    /// PurchaseModel that the later handlers receive and keeps the native purchase for its token
    /// and SKU before starting server validation.
    /// </summary>
    public void ProcessPurchase(NativePurchase subscriptionNativePurchase)
    {
        if (!MustValidate(subscriptionNativePurchase))
        {
            return;
        }
        currentPurchase = new PurchaseModel();
        currentPurchase.PurchaseType = Consumable.subscription;
        currentPurchase.Id = subscriptionNativePurchase.Sku;
        currentPurchase.ShowStoreAfterReceipts = false;

        currentNativePurchase = subscriptionNativePurchase;

        ValidatePurchasedSubscription();
    }

    /// <summary>
    /// Validation is skipped only when the stored subscription is marked User_Cancelled; no
    /// subscription, or any other status, goes ahead.
    /// </summary>
    bool MustValidate(NativePurchase purchas) {

        Initialize();

        if (currentSubscription == null) {
            return true;
        }

        if (currentSubscription.Status != SubscriptionStatus.User_Cancelled) {
            return true;
        }

        return false; 
    }

    /// <summary>
    /// Pays one periodic amount per whole seven days between the dates, but never less than one
    /// period. With a periodic amount of 300, a 15-day gap gives floor(15/7)=2, so 600; a 3-day gap
    /// gives 0, so 300 is returned.
    /// </summary>
    public decimal AmountToCollect(DateTime current, DateTime lastOne)
    {
        TimeSpan ts = current - lastOne;

        decimal importe = (decimal)Math.Floor(ts.TotalDays / collectInterval) * GetPeriodicAmount();

        if (importe == 0)
        {
            return GetPeriodicAmount();
        }
        return importe;
    }

    /// <summary>
    /// Takes the server's epoch-seconds timestamp as the new LastCollected when one is given, and
    /// the current UTC time otherwise. Pays for the gap since the previous value, then saves both
    /// the subscription and the player state. Expects a current subscription to exist.
    /// </summary>
    public void CollectCurrentSubscription(string unparsedLastCollect = null, bool withAnimation = true)
    {
        // The previous date must be captured before LastCollected is overwritten; otherwise the
        // gap would always be zero.
        DateTime lastCollect = currentSubscription.LastCollected;
        if (!string.IsNullOrEmpty(unparsedLastCollect))
        {
            currentSubscription.LastCollected = ConvertTimestampToUTC(unparsedLastCollect);

        } else {
            currentSubscription.LastCollected = DateTime.UtcNow;    
        }

        
        decimal amount = AmountToCollect(currentSubscription.LastCollected, lastCollect);
        App.Player.AddCredits(amount);

        Log(string.Format("SubscriptionHandler. CollectCurrentSubscription(). Last collect was {0}, current one is {1} and the amount calculated is {2}", lastCollect, currentSubscription.LastCollected.ToString(), amount));

        SaveCurrentSubscription();
        App.Player.SaveState ();

        if (withAnimation)
        {
            SubscriptionsManager.Instance.AnimateCollectSubscription(amount);
        }

        forcedCollect = false;
    }

    /// <summary>
    /// Sends the player id with the store's package, SKU and token; the reply arrives in
    /// OnPurchaseValidated. Needs ProcessPurchase to have set currentNativePurchase first.
    /// </summary>
    public void ValidatePurchasedSubscription()
    {
        Log("2jhtw34m SubscriptionHandler. Attempting to validate a subscription.");

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("user_public_id", App.Player.id);
        parameters.Add("package_name", currentNativePurchase.PackageName);
        parameters.Add("product_id", currentNativePurchase.Sku);
        parameters.Add("token", currentNativePurchase.Token);

        App.ApiRequester.DoPost("/api/subscriptions", parameters, OnPurchaseValidated);
    }

    /// <summary>
    /// Sends the same request as CollectWithServer(true), but clears forcedCollect, so the
    /// resulting collection plays the animation.
    /// </summary>
    public void ForceCollectWithServer()
    {
        Log("2jhtw34m SubscriptionHandler. Attempting to collect with the server.");
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("subscription_id", currentSubscription.Id);
        parameters.Add("force_valid", "12g");
        forcedCollect = false;
        App.ApiRequester.DoPut("/api/subscriptions/" + App.Player.id, parameters, OnCollectWithServer);
    }

    /// <summary>
    /// Asks the server to collect for the stored subscription id. OnCollectWithServer handles the
    /// reply and reads forcedCollect to decide whether to animate.
    /// </summary>
    public void CollectWithServer(bool force = false)
    {
        Log("2jhtw34m SubscriptionHandler. Attempting to collect with the server.");
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("subscription_id", currentSubscription.Id);

        if (force)
        {
            parameters.Add("force_valid", "12g");
        }

        forcedCollect = force;
        App.ApiRequester.DoPut("/api/subscriptions/" + App.Player.id, parameters, OnCollectWithServer);
    }

    #endregion

    #region Callbacks
    /// <summary>
    /// A reply without "validated" is ignored, and validated false clears the stored subscription.
    /// Otherwise a new model is built from the server's start and last-collected epochs, replaces
    /// the current one and is saved.
    /// </summary>
    private void OnPurchaseValidated(string method, Dictionary<string, object> response)
    {
        Log("2jhtw34m SubscriptionHandler. OnPurchaseValidated : " + Json.Serialize(response));

        if (response == null || !response.ContainsKey("validated"))
        {
            return;
        }

        JsonDictionary jsonDict = new JsonDictionary(response);

        if (!jsonDict.getBool("validated"))
        {
            InvalidPurchase();
            return;
        }

        JsonDictionary subscriptionDict = jsonDict.getJsonDictionary(SUBSCRIPTION);
        string subscriptionId = subscriptionDict.getString("user_subscription_id", string.Empty);

        SubscriptionModel createdSubscription = new SubscriptionModel();

        createdSubscription.FirstSubscribed = subscriptionDict.getEpochInUTC("start");
        Log("2jhtw34m First subscribed : " + createdSubscription.FirstSubscribed.ToLocalTime());
        createdSubscription.LastCollected = subscriptionDict.getEpochInUTC("last_collected");
        Log("2jhtw34m Last collected : " + createdSubscription.LastCollected.ToLocalTime());
        createdSubscription.Token = currentNativePurchase.Token;
        createdSubscription.Id = subscriptionId;

        currentSubscription = createdSubscription;

        currentSubscription.Status = SubscriptionStatus.User_Subscribed;
        SaveCurrentSubscription();

        // A last-collected time later than the start means a collection has already happened, so
        // the first-purchase reward, tracking and receipt below are skipped.
        if (currentSubscription.FirstSubscribed < currentSubscription.LastCollected)
        {
            return;
        }

        currentPurchase.SalePrice = subscriptionPrice;

        // Both values exclude VIP. For example, a periodic amount of 300 gives a 900 bonus and a
        // receipt amount of 1200.
        cachedAmount = GetInitialAmount(false);

        RewardPlayer(Consumable.credits, GetInitialBonus(false));


        // Special Handling Related to Promotions
        VipHandler.Instance.ProcessPurchase(ref currentPurchase);
        // The same PurchaseModel passes by reference through each handler in this order, so later
        // handlers see whatever earlier ones set on it.
        RegisterPurchase(ref currentPurchase);
        ScratchCardHandler.Instance.ProcessPurchase(ref currentPurchase);
        ClubsBonusHandler.Instance.ProcessPurchase(ref currentPurchase);
        TimedSalesHandler.Instance.ProcessPurchase(ref currentPurchase, ref currentNativePurchase);
        TrackingHandler.Instance.ProcessPurchase(currentPurchase, currentNativePurchase);

        App.Player.SaveState();

        // Forced collection: the credits arrive through OnCollectWithServer without the animation,
        // since the receipt below shows the amount.
        CollectWithServer(true);

        Log("2jhtw34m Showing receipt ");

        SubscriptionReceipt window = ConnectionlessPopupManager.GetWindow<SubscriptionReceipt>();
        window.Setup(cachedAmount);
        ConnectionlessPopupManager.EnableWindow<SubscriptionReceipt>(128, true);

        // SalesHandler is reset five seconds later, after the receipt is already on screen.
        StartCoroutine (DelayedReset ());
    }

    System.Collections.IEnumerator DelayedReset()
    {
        yield return new WaitForSeconds(5f);
        SalesHandler.Instance.Reset ();
    }

    /// <summary>
    /// Plays the collect animation for cachedAmount, then after 2.5 seconds passes currentPurchase
    /// to StoreController.
    /// </summary>
    public void DelayShowReceipts()
    {
        StartCoroutine (ShowReceiptAndAnimation ());
    }

    System.Collections.IEnumerator ShowReceiptAndAnimation()
    {
        SubscriptionsManager.Instance.AnimateCollectSubscription (cachedAmount);
        yield return new WaitForSeconds (2.5f);
        StoreController.HandlePurchased(currentPurchase);
    }

    /// <summary>
    /// Updates the player's purchase totals from the sale price. SamePurchases becomes true when no
    /// earlier item id was recorded, becomes false when the new id differs from the previous one,
    /// and is left unchanged when they match.
    /// </summary>
    void RegisterPurchase(ref PurchaseModel purchase)
    {
        string currentMaxPurchase = Player.MaxItemPurchased;
        Player.MaxItemPurchased = purchase.Id;
        Player.last_purchase = DateTime.UtcNow;
        Player.TotalPurchase += purchase.SalePrice;
        Player.TotalRevenue += (int)(purchase.SalePrice * 100); //drops digits but we accept that since we don't send cents to the backend
        Player.LastPurchasePrice = purchase.SalePrice;
        Player.NumPurchase++;

        if (string.IsNullOrEmpty (currentMaxPurchase)) {
            Player.SamePurchases = true;
        }
        else if (currentMaxPurchase != Player.MaxItemPurchased) {
            Player.SamePurchases = false;
        }
    }

    /// <summary>
    /// The checks run in order. A missing subscription block, or success false, changes nothing.
    /// Expired marks the stored subscription User_Cancelled, so MustValidate skips later purchases.
    /// Collected pays through CollectCurrentSubscription using the server's last_collected time.
    /// </summary>
    private void OnCollectWithServer(string method, Dictionary<string, object> response)
    {
        Log("2jhtw34m SubscriptionHandler. OnCollectWithServer: " + Json.Serialize(response));

        if (response == null || !response.ContainsKey(SUBSCRIPTION))
        {
            Debug.LogWarning("SubscriptionHandler.OnCollectWithServer(). Null response from the store.");
            return;
        }
        JsonDictionary subscriptionDict = new JsonDictionary(response[SUBSCRIPTION] as IDictionary);
        JsonDictionary jsonDict = new JsonDictionary(response);

        if (!jsonDict.getBool("success"))
        {
            return;
        }

        if (jsonDict.getBool("expired"))
        {
            currentSubscription.Status = SubscriptionStatus.User_Cancelled;
            SaveCurrentSubscription();
            return;
        }

        if (jsonDict.getBool("collected")) {
            CollectCurrentSubscription(subscriptionDict.getString("last_collected", string.Empty), !forcedCollect);
        }
    }
    #endregion

    #region Properties: Instance

    /// <summary>
    /// Returns the scene instance, or creates a GameObject holding a new one when none exists; that
    /// new component's Awake then registers it.
    /// </summary>
    public static SubscriptionHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SubscriptionHandler>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("SubscriptionHandler [Self Generated]");
                    _instance = go.AddComponent<SubscriptionHandler>();
                }
            }
            return _instance;
        }
    }

    #endregion

    #region Local Monobehaviour

    void Awake()
    {
        // Any second instance destroys its whole GameObject, so only one handler survives across
        // scenes. Unparenting comes first because DontDestroyOnLoad applies only to root objects.
        if (_instance != null && this != _instance)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        this.gameObject.transform.parent = null;
        _instance = this;
        DontDestroyOnLoad(this.gameObject);

        Initialize();
	}


    /// <summary>
    /// The flag ensures the purchase listener and the OnDataReady observer are added only once, no
    /// matter how many of Awake, Start and the property getter call this.
    /// </summary>
    void Initialize()
    {
        if (initialized)
        {
            return;
        }

        initialized = true;
        App.Purchases.addSubscriptionListener(ProcessPurchase);
        currentSubscription = ParseCurrentSubscription();
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");

    }

    #endregion

    #region PlayerPrefs Handling

    /// <summary>
    /// Static, so it always writes the singleton's subscription through Instance. PlayerPrefs.Save
    /// flushes the key immediately.
    /// </summary>
    static void SaveCurrentSubscription()
    {
        PlayerPrefs.SetString(subscription_key, Instance.currentSubscription.Encode());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns null when nothing was ever stored, which the rest of the class treats as no
    /// subscription; a stored value is decoded into a new model.
    /// </summary>
    private SubscriptionModel ParseCurrentSubscription()
    {
        SubscriptionModel deliveryGift = new SubscriptionModel();

        if (PlayerPrefs.HasKey(subscription_key))
        {
            deliveryGift.Decode(PlayerPrefs.GetString(subscription_key, "{}"));
            return deliveryGift;
        }
        return null;
    }

    /// <summary>
    /// Forgets the subscription both in memory and in PlayerPrefs, so CurrentSubscription reads
    /// null afterwards.
    /// </summary>
    private void InvalidPurchase()
    {
        currentSubscription = null;
        PlayerPrefs.DeleteKey(subscription_key);
        PlayerPrefs.Save();
    }

    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// On the data-ready notification, restores an active store subscription through the normal
    /// purchase path. This happens only when none is stored and the player id is not a single
    /// space.
    /// </summary>
    void OnDataReady()
    {
        if (currentSubscription == null && App.Player.id != " " && App.Purchases.GetActiveSubscription() != null)
        {
            ProcessPurchase(App.Purchases.GetActiveSubscription());
        }
    }
    #endregion

    #region Helpers

    /// <summary>
    /// Three periods' worth; GetInitialAmount adds one more period, and GetMonthlyAmount counts
    /// four.
    /// </summary>
    public decimal GetInitialBonus(bool includeVIP = true)
    {
        return GetPeriodicAmount(includeVIP) * 3;
    }

    public decimal GetInitialAmount(bool includeVIP = true)
    {
        return GetInitialBonus(includeVIP) + GetPeriodicAmount(includeVIP);
    }

    public decimal GetMonthlyAmount(bool includeVIP = true)
    {
        return GetPeriodicAmount(includeVIP) * 4;
    }

    /// <summary>
    /// 30% of the credit package at index 3, floored: a 1000-credit package gives 300. With VIP,
    /// the VIP handler's extra for the truncated integer amount is added before flooring.
    /// </summary>
    public decimal GetPeriodicAmount(bool includeVIP = true)
    {
        decimal packageAmount = PackagesManager.GetCreditsAmountByIndex(CREDITS, 3);
        decimal periodicAmount = packageAmount * 0.3m;

        if (includeVIP)
        {
            return Math.Floor(periodicAmount + VipHandler.Instance.GetAdditionalAmountByAmount((int)periodicAmount, false));
        }
        return Math.Floor(periodicAmount);
    }

    public float GetSubscriptionPrice()
    {
        return subscriptionPrice;
    }

    /// <summary>
    /// Compares calendar dates only, ignoring the time of day.
    /// </summary>
    private static bool DatesMatch(DateTime one, DateTime two)
    {
        return (one.Year == two.Year && one.Month == two.Month && one.Day == two.Day);
    }

    /// <summary>
    /// Parses epoch seconds. A non-numeric string throws FormatException, and a value outside int
    /// range throws OverflowException.
    /// </summary>
    public static DateTime ConvertTimestampToUTC(string timestamp)
    {
        return ConvertTimestampToUTC(int.Parse(timestamp));
    }

    public static DateTime ConvertTimestampToUTC(int timestamp)
    {
        DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return origin.AddSeconds(timestamp);
    }

    /// <summary>
    /// Pads single digits to two characters: 7 becomes "07", while 12 stays "12".
    /// </summary>
    public static string FormatQuantity(int quantity)
    {
        if (quantity > 9)
        {
            return quantity.ToString();
        }
        return "0" + quantity;
    }

    /// <summary>
    /// Off by default; when switched on, Log writes through Debug.LogError.
    /// </summary>
    static bool logging = false;

    private static void Log(object obj)
    {
        if (logging)
        {
            Debug.LogError(obj);
        }
    }

    #endregion

}

/// <summary>
/// Stored subscription record; Encode and Decode round-trip it through MiniJSON for PlayerPrefs.
/// </summary>
public class SubscriptionModel
{
    private DateTime firstSubscribed;
    private DateTime lastCollected;
    private int period;
    private string token;
    private string subscription_id;
    private int status;
    public SubscriptionModel() { }

    /// <summary>
    /// Decode reads the two date entries back with DateTime.Parse, so their written text must parse
    /// again on the same device.
    /// </summary>
    public string Encode()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("firstSubscribed", firstSubscribed);
        dict.Add("lastCollected", lastCollected);
        dict.Add("period", period);
        dict.Add("id", subscription_id);
        dict.Add("token", token);
        dict.Add("status", status);

        return Json.Serialize(dict);
    }

    /// <summary>
    /// An empty object such as the "{}" default leaves every field unchanged. A missing token or id
    /// becomes a placeholder string, and a record without a status key gets status 1.
    /// </summary>
    public void Decode(string JSONString)
    {
        IDictionary dict = Json.Deserialize(JSONString) as IDictionary;

        if (dict.Keys.Count == 0)
        {
            return;
        }

        FirstSubscribed = DateTime.Parse(dict["firstSubscribed"].ToString());
        LastCollected = DateTime.Parse(dict["lastCollected"].ToString());
        Period = int.Parse(dict["period"].ToString());
        Token = dict["token"] != null ? dict["token"].ToString() : "no_token";
        Id = dict["id"] != null ? dict["id"].ToString() : "no_id";
        status = dict.Contains("status") ? int.Parse(dict["status"].ToString()) : 1;
    }

    public override string ToString()
    {
        return Encode();
    }

    #region properties

    public DateTime FirstSubscribed
    {
        get { return firstSubscribed; }
        set { firstSubscribed = value; }
    }

    public DateTime LastCollected
    {
        get { return lastCollected; }
        set { lastCollected = value; }
    }

    public int Period
    {
        get { return period; }
        set
        {
            // Default to 7 when no period is given
            if (value == 0)
            {
                period = 7;
            }
            else {
                period = value;
            }
        }
    }

    public string Token
    {
        get { return token; }
        set { token = value; }
    }

    public string Id
    {
        get { return subscription_id; }
        set { subscription_id = value; }
    }

    /// <summary>
    /// Held as an int, so Encode writes a plain number; any int converts back to the enum, even one
    /// that names no member.
    /// </summary>
    public SubscriptionStatus Status
    {
        get { return (SubscriptionStatus)status; }
        set { status = (int)value; }
    }

    #endregion properties
}
