/*
 * Handles the remove-ads purchase, whose id is read from the app config. On purchase it stores the
 * flag in PlayerPrefs, updates the player record and purchase total, and requests a server data
 * flush. It then saves, raises the static RemoveAdsPurchased event, keeps the store from reopening
 * and shows a thank-you notice. Static helpers expose the stored flag and whether ads should
 * currently be shown.
 */
using UnityEngine;

public class RemoveAdsPurchasedHandler : SpecialPurchaseHandler
{

	public override string PackageId
	{
		get
		{
			return App.Config.Key("noAdsUpgrade");
		}
	}
	public static event System.EventHandler RemoveAdsPurchased;

	public static bool PurchasedRemoveAds
	{
		get
		{
			// The flag is stored as 2 when purchased and 0 otherwise, so only values above 1 count
			// as bought.
			return PlayerPrefs.GetInt(noAdsKey, 0) > 1;
		}
		set
		{
			PlayerPrefs.SetInt(noAdsKey, value ? 2 : 0);
		}
	}

	public static bool PlayerSeesAds
	{
		get
		{
			// No ads are reported before storage exists or while the ADS feature is still locked;
			// otherwise the interstitial setting decides.
			if (App.Storage == null)
			{
				return false;
			}
			if (!FeatureLocker.IsFeatureUnlocked("ADS", 9))
			{
				return false;
			}
			return AdsWrapper.InterstitialAdsEnabled();
		}
	}

	public override void HandlePurchase(ref PurchaseModel purchased) 
	{
		Debug.Log("PURCHASED NO ADS");
		PlayerPrefs.SetInt(noAdsKey, 2);
		PlayerPrefs.Save();
		App.Player.no_ads = 2;
		App.Player.MaxItemPurchased = "removeads1";
		App.Player.TotalPurchase += 2.99f;
		ServerHandler.Instance.RequestDataFlush(false);
		App.Player.SaveState();
		RaiseRemoveAdsPurchased();
		purchased.ShowStoreAfterReceipts = false;
		StoreController.GetInstance().ShowNotification("remove_ads_thank_you", PromptType.OK, true);
	}

	public override bool CanHandlePurchase(string id)
	{
		return id == PackageId;
	}

	#region Internal

	private bool initialized;
	private static string noAdsKey = "player_no_ads";

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}

	private void OnDataReady()
	{
		Initialize();
	}

	private void Initialize()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;
	}

	private void RaiseRemoveAdsPurchased()
	{
		System.EventHandler handler = RemoveAdsPurchased;
		if (handler != null)
		{
			handler(this, System.EventArgs.Empty);
		}
	}

	#endregion
}
