/*
 * Holds the player's profile (credits, experience, level, purchase, VIP and free-credit
 * statistics) and keeps it in PlayerPrefs. Initialize calls Load, which either restores every
 * field from PlayerPrefs keys or fills defaults for a first run, then rebuilds the
 * PlayerProperties and writes everything back through SaveState. Server replies enter through
 * UpdateData: identifiers are copied, the diff goes to the properties, and level and experience
 * are compared so the client keeps its values when ahead and TrustServerData overwrites them
 * otherwise. Credit changes go through SetCredits or AddCredits, and positive additions are
 * attributed to a source by inspecting the call stack before being added to per-source totals and
 * a daily window. Save, SoftSave and LoadFromLocal share PlayerPrefs key names, so a key renamed
 * in one must be renamed in the others.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Reflection;
using MiniJSON;
using System.Collections.Generic;

public class Player : ScriptableObject
{
	/// <summary>
	/// Class names that, when found in the call stack of a credit addition, make AddFreeCredits
	/// skip it, so those additions are not counted as free credits.
	/// </summary>
	List<String> invalidTrackPoints = new List<string>{"PurchasesHandler", "Reel"};
	/// <summary>
	/// Balance captured at the start of each AddCredits call and reported as "Previous Balance" in
	/// the free-credit tracking event.
	/// </summary>
	private decimal prevBalance;
	public string id;
	public string uuid;
	public string support;
	/// <summary>
	/// SoftSave writes fields marked this way under the given key; "player_credits" is the same key
	/// Save writes and ParseCredits reads.
	/// </summary>
	[SoftSaved("player_credits")]
	private decimal _credits;
	[SoftSaved("player_experience")]
	[SerializeField]
	private decimal _experience;
	public DateTime created_at;
	public string playerBucket;
	public int clientCreated;
	public DateTime last_daily_credits = DateTime.MinValue;

	[SoftSaved("player_level")]
	public int level;
	public int last_daily_amount;
	public int levelGift;
	public int no_ads;
	[SerializeField]
	private int lifetimePlays;
	public int bonuses_collected;
	/// <summary>
	/// Starts two days (172800 seconds) before the object is created; CreateNewPlayer applies the
	/// same offset.
	/// </summary>
	public DateTime last_purchase = DateTime.UtcNow.AddSeconds(-172800);
	public string max_item_purchased = " ";

	public string linkCode;
	private string email;

	Dictionary<string, string> network_promo;

	public float total_purchased;
	private int num_purchase;
	public int totalRevenue;
	private float transactionsAverageAmount;
	/// <summary>
	/// Start of the current free-credit window; AddToFreeCredits opens a new window once 24 hours
	/// have passed since this time.
	/// </summary>
	private DateTime last_free_credits = DateTime.UtcNow;
	private decimal totalFreeCreditsCollected;

	public decimal total_bonus_wheel;
	public decimal total_bonus_collect;
	public decimal total_treasure;
	public decimal total_secret_gift;
	public decimal total_clubs;
	public decimal total_level_up;
	public decimal total_tournaments;
	public decimal total_rating_flow;
	public decimal total_awards;
	public decimal total_daily_goals;

	/// <summary>
	/// Total of the window before the current one; AverageDailyFreeCredits averages it with the
	/// running total of the current window.
	/// </summary>
	private decimal previous_average_free_daily_credits;
	private decimal average_free_daily_credits;

	public Dictionary<string, decimal> playerStats = new Dictionary<string, decimal>();

	private float lastPurchasePrice;
	private bool receivedHDAward;
	/// <summary>
	/// PlayerPrefs key whose presence means the old purchase-based VIP level has already been
	/// turned into points; ConvertVIPLevel sets it.
	/// </summary>
	private const string converted_vip_level = "p_cvipl";
	private int vipPoints;
	public bool isNew=true;
	private bool samePurchases=true;
	public DateTime lastLoad;
	/// <summary>
	/// Filled by LoadFromLocal as the time between the stored last login and now; stays zero for a
	/// newly created player.
	/// </summary>
	public TimeSpan TimeSinceLastLogin=new TimeSpan();
	private int adsCount;
	[SerializeField]
	private PlayerProperties properties;

	/// <summary>
	/// Load takes the local path only when this key holds 1 or more; Save writes clientCreated
	/// here, and CreateNewPlayer sets clientCreated to 1, so the SaveState at the end of the first
	/// Load makes later launches load from local.
	/// </summary>
	private string key_created="player_client_created";
#region CoreLogic
	public Player ()
	{
	}
	void OnEnable()
	{
    }
	
	/// <summary>
	/// properties is assigned in Load, and SaveState, UpdateData and Encode all dereference it, so
	/// this runs before those.
	/// </summary>
	public void Initialize()
	{
		Load ();
	}



	public void SoftSave() 
	{
		// Only fields carrying the SoftSaved attribute are written, giving a quick save of a few
		// values instead of the full Save.
		var fields = GetType().GetFields(BindingFlags.Public | 
		                                 BindingFlags.NonPublic |
		                                 BindingFlags.Instance).Where(field => Attribute.IsDefined(field, typeof(SoftSaved)));
		
		foreach (var field in fields)
		{
			// Index 0 always exists because the Where filter above kept only fields that carry the
			// attribute.
			var serializedName = (field.GetCustomAttributes(typeof(SoftSaved), true)[0] as SoftSaved).serializedName;  
			var type = field.FieldType;
			
			
			if (type == typeof(string) || type == typeof(decimal) || type == typeof(bool))
			{
				// Decimals go through ToString so their full precision survives; ParseCredits and
				// ParseExperience read this string form first.
				PlayerPrefs.SetString(serializedName, field.GetValue(this).ToString());
			}
			else if (type == typeof(int))
			{
				PlayerPrefs.SetInt(serializedName, (int)(field.GetValue(this)));
			}
			else if (type == typeof(float) || type == typeof(float))
			{
				PlayerPrefs.SetFloat(serializedName, (float)(field.GetValue(this)));
			}
			else
			{
				// Fields of any other type are reported and skipped, and the loop continues with
				// the rest.
				D.LogClientError("Can't Serialize property " + field.Name + " because type " + type + " is not supported.");
			}    
		}
		
		
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Save flushes the player keys first; an exception from properties.Save is logged so the final
	/// flush still runs, while an exception from Save itself is not caught here.
	/// </summary>
	public void SaveState()
	{
		Save();
		try
		{
			properties.Save();
		}
		catch(Exception e)
		{
			D.LogClientError("Player :: WARNING exception while saving player properties : "+e.ToString()+", "+e.StackTrace);
		}
		PlayerPrefs.Save();
	}

	public void UpdateData(IDictionary diff)
	{
		//set userId first time
		if (diff.Contains ("id") && id == " ") 
		{
			// The id is taken only while it still holds the single-space value set by
			// CreateNewPlayer, so a server id received later never replaces an assigned one.
			id = diff ["id"].ToString ();
		}
		if(diff.Contains("support"))
		{
			support = diff["support"].ToString();
		}
		if(diff.Contains("link_code"))
		{
			linkCode = diff["link_code"].ToString();
		}
        // The properties see the whole diff before reconciliation; if the server wins,
        // TrustServerData passes the same diff to properties.Update as well.
        properties.UpdateData(diff);
        ProcessRemainingAttributes (diff);
		Save ();
	}
#endregion

	/// <summary>
	/// Read-only; balance changes go through SetCredits and AddCredits, or TrustServerData
	/// assigning the field directly.
	/// </summary>
	public decimal credits
	{
		get
		{
			return _credits;
		}
	}

    public decimal experience
    {
        get
        {
            return _experience;
        }
        set
        {
            _experience = value;
        }
    }

	public int LifetimePlays
	{
		get{
			return lifetimePlays;
		}

		set{
			lifetimePlays = value;
		}
	}

	public string MaxItemPurchased
	{
		get{
			return max_item_purchased;
		}
		
		set{
			max_item_purchased = value;
		}
	}
	public float TotalPurchase
	{
		get{
			return total_purchased;
		}
		
		set{
			total_purchased = value;
		}
	}
	public int NumPurchase
	{
		get{
			return num_purchase;
		}
		
		set{
			num_purchase = value;
		}
	}
	public int TotalRevenue
	{
		get{
			return totalRevenue;
		}
		
		set{
			totalRevenue = value;
		}
	}
	public float TransactionsAverageAmount
	{
		get{
			return transactionsAverageAmount;
		}

		set{
			transactionsAverageAmount = value;
		}
	}

	public decimal TotalFreeCreditsCollected
	{
		get{
			return totalFreeCreditsCollected;
		}
		set
		{
			totalFreeCreditsCollected = value;
		}
	}

	/// <summary>
	/// Averages the finished window with the current, possibly partial, one: previous 1000 and
	/// current 400 give 700.
	/// </summary>
	public decimal AverageDailyFreeCredits
	{
		get
		{
			return (previous_average_free_daily_credits + average_free_daily_credits)/2;
		}
	}

	public float LastPurchasePrice
	{
		get{
			return lastPurchasePrice;
		}
		set
		{
			lastPurchasePrice = value;
		}
	}

	public Dictionary<string, decimal> PLAYER_STATS
	{
		get
		{
			return playerStats;
		}
		set
		{
			playerStats = value;
		}
	}

	public Dictionary<string,string> networkPromo
	{
		get{
			// Created on first access so callers never get null, even before Load or after
			// ParseNetworkPromo received null.
			if (network_promo == null) {
				network_promo = new Dictionary<string, string> ();
			}
			return network_promo;
		}
	}

	/// <summary>
	/// One-shot check: returns true once per time the flag is set and clears it, so a second call
	/// returns false.
	/// </summary>
	public bool ReceivedHDGift()
	{
		if (receivedHDAward) 
		{
			receivedHDAward = false;
			return true;
		}
		return false;
	}

	public bool SamePurchases
	{
		get{
			return samePurchases;
		}
		set
		{
			samePurchases = value;
		}
	}
	/// <summary>
	/// The getter prefers a non-empty email from DeviceIdPlugin over the stored one, so a value set
	/// here is returned only when the plugin has none.
	/// </summary>
	public string Email
	{
		get {
			string email = DeviceIdPlugin.GetEmail();
			if (email != null && email!=string.Empty)
				return email;
			else
				return this.email;
		}
		set {
			this.email = value;
		}
	}

    /// <summary>
    /// When true, the next diff that has a "level" key is applied unconditionally by
    /// ProcessRemainingAttributes and the flag is reset.
    /// </summary>
    public bool forceUpdateFromServer{ get; set; }

#region vip_tresholds
	/// <summary>
	/// Turns total_purchased into an old VIP level index and takes that configuration entry's
	/// req_points; an index past the end uses the last entry, e.g. 5 entries and index 7 give entry
	/// 4. The conversion key is then saved so LoadFromLocal does not convert again.
	/// </summary>
	private void ConvertVIPLevel(){
		int index = VipHandler.GetVIPLevelOld (total_purchased);
		int length = VipEconomy.GetVipConfiguration ().Count;
		vipPoints = (index < length) ? VipEconomy.GetVipConfiguration () [index] ["req_points"] : VipEconomy.GetVipConfiguration () [length - 1] ["req_points"];
		PlayerPrefs.SetInt (converted_vip_level, 1);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Same index-to-points computation as ConvertVIPLevel for a given amount, but it only logs the
	/// result and changes no state.
	/// </summary>
	public void PrintVIPLevelConversion(float totalPurchased)
	{
		int index = VipHandler.GetVIPLevelOld (totalPurchased);
		int length = VipEconomy.GetVipConfiguration ().Count;
		int fPoints = (index < length) ? VipEconomy.GetVipConfiguration () [index] ["req_points"] : VipEconomy.GetVipConfiguration () [length - 1] ["req_points"];
		UnityEngine.Debug.LogWarning ("FAKE User total purchase = "+totalPurchased.ToString("$0.00")+ " Converted old vip level " + index + " to " + fPoints + " vip points ~~ new vip level " + VipHandler.Instance.GetVIPLevel (fPoints));
	}

	public int VipPonts {
		get {
			return vipPoints;
		}
		set {
			vipPoints = value;
		}
	}
#endregion
	public int AdsCount{
		get{
			return adsCount;
		}
		set{
			adsCount = value;
		}
	}

    public PlayerProperties Properties
    {
        get { return properties; }
        set { properties = value; }
        
    }

	/// <summary>
	/// Encodes the player into an hashtable so we can serialize it to a JSON and then UTF8-Byte
	/// </summary>
	/// <returns>Hashtable encdoed object</returns>
	public Dictionary<string, object> Encode()
	{
        
        // Key names here mirror those TrustServerData reads back ("level", "experience_bind",
        // "credits", "total_purchase", "lifetime_plays", "no_ads", "vip_points", "free_item");
        // experience and total purchase are sent as strings, credits as a decimal.
        Dictionary<string,object> playerUpdates = new Dictionary<string, object>();
        
		playerUpdates.Add("level", this.level);
        playerUpdates.Add("experience_bind", this.experience.ToString());
		playerUpdates.Add("credits", this.credits);
		playerUpdates.Add("no_ads", this.no_ads);
		playerUpdates.Add ("total_purchase", this.TotalPurchase.ToString());
		playerUpdates.Add("lifetime_plays", this.lifetimePlays);
		playerUpdates.Add("level_gift", this.levelGift);
		playerUpdates.Add ("google_ad_id", DeviceIdPlugin.GetGoogleAdId ());
		playerUpdates.Add ("client_version", DeviceIdPlugin.GetClientVersion ());
		// The country key is left out entirely when the plugin returns an empty string.
		if (DeviceIdPlugin.GetCountry() != string.Empty)
			playerUpdates.Add ("country", DeviceIdPlugin.GetCountry());
		playerUpdates.Add ("email",this.Email);
		playerUpdates.Add ("last_daily_credits", this.last_daily_credits);
		playerUpdates.Add ("vip_points",vipPoints);

		// Sent while the local key exists; TrustServerData creates that key when a server diff
		// contains "free_item".
		if(PlayerPrefs.HasKey("player_got_free_item"))
		{
			playerUpdates.Add("free_item", 1);
		}

		// The properties add their own entries to the same dictionary; Dictionary.Add throws if
		// they reuse a key already added above.
		properties.Encode (ref playerUpdates);
		return playerUpdates;
	}

	/// <summary>
	/// Creates a dictionary of the device properties
	/// </summary>
	/// <returns>The device properties</returns>
	public object GetDeviceProperties()
	{
		// Device details built independently of Encode and of any player state.
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add ("mac", DeviceProperties.MacAddress);
		data.Add("model", DeviceProperties.DeviceModel);
		data.Add("os", DeviceProperties.OSVersion);
		data.Add("language", DeviceProperties.LanguageCode);
		data.Add("platform", DeviceProperties.Platform);
		data.Add ("idfa",DeviceProperties.Idfa);
		data.Add ("timetraveler",DeviceProperties.timeTraveler);
		
		return data;
	}

	/// <summary>
	/// Creates a new user identifier. 
	/// </summary>
	/// <returns>The new user identifier (UUID)</returns>
	private string createNewUserId()
	{
		// The UUID is the device identifier from the plugin, so the same device yields the same
		// value.
		return DeviceIdPlugin.GetDeviceId ();
	}

	/// <summary>
	/// Parses the user UUID
	/// </summary>
	/// <returns>The user unique identifier</returns>
	private string ParseUUID()
	{
		// PlayerPrefs.GetString returns an empty string when the key is missing.
		string uuid = PlayerPrefs.GetString ("player_uuid");
		
		return uuid;
	}

	/// <summary>
	/// Reads the string form written by Save or SoftSave first; when that is missing or unparsable,
	/// decimal.Parse throws and the value is read as an int under the same key, defaulting to 0.
	/// </summary>
	private decimal ParseCredits()
	{
		decimal creds = 0;
		try
		{
			//To be compatible with new save types.
			creds = decimal.Parse(PlayerPrefs.GetString("player_credits"));
		}
		catch(System.Exception)
		{
			//default, try for lower value.
			creds = decimal.Parse(PlayerPrefs.GetInt ("player_credits", 0).ToString());
		}

		return creds;
	}

    /// <summary>
    /// Same string-first, int-fallback read as ParseCredits, for experience.
    /// </summary>
    private decimal ParseExperience()
    {
        decimal exp = 0;
        try
        {
            //To be compatible with new save types.
            exp = decimal.Parse(PlayerPrefs.GetString("player_experience"));
        }
        catch (System.Exception)
        {
            //default, try for lower value.
            exp = decimal.Parse(PlayerPrefs.GetInt("player_experience", 0).ToString());
        }

        return exp;
    }

	private void ParsePlayerStats(IDictionary definition)
	{
		// The dictionary is replaced, not merged, so stats missing from the stored JSON are
		// dropped; each value is parsed from its text form.
		playerStats = new Dictionary<string, decimal>();
		foreach( KeyValuePair<string,object> kvp in definition as Dictionary<string, object>)
		{
			playerStats.Add(kvp.Key,decimal.Parse(kvp.Value.ToString()));
		}
	}

    private void ParseNetworkPromo(IDictionary objects)
    {
        // A null input leaves network_promo as it was; the networkPromo property still supplies an
        // empty dictionary on demand.
        if (objects == null)
        {
            return;
        }

        network_promo = new Dictionary<string, string>();
        foreach (KeyValuePair<string, object> kvp in objects as Dictionary<string,object>)
        {
            network_promo.Add(kvp.Key, kvp.Value.ToString());
        }
    }
	/// <summary>
	/// Loads the player from local storage.
	/// If no local data is present, it generates a new user and shots new asset.
	/// </summary>
	private void Load()
	{
		bool isPlayerNew=false;
        // Existing local data is detected only by the created flag, not by checking other keys.
        if (PlayerPrefs.GetInt(key_created, 0) >= 1)
        {
			LoadFromLocal ();
        }
        else
		{
			CreateNewPlayer ();
			// The first-session flag is set only on the creation path.
			LoginManager.firstSession = true;
			isPlayerNew=true;
        }
		// The properties object is rebuilt on both paths, then SaveState persists everything,
		// including the created flag for a new player.
		CreateCustomProperties (isPlayerNew);
		SaveState ();
    }

	/// <summary>
	/// Essentially necessary keys, not provided from the server.
	/// </summary>
	/// <param name="diff">Diff.</param>
	private void ProcessRemainingAttributes (IDictionary diff)
	{
		// Diffs without "level" are not reconciled. Server level higher: server wins; client level
		// higher: client kept; equal levels: experience decides. Example: client level 5 with 300
		// experience against server level 5 with 450 gives the server's data; server 200 keeps the
		// client's. Equal level and experience change nothing.
		if (!diff.Contains ("level"))
			return;
        if (forceUpdateFromServer)
        {
            forceUpdateFromServer = false;
            TrustServerData(diff);
            return;
        }
		
		// Throws if the server sends a "level" that is not an integer.
		int level_diff = int.Parse (diff ["level"].ToString ());
		//safety check 
		//previous implementation trusted server, 
		//as there are network return errors were this might be the case
		if (this.level > level_diff) {
			//client wins
			//server will set up this value in the next cycle
			return;
		}
		if (this.level < level_diff) {
			//server is more reliable than client
			TrustServerData(diff);
			return;
		}

        // A missing "experience_bind" counts as 0, so at equal levels any positive client
        // experience keeps the client's data.
        decimal exp_diff = 0;
        if (diff.Contains("experience_bind"))
        {
            exp_diff = decimal.Parse(diff["experience_bind"].ToString());
        }
        //Level is the same, safe to check for other property
        if (this.experience > exp_diff)
        {
            //client wins
            //server will set up this value in the next cycle
            return;
        }
        if (this.experience < exp_diff)
        {
            //server is more reliable than client
            TrustServerData(diff);
            return;
        }
	}
	
	/// <summary>
	/// Level and credits are replaced when present; experience is replaced even when absent (then
	/// 0). Total purchase, lifetime plays and VIP points only ever grow, and no_ads is taken only
	/// above 1. Ends by updating properties and saving.
	/// </summary>
	private void TrustServerData(IDictionary diff)
	{
		//Set sever values to client side because server checked values are more than client side.		
		level = diff ["level"] != null ? int.Parse (diff ["level"].ToString ()) : level;
		// Economy receives the level right after it is assigned so both agree before anything else
		// reads them.
		Economy.setLevel (level);
		// Currency style accepts group separators and a currency symbol, so "1,250" parses as
		// 1250.
		_credits = diff ["credits"] != null ? decimal.Parse (diff ["credits"].ToString (), System.Globalization.NumberStyles.Currency) : _credits;

        decimal exp = 0;
        if (diff.Contains("experience_bind"))
        {
            exp = decimal.Parse(diff["experience_bind"].ToString(), System.Globalization.NumberStyles.Currency);
        }
        experience = exp;

        if (diff ["total_purchase"] != null) {
			float diffTotalPurchase =  float.Parse(diff ["total_purchase"].ToString());
			// Only a larger server total replaces the local one: local 19.99 with server 9.99
			// keeps 19.99.
			if(diffTotalPurchase > TotalPurchase)
				TotalPurchase = diffTotalPurchase;
		}
		
		// A missing key counts as 0, which never beats the local count.
		int lifetimePlaysFromServer = diff.Contains("lifetime_plays") ? int.Parse(diff["lifetime_plays"].ToString()) : 0;
		if(lifetimePlaysFromServer > lifetimePlays)
			lifetimePlays = lifetimePlaysFromServer;
		
		if (diff.Contains ("free_item"))
		{
			//this means that the user purchased a free item and logged in and lost it because of that.
			//so they should get it again.
			PlayerPrefs.SetInt("player_got_free_item", 1);
		}
		
		if(diff.Contains("no_ads"))
		{
			int no_ads_param = int.Parse(diff["no_ads"].ToString());
			// Server values of 1 or less are ignored, so this can move no_ads up from the default
			// of 1 but never back down to it.
			if(no_ads_param > 1)
				no_ads = no_ads_param;
		}
		
		if (diff.Contains ("same_purchases")) {
			samePurchases = bool.Parse (diff["same_purchases"].ToString());
		}

		if (diff.Contains ("vip_points")) {
			// Keeps the larger of server and local points: local 120 with server 80 stays 120.
			vipPoints = Math.Max (int.Parse(diff ["vip_points"].ToString ()), vipPoints);
		}
		// A player with purchases but no points gets points derived from total_purchased.
		if (TotalPurchase > 0 && vipPoints == 0) {
			ConvertVIPLevel ();
		}
        properties.Update(diff);
        SaveState();
	}
	
	/// <summary>
	/// Creates a blank player with the default values
	/// </summary>
    private void CreateNewPlayer()
	{
		// existing members
		id = " ";
		// Economy gets base level 1, the same value the level field receives below.
		Economy.setLevel (1);//base level
		uuid = createNewUserId ();
		support = "00-00-00";
		// Passing through a 64-bit integer keeps no fractional part of the initial amount.
		_credits =  Convert.ToInt64 (Economy.initialCredits);
        //We are not giving more experience to the user because within the first session we're stopping the
        //level wheel from spinning, and this will cause some heavy bugs. If we change the reason to spin the 
        //level wheel in first session we should remove this and boost the user to level 2 with the required experience.
        experience = 0;
		created_at = DateTime.UtcNow;
		// Random.Range with ints excludes the upper bound, so it draws 1 to 10; 1 to 5 give "A"
		// and 6 to 10 give "B", an even split.
		playerBucket = UnityEngine.Random.Range (1, 11) < 6 ? "A" : "B";
		last_daily_credits = DateTime.MinValue;
		last_daily_amount = 0;
		clientCreated = 1;
		level = 1;
		no_ads = 1;
		lifetimePlays = 0;
		bonuses_collected = 0;
		linkCode = "000000";
		email = string.Empty;

		previous_average_free_daily_credits = 0;
		average_free_daily_credits = 0;
		last_free_credits = DateTime.UtcNow;
		totalFreeCreditsCollected = 0;

		total_bonus_wheel = 0;
		total_bonus_collect = 0;
		total_treasure = 0;
		total_secret_gift = 0;
		total_clubs = 0;
		total_level_up = 0;
		total_tournaments = 0;
		total_rating_flow = 0;
		total_awards = 0;
		total_daily_goals = 0;

		last_purchase = DateTime.UtcNow.AddSeconds(-172800);
		max_item_purchased = " ";
		total_purchased = 0;
		num_purchase = 0;		
		totalRevenue = (int)0.00;
		lastPurchasePrice = 0;
		transactionsAverageAmount = 0;
		playerStats = new Dictionary<string, decimal>();

		levelGift = 0;
		samePurchases = true;
		vipPoints = 0;
		
		isNew=true;
		network_promo = new Dictionary<string, string> ();
		lastLoad=DateTime.UtcNow;
		adsCount=0;
	}

	private void CreateCustomProperties(bool isPlayerNew)
	{
		// A new PlayerProperties is built each load; isPlayerNew tells it whether this is a first
		// run.
		properties = new PlayerProperties(isPlayerNew);
	}
	
	/// <summary>
	/// Loads the player from local. 
	/// This is to be used when there's something found in local persistent storage
	/// </summary>
	private void LoadFromLocal()
	{
		// existing members
		id = PlayerPrefs.GetString ("player_id");	
		// LoadFromLocal runs only after the created flag was saved, which Save writes alongside
		// the date keys parsed here, so those keys are expected to be present.
		uuid = ParseUUID();
		support = PlayerPrefs.GetString("player_support", "00-00-00");
		_credits = ParseCredits ();
        _experience = ParseExperience();

        //default values for new properties added.
	    created_at = DateTime.Parse(PlayerPrefs.GetString("player_created_at"));
		// When no bucket was stored, a new random A/B draw is used, with the same odds as
		// CreateNewPlayer.
		playerBucket = PlayerPrefs.GetString("player_bucket", UnityEngine.Random.Range (1, 11) < 6 ? "A" : "B");
		last_daily_credits = DateTime.Parse(PlayerPrefs.GetString("player_last_daily_credits"));
		
		//app purposes only
		clientCreated = PlayerPrefs.GetInt ("player_client_created");
		level = PlayerPrefs.GetInt ("player_level");
		// Defaults to 1, the value a new player starts with.
		no_ads = PlayerPrefs.GetInt ("player_no_ads", 1);
		lifetimePlays = PlayerPrefs.GetInt ("player_lifetime_plays", 0);
		bonuses_collected = PlayerPrefs.GetInt ("player_bonuses_collected", 0);
		last_daily_amount = PlayerPrefs.GetInt ("player_last_daily_amount", 0);
		linkCode = PlayerPrefs.GetString ("player_link_code", "000000");
		email = PlayerPrefs.GetString ("player_email", string.Empty);

		average_free_daily_credits = decimal.Parse(PlayerPrefs.GetString("player_average_free_daily_credits", "0"), System.Globalization.NumberStyles.Currency);
		previous_average_free_daily_credits = decimal.Parse(PlayerPrefs.GetString("player_previous_average_free_daily_credits", "0"), System.Globalization.NumberStyles.Currency);
		// Without a stored start time, a fresh free-credit window begins now.
		last_free_credits = PlayerPrefs.HasKey ("player_last_free_credits") ? DateTime.Parse(PlayerPrefs.GetString("player_last_free_credits")) : DateTime.UtcNow;
		totalFreeCreditsCollected = decimal.Parse(PlayerPrefs.GetString("player_total_free_credits_collected", "0"), System.Globalization.NumberStyles.Currency);

		total_bonus_wheel = decimal.Parse(PlayerPrefs.GetString("player_total_bonus_wheel", "0"), System.Globalization.NumberStyles.Currency);
		total_bonus_collect = decimal.Parse(PlayerPrefs.GetString ("player_total_bonus_collect", "0"), System.Globalization.NumberStyles.Currency);
		total_treasure = decimal.Parse(PlayerPrefs.GetString ("player_total_treasure", "0"), System.Globalization.NumberStyles.Currency);
		total_secret_gift = decimal.Parse(PlayerPrefs.GetString("player_total_secret_gift", "0"), System.Globalization.NumberStyles.Currency);
		total_clubs = decimal.Parse(PlayerPrefs.GetString("player_total_clubs", "0"), System.Globalization.NumberStyles.Currency);
		total_level_up = decimal.Parse(PlayerPrefs.GetString ("player_total_level_up", "0"), System.Globalization.NumberStyles.Currency);
		total_tournaments =  decimal.Parse(PlayerPrefs.GetString("player_total_tournaments", "0"), System.Globalization.NumberStyles.Currency);
		total_rating_flow = decimal.Parse(PlayerPrefs.GetString("player_total_rating_flow", "0"), System.Globalization.NumberStyles.Currency);
		total_awards = decimal.Parse(PlayerPrefs.GetString("player_total_awards", "0"), System.Globalization.NumberStyles.Currency);
		total_daily_goals = decimal.Parse(PlayerPrefs.GetString("player_total_daily_goals", "0"), System.Globalization.NumberStyles.Currency);


		
		last_purchase = DateTime.Parse(PlayerPrefs.GetString("player_last_purchase"));
		max_item_purchased = PlayerPrefs.GetString("player_max_item_purchased");
		total_purchased = PlayerPrefs.GetFloat("player_total_purchased",0);		
		num_purchase = PlayerPrefs.GetInt("player_num_purchase",0);

		totalRevenue = PlayerPrefs.GetInt("player_total_revenue",0);
		lastPurchasePrice = PlayerPrefs.GetFloat ("player_last_purchase_price",0);
		transactionsAverageAmount = PlayerPrefs.GetFloat ("player_transactions_average_amount",0);

		ParsePlayerStats(Json.Deserialize(PlayerPrefs.GetString ("player_stats")) as IDictionary);

		// The "{}" default yields an empty dictionary rather than null.
		ParseNetworkPromo (Json.Deserialize (PlayerPrefs.GetString ("player_network_promo", "{}")) as IDictionary);

		levelGift = PlayerPrefs.GetInt("player_levelGift");
		// total_purchased must already be loaded (above) because ConvertVIPLevel reads it when the
		// conversion key is missing.
		if ( PlayerPrefs.HasKey(converted_vip_level) ) {
			vipPoints = PlayerPrefs.GetInt("player_vip_points", 0);
		} else {
			ConvertVIPLevel ();		
		}
		
		samePurchases = bool.Parse(PlayerPrefs.GetString("player_same_purchases", "true"));
		// The previous login time is read before being overwritten below, so TimeSinceLastLogin
		// measures the gap since the last launch; Save never writes this key.
		lastLoad = PlayerPrefs.HasKey("player_last_login") ? DateTime.Parse(PlayerPrefs.GetString("player_last_login")) : DateTime.UtcNow;
		TimeSinceLastLogin=DateTime.UtcNow.Subtract(lastLoad);
		// If the player was found we are returning a user. We used the last time he logged into the game to know if he just lost
		// and wants to retry, or if it's been a log period of time since the last time he/she played
		SlotsRNGGod.setReturningUser(TimeSinceLastLogin);
		// Setting last login as today
		PlayerPrefs.SetString("player_last_login", DateTime.UtcNow.ToString());
		// found a new level set the criteria by which we will evaluate the player experience in FTUX
		if(level > SlotsRNGGod.maxFTUXLevel)
			SlotsRNGGod.setPlayerSession();

		adsCount = PlayerPrefs.GetInt("player_adsCount",0);
		// Economy is given the level after it is loaded from storage.
		Economy.setLevel (level);
		
	}
	
	/// <summary>
	/// Save this instance. 
	/// </summary>
	private void Save()
	{
		// existing members
		PlayerPrefs.SetString("player_id", id);
		// Every key written here is read back by LoadFromLocal; decimals are stored as strings to
		// keep their precision.
		PlayerPrefs.SetString("player_uuid", uuid);
		PlayerPrefs.SetString("player_support", support);
		PlayerPrefs.SetString("player_credits", credits.ToString());
        PlayerPrefs.SetString("player_experience", experience.ToString());
		
		//default values for new properties added.
		PlayerPrefs.SetString("player_created_at", created_at.ToString());
		PlayerPrefs.SetString("player_bucket",playerBucket);
		PlayerPrefs.SetString("player_last_daily_credits",last_daily_credits.ToString());
		PlayerPrefs.SetString("player_link_code",linkCode );
		PlayerPrefs.SetString("player_email",email );
		// app purposes only
		PlayerPrefs.SetInt("player_client_created", clientCreated);
		PlayerPrefs.SetInt("player_level", level);
		PlayerPrefs.SetInt("player_no_ads", no_ads);
		PlayerPrefs.SetInt("player_lifetime_plays", lifetimePlays);
		PlayerPrefs.SetInt("player_bonuses_collected", bonuses_collected);
		PlayerPrefs.SetInt("player_last_daily_amount", last_daily_amount);
		
		PlayerPrefs.SetString("player_total_free_credits_collected", totalFreeCreditsCollected.ToString());
		
		PlayerPrefs.SetString("player_last_purchase", last_purchase.ToString());
		PlayerPrefs.SetString("player_max_item_purchased",max_item_purchased);
		PlayerPrefs.SetFloat("player_total_purchased", total_purchased);
		PlayerPrefs.SetInt("player_num_purchase", num_purchase);

		PlayerPrefs.SetInt("player_total_revenue", totalRevenue);
		PlayerPrefs.SetFloat("player_last_purchase_price", lastPurchasePrice);
		PlayerPrefs.SetFloat("player_transactions_average_amount", transactionsAverageAmount);
		// Stats are stored as JSON and rebuilt by ParsePlayerStats on load.
		PlayerPrefs.SetString("player_stats",Json.Serialize(playerStats));

		PlayerPrefs.SetInt("player_levelGift", levelGift);
		PlayerPrefs.SetString("player_same_purchases", samePurchases.ToString());
		PlayerPrefs.SetString ("player_network_promo",Json.Serialize(network_promo));
		PlayerPrefs.SetInt ("player_vip_points", vipPoints);
		PlayerPrefs.SetInt ("player_vip_points", vipPoints);
		PlayerPrefs.SetString("player_average_free_daily_credits", average_free_daily_credits.ToString());
		PlayerPrefs.SetString("player_previous_average_free_daily_credits", previous_average_free_daily_credits.ToString());

		PlayerPrefs.SetString("player_last_free_credits", last_free_credits.ToString());

		PlayerPrefs.SetString("player_total_bonus_wheel", total_bonus_wheel.ToString());
		PlayerPrefs.SetString("player_total_bonus_collect", total_bonus_collect.ToString());
		PlayerPrefs.SetString("player_total_treasure", total_treasure.ToString());
		PlayerPrefs.SetString("player_total_secret_gift", total_secret_gift.ToString());
		PlayerPrefs.SetString("player_total_clubs", total_clubs.ToString());
		PlayerPrefs.SetString("player_total_level_up", total_level_up.ToString());
		PlayerPrefs.SetString("player_total_tournaments", total_tournaments.ToString());
		PlayerPrefs.SetString("player_total_rating_flow", total_rating_flow.ToString());
		PlayerPrefs.SetString("player_total_awards", total_awards.ToString());
		PlayerPrefs.SetString("player_total_daily_goals", total_daily_goals.ToString());

		PlayerPrefs.SetInt("player_adsCount",adsCount);
		PlayerPrefs.Save();
        
		// Related managers store their own data after the player keys are flushed; the tournament
		// manager is skipped when no instance exists.
		CurrencyMode.storeData();
		if((BYOCTournamentManager.Instance != null))
			BYOCTournamentManager.Instance.storeData();
	}

    public void SetCredits(decimal amount)
    {
        // Negative amounts clamp to 0, and no free-credit accounting happens here.
        _credits = Math.Max(0, amount);
        if (_credits < GetMinimumBet())
        {
            // Fires on every call that leaves the balance under the minimum bet, not only when
            // crossing it.
            TrackOOC();
        }
    }

    public void AddCredits(int amount)
	{
		// Widened to decimal so both overloads share one path.
		AddCredits ((decimal)amount);
	}

    public void AddCredits(decimal amount)
    {
        prevBalance = _credits;
        decimal diff = _credits + amount;
        // The balance never goes negative: 100 plus -150 gives 0, and with the default minimum bet
        // of 25 the out-of-credits event fires.
        _credits = Math.Max(0, diff);
        if (_credits < GetMinimumBet())
        {
            TrackOOC();
        }
        if (amount < 0)
        {
            return;//negative value is a credits spend
        }
        // Only zero or positive amounts reach free-credit accounting; negatives are spends.
        AddFreeCredits(amount);
    }

    private void AddFreeCredits(decimal amount)
    {
        // The caller is identified by scanning the stack trace text, so renaming a calling class
        // changes which source, or exclusion, applies.
        var stackTrace = StackTraceUtility.ExtractStackTrace();
        if (string.IsNullOrEmpty(stackTrace))
        {
            return;
        }
        foreach (var invalidPoint in invalidTrackPoints)
        {
            if (stackTrace.Contains(invalidPoint))
            {
                return;
            }
        }
        // The source chosen here decides both the per-source total updated and the "Source" field
        // of the tracking event.
        string source = PickSourceForStack(stackTrace);
        AddToFreeCredits(amount, source);

        //DevTrack Free Credits Collection
        //Registerting how much the player is collecting 
        Dictionary<string, object> track = new Dictionary<string, object>();
        track.Add("Previous Balance", Math.Max(0, prevBalance));
        track.Add("Amount Collected", amount);
        track.Add("timestamp", DateTime.UtcNow.ToString());
        track.Add("Source", source);
        track.Add("current_level", level);
        // VipHandler.Instance must exist whenever a free credit is tracked.
        track.Add("vip_level", VipHandler.Instance.GetVIPLevel());

        App.Tracker.track("Free Credits", track, true);
    }


    private void TrackOOC()
    {
        App.Tracker.track(Events.OUT_OF_CREDITS);
    }

    /// <summary>
    /// The first substring match wins in this order, so a stack containing both "SecretGift" and
    /// "Treasure" yields "SecretGift"; no match gives "Unknown".
    /// </summary>
    static string PickSourceForStack(string stackTrace)
    {
        if (stackTrace.Contains("UIClub"))
        {
            return "ClubsReward";
        }
        else if (stackTrace.Contains("SecretGift"))
        {
            return "SecretGift";
        }
        else if (stackTrace.Contains("NativeCallbacks"))
        {
            return "TapTapMinigame";
        }
        else if (stackTrace.Contains("DoubleUpManager"))
        {
            return "DoubleUp";
        }
        else if (stackTrace.Contains("ScratchCard"))
        {
            return "ScratchCard";
        }
        else if (stackTrace.Contains("QueensFavor"))
        {
            return "HousePrize";
        }
        else if ( stackTrace.Contains("Treasure") )
        {
			return "DailyTreasure";
        }
        else if ( stackTrace.Contains("Tournament") )
        {
			return "TournamentReward";
        }
        else if ( stackTrace.Contains("Levelup") )
        {
			return "LevelUpReward";
        }
        else if (stackTrace.Contains("DailyGoals"))
        {
			return "DailyGoals";
        }
        else if ( stackTrace.Contains("BonusWheel") )
        {
			return "BonusWheel";
        }
        else if ( stackTrace.Contains("LoginBonusPopup") )
        {
            return "BonusCollect";
        }
        else if (stackTrace.Contains("RatingsFlow"))
        {
            return "RatingFeedback";
        }
        else if ( stackTrace.Contains("ServerHandler") )
        {
            return "Award";
        }
        else
        {
            return "Unknown";
        }
    }

    private void AddToFreeCredits(decimal amount, string source)
    {
        // The lifetime total grows for every source, including those without a per-source total
        // below.
        totalFreeCreditsCollected += amount;

        // is in the same day?
		if ( (DateTime.UtcNow - last_free_credits ).TotalDays >= 1)
        {
            last_free_credits = DateTime.UtcNow;
            // Store the same same day, add 24 hours,...
            previous_average_free_daily_credits = average_free_daily_credits;
            average_free_daily_credits = amount;
        }
        else
        {
            // if it's the same day, then add to the average
            average_free_daily_credits += amount;
        }
        // TapTapMinigame, DoubleUp, ScratchCard, HousePrize and Unknown have no case, so they
        // count only toward the lifetime total and the window.
        switch (source)
        {
            case "BonusWheel":
                total_bonus_wheel += amount;
                break;
            case "BonusCollect":
                total_bonus_collect += amount;
                break;
            case "DailyTreasure":
                total_treasure += amount;
                break;
            case "SecretGift":
                total_secret_gift += amount;
                break;
            case "ClubsReward":
                total_clubs += amount;
                break;
            case "LevelUpReward":
                total_level_up += amount;
                break;
            case "TournamentReward":
                total_tournaments += amount;
                break;
            case "RatingFeedback":
                total_rating_flow += amount;
                break;
            case "Award":
                total_awards += amount;
                break;
            case "DailyGoals":
                total_daily_goals += amount;
                break;
        }
    }

    public decimal GetMinimumBet()
    {
        // Before any bet is loaded a fixed minimum of 25 applies.
        if (Economy.getBetCount() < 1) // not loaded yet
        {
			return 25;
        }
		// Twenty-five times the first bet: a first bet of 10 gives a minimum of 250.
		return (Economy.getBet(0) * 25);
	}
}
