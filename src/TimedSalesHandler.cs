/*
 * Manages limited-time offers bought with credit packages. When a purchase is made while
 * SalesHandler holds an intended timed sale, it creates or refreshes a TimedSale of that type and
 * adds 30% bonus credits on an exact price match. It also bumps a per-type counter, persists
 * everything to PlayerPrefs and posts LTOPurchased. The active list is kept sorted and is filtered
 * to running sales both on load and on save. A separate tournament sale, flagged from outside,
 * grants the same bonus once when its price matches. Query methods reload state lazily when the
 * list is null.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using DateTime = System.DateTime;

public class TimedSalesHandler : MonoSingletonSelfGenerating<TimedSalesHandler> {

	/// <summary>
	/// Bonus fraction. A 1000-credit purchase earns Round(300) = 300 extra, and
	/// GetCreditsFromPricePointPackage reports 1300 for the same package.
	/// </summary>
	public const decimal extraCredits = 0.3m;

	public const string LTOPurchased = "LTOPurchased";

	private static string timedSalesKey = "saved_time_sales";
	private static string timedSalesCounterKey = "saved_time_counter";

	private List<TimedSale> activeTimedSales;
	/// <summary>
	/// For each sale type name, how many times ProcessPurchase has granted that sale; saved
	/// alongside the list.
	/// </summary>
	private Dictionary<string, int> counterTimedSales;

	public bool isTournamentSaleActived { get; set; }
	public float tournamentPricePoint { get; set; }

	public void ProcessPurchase(ref PurchaseModel currentPurchase, ref NativePurchase nativePurchase)
	{
		// Handle Tournament Sale
		bool tournamentSaleProcessed = false;
		// The tournament bonus needs an exact float match between the sale price and
		// tournamentPricePoint. It is used up once and blocks the timed-sale bonus below for this
		// purchase.
		if (isTournamentSaleActived && tournamentPricePoint > 0f && currentPurchase.PurchaseType == Consumable.credits && currentPurchase.SalePrice == tournamentPricePoint)
		{
			decimal extraCreditsAmount = System.Math.Round(currentPurchase.Credits * TimedSalesHandler.extraCredits);
			App.Player.AddCredits(extraCreditsAmount);
			// The recorded reward is the rounded amount truncated to a whole number.
			currentPurchase.AddReward("credits", (decimal)(int)extraCreditsAmount);
			tournamentPricePoint = 0f;
			isTournamentSaleActived = false;
			tournamentSaleProcessed = true;
		}

		// Handle LTO Sale
		Sale saleOnIntent = SalesHandler.Instance.PurchaseIntentSale;

		if(saleOnIntent == null || !saleOnIntent.IsTimedSale)
			return; // No Timed Sale being processed.

		// A purchase priced below the intended sale stops here. An equal or higher price
		// continues, but only an exact match earns the bonus credits.
		if (saleOnIntent.pricePoint > currentPurchase.SalePrice)
			return; // If prices mismatch...

		if (currentPurchase.PurchaseType == Consumable.credits
			&& currentPurchase.SalePrice == saleOnIntent.pricePoint
			&& !tournamentSaleProcessed)
		{
			decimal extraCreditsAmount = System.Math.Round(currentPurchase.Credits * TimedSalesHandler.extraCredits);
			App.Player.AddCredits(extraCreditsAmount);
			currentPurchase.AddReward("credits", (decimal)(int)extraCreditsAmount);
		}

		// Create a time sale.
		TimedSale newTimedSale = new TimedSale(saleOnIntent);
		newTimedSale.durationInMinutes = ChooseDurationForSaleType(newTimedSale.saleType);
		newTimedSale.pricePoint = currentPurchase.SalePrice; // Sometimes it may differentiate if we showed a different price point due to userdata (currency) and the actual antecipation of the purchase.
		currentPurchase.LTOModifier = newTimedSale.saleType.ToString();
		currentPurchase.ShowStoreAfterReceipts = false; // THIS IS VERY IMPORTANT. LTO handles it's own way of showing the store.

		bool timedSaleExisted = false;
		// When a sale of the same type already exists, it is replaced. If it is still running, the
		// new one gets its remaining minutes plus 180, so 40 minutes left gives 220; an expired
		// one is replaced with the default duration.
		for (int i = 0; i < activeTimedSales.Count; i++) {
			if (activeTimedSales [i].saleType == newTimedSale.saleType) {
				timedSaleExisted = true;
				if( activeTimedSales [i].LimitedTimeActive() ){
					newTimedSale.durationInMinutes = activeTimedSales [i].GetRemainingTimeInMinutes() + 180;
				}
				activeTimedSales [i] = newTimedSale;
			}
		}
		if (!timedSaleExisted) {
			activeTimedSales.Add (newTimedSale);
		}

		// Sorting with TimedSale's own comparison sets the order that GetFirstActiveLTO and
		// GetActiveTimedSalesIdOrderByRemainTime walk.
		activeTimedSales.Sort ();

		if (counterTimedSales.ContainsKey (newTimedSale.saleType.ToString ())) {
			counterTimedSales [newTimedSale.saleType.ToString ()]++;
		} else {
			counterTimedSales [newTimedSale.saleType.ToString ()] = 1;
		}

		// SaveTimedSales only sets the keys; PlayerPrefs.Save writes them out.
		SaveTimedSales ();
		PlayerPrefs.Save ();

		BroadcastLTOPurchased ();

		StartCoroutine (DelayedCreateNew ());
	}

	System.Collections.IEnumerator DelayedCreateNew()
	{
		yield return new WaitForSeconds(3f);
		SalesHandler.Instance.Reset ();
	}


	/// <summary>
	/// This is the request to purchase an extension of an ongoing LTO.
	/// </summary>
	/// <param name="saleType">The type of LTO to be extended.</param>
	public void PurchaseExtensionOfLTO(SaleType saleType)
	{
		// Uses the stored price of the first sale of that type, raised to at least 1.99. It then
		// forces that sale in SalesHandler and buys the credit package that sale points to.
		float pricePoint = 0f;

		foreach (TimedSale timedSale in activeTimedSales) {
			if (timedSale.saleType == saleType) {
				pricePoint = Mathf.Max(1.99f, timedSale.pricePoint);
				break;
			}
		}

		if (pricePoint == 0f)
			return; // Price of a TimedSale shouldn't be 0 for a valid timed sale with duration higher than 0.

		SalesHandler.Instance.ForceSpecificSale(saleType, pricePoint);
		App.Purchases.Purchase(PackagesManager.GetPackageByIndex("credits", SalesHandler.Instance.GetCurrentSale().packageIndex).getString("id", string.Empty));
	}

	/// <summary>
	/// An active sale is extended by whole hours, so 90 minutes adds 60 and 30 adds nothing.
	/// Otherwise a new sale starts now, priced by SalesHandler.
	/// </summary>
	public void GiveFreePerk(SaleType type, int minutes)
	{
		if (IsTimedSaleActive(type)) {
			ExtendLTO (minutes / 60, type);
		} else {
			TimedSale freePerkSale = new TimedSale ();
			freePerkSale.saleType = type;
			freePerkSale.startDate = System.DateTime.UtcNow;
			freePerkSale.pricePoint = SalesHandler.ChoosePriceForTimedSale();
			freePerkSale.durationInMinutes = minutes;
			activeTimedSales.Add (freePerkSale);
		}
		activeTimedSales.Sort ();
		SaveTimedSales ();

		PlayerPrefs.Save ();

		BroadcastLTOPurchased ();
	}

	/// <summary>
	/// QA Hack
	/// </summary>
	public void UnlockAllPerks(float salePricePoint = 99.99f)
	{
		// Every game timed-sale type gets a one-hour sale at the given price; a sale still running
		// keeps its remaining minutes plus 63.
		foreach (int type in SalesHandler.GameTimeSales) {
			TimedSale freePerkSale = new TimedSale ();
			freePerkSale.saleType = (SaleType)type;
			freePerkSale.startDate = System.DateTime.UtcNow;
			freePerkSale.pricePoint = salePricePoint;
			freePerkSale.durationInMinutes = 60 * 1;

			bool timedSaleExisted = false;
			for (int i = 0; i < activeTimedSales.Count; i++) {
				if (activeTimedSales [i].saleType == freePerkSale.saleType) {
					timedSaleExisted = true;
					if( activeTimedSales [i].LimitedTimeActive() ){
						freePerkSale.durationInMinutes = activeTimedSales [i].GetRemainingTimeInMinutes () + 63;
					}
					activeTimedSales [i] = freePerkSale;
				}
			}
			if (!timedSaleExisted) {
				activeTimedSales.Add (freePerkSale);
			}
		}

		activeTimedSales.Sort ();
		SaveTimedSales ();

		PlayerPrefs.Save ();

		BroadcastLTOPurchased ();
	}

	/// <summary>
	/// The first match wins; with no stored sale of that type it logs a warning and falls back to
	/// 1.99.
	/// </summary>
	public float GetPricePointForLTO(SaleType saleType)
	{
		foreach(TimedSale ltoSale in activeTimedSales)
		{
			if(ltoSale.saleType == saleType)
			{
				return ltoSale.pricePoint;
			}
		}
		Debug.LogWarning("TimedSalesHandler.GetPricePoitnForLTO(). This should not happen, it means we looked for a LTO that doesn't exist. Investigate.");
		return 1.99f;
	}

	/// <summary>
	/// This returns the ids of the LTOs that are currently active.
	/// </summary>
	/// <returns>An array with sales ids that are active, order by remain time</returns>
	public int[] GetActiveTimedSalesIdOrderByRemainTime ()
	{
		if (activeTimedSales == null)
			LoadPresentState ();
		List<int> activeTimedSalesIds = new List<int> ();
		// Walks the sorted list backwards, so ids come out in reverse order and expired sales are
		// left out.
		for (int i = activeTimedSales.Count - 1; i >= 0; i--) {
			if (activeTimedSales [i].LimitedTimeActive()) {
				activeTimedSalesIds.Add ((int)activeTimedSales [i].saleType);
			}
		}
		int[] arrayOfActiveIds = new int[activeTimedSalesIds.Count];
		activeTimedSalesIds.CopyTo (arrayOfActiveIds);
		return arrayOfActiveIds;
	}

	/// <summary>
	/// Full package credits plus the 30% bonus, without rounding.
	/// </summary>
	public decimal GetCreditsFromPricePointPackage(Sale sale)
	{
		decimal creditsPackage = PackagesManager.GetCreditsAmountByIndex("credits", sale.packageIndex);
		decimal bonusCredits = creditsPackage + creditsPackage * TimedSalesHandler.extraCredits;
		return bonusCredits;
	}

	public TimedSale GetFirstActiveLTO()
	{
		if (activeTimedSales == null)
			LoadPresentState ();
		// Returns the first running sale in sorted order, or null when none is running.
		foreach (TimedSale timedSale in activeTimedSales) {
			if (timedSale.LimitedTimeActive())
				return timedSale;
		}
		return null;
	}

	/// <summary>
	/// A matching sale's remaining time is returned whether or not it is still running; no match
	/// gives a zero span.
	/// </summary>
	public System.TimeSpan GetRemainingTimeForLTO(SaleType saleType)
	{
		foreach(TimedSale ltoSale in activeTimedSales)
		{
			if( ltoSale.saleType == saleType )
			{
				return ltoSale.GetRemainingActiveTime();
			}
		}
		return new System.TimeSpan (0, 0, 0);
	}

	/// <summary>
	/// Only the first sale of the type is extended, and a pricePoint of zero or less keeps the
	/// current price. The keys are set without calling PlayerPrefs.Save.
	/// </summary>
	public void ExtendLTO(int hours, SaleType saleType, float pricePoint = 0)
	{
		foreach(TimedSale ltoSale in activeTimedSales)
		{
			if( ltoSale.saleType == saleType )
			{
				ltoSale.durationInMinutes += hours * 60;
				if( pricePoint > 0 )
				{
					ltoSale.pricePoint = pricePoint;
				}
				break;
			}
		}
		SaveTimedSales ();
	}

	public bool IsAnyTimedSaleActive()
	{
		if (activeTimedSales == null)
			LoadPresentState ();

		foreach(TimedSale ltoSale in activeTimedSales)
		{
			if( ltoSale.LimitedTimeActive() )
			{
				return true;
			}
		}
		return false;
	}

	public int GetTimeSalesPurchasedCount(string type)
	{
		if (counterTimedSales.ContainsKey (type)) {
			return counterTimedSales [type];
		}

		return 0;
	}

	private void BroadcastLTOPurchased()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, LTOPurchased);
	}

	/// <summary>
	/// Offers are available once the player is above level 1.
	/// </summary>
	public bool IsFeatureEnabled
	{
		get
		{ return App.Player.level > 1; }
	}


	//  =======================
	//  Check if timed sale is active
	//  =======================
	public bool IsTimedSaleActive(SaleType leType)
	{
		if (activeTimedSales == null)
			LoadPresentState ();

		foreach( TimedSale ltoSale in activeTimedSales )
		{ //for each sale
			if( ltoSale.saleType == leType &&
                ltoSale.LimitedTimeActive() )
			{ 
				return true; 
			}
		}
		return false;
	}
		
	/// <summary>
	/// Survives scene loads and clears the tournament flags, so a tournament sale does not carry
	/// over into a new session.
	/// </summary>
	void Awake()
	{
		Object.DontDestroyOnLoad (this.gameObject);

		LoadPresentState();

		isTournamentSaleActived = false;
		tournamentPricePoint = 0f;
	}

	/// <summary>
	/// Replaces both collections from PlayerPrefs; query methods also call this lazily when the
	/// list is null.
	/// </summary>
	private void LoadPresentState()
	{
		// import state
		activeTimedSales = DecodeSavedActiveTimedSales();
		counterTimedSales = DecodeSavedCounterTimedSales ();

		activeTimedSales.Sort ();
	}

	/// <summary>
	/// Each entry is a JSON string nested inside a JSON array; sales whose time has run out are
	/// dropped while loading.
	/// </summary>
	private List<TimedSale> DecodeSavedActiveTimedSales()
	{
		List<TimedSale> savedTimedSales = new List<TimedSale>();

		if (!PlayerPrefs.HasKey (timedSalesKey))
			return savedTimedSales;

		List<object> loadedSales = Json.Deserialize(PlayerPrefs.GetString(timedSalesKey, "[]")) as List<object>;
		foreach (var each in loadedSales) {
			TimedSale loadedSale = new TimedSale ();
			loadedSale.Decode ( Json.Deserialize(each as string) as Dictionary<string, object>);
			if( loadedSale.LimitedTimeActive() ) {
				savedTimedSales.Add (loadedSale);
			}
		}

		return savedTimedSales;
	}

	private Dictionary<string, int> DecodeSavedCounterTimedSales()
	{
		Dictionary<string, int> savedTimedSales = new Dictionary<string, int> ();

		if (!PlayerPrefs.HasKey (timedSalesCounterKey))
			return savedTimedSales;

		// Counter values come back as JSON numbers, so Convert.ToInt32 narrows each one to an int.
		Dictionary<string, object> loadSales = Json.Deserialize (PlayerPrefs.GetString (timedSalesCounterKey, "{}")) as Dictionary<string, object>;
		foreach (var each in loadSales) {
			savedTimedSales.Add (each.Key, System.Convert.ToInt32(each.Value));
		}
		return savedTimedSales;
	}

	/// <summary>
	/// Minutes per sale type; devTime is 1, so the divisions leave the values unchanged. Any type
	/// not listed gets 0 minutes.
	/// </summary>
	private static int ChooseDurationForSaleType (SaleType saleType)
	{
		int devTime = 1;

        switch (saleType)
        {
            case SaleType.TimedSale2_Tournament:
                return (4 * 60) / devTime; // 4 hours
            case SaleType.TimedSale1_Jackpot:
            case SaleType.TimedSale3_DoubleUp:
            case SaleType.TimedSale4_Respin:
            case SaleType.TimedSale5_UnlockMachines:
            case SaleType.TimedSale6_VipFastTrack:
            case SaleType.TimedSale8_2xXP:
            case SaleType.TimedSale9_2xQueensFavorWinning:
                return 60 / devTime; // 1 hour
            case SaleType.TimedSale7_2xChanceToWinJackpot:
            case SaleType.TimedSale10_2xTournamentWinning:
                return 120 / devTime; // 2 hours
            default:
                return 0;
        }
	}

	/// <summary>
	/// Only running sales are written, each encoded separately and then wrapped in a JSON array;
	/// the counters are written as one object. Callers must call PlayerPrefs.Save to write them
	/// out.
	/// </summary>
	private void SaveTimedSales()
	{
		// export state
		List<string> saveLTOs = new List <string>();
		foreach( TimedSale ltoSale in activeTimedSales )
		{ //for each sale
			if( ltoSale.LimitedTimeActive() )
			{ 
				saveLTOs.Add( ltoSale.Encode() );
			}
		}

		PlayerPrefs.SetString(timedSalesKey, Json.Serialize(saveLTOs));
		PlayerPrefs.SetString (timedSalesCounterKey, Json.Serialize (counterTimedSales));
	}

	/// <summary>
	/// Empties the list but keeps the purchase counters.
	/// </summary>
	public void QAHACK_resetAllLTO()
	{
		activeTimedSales = new List<TimedSale>();
		SaveTimedSales ();

		PlayerPrefs.Save ();
	}
}
