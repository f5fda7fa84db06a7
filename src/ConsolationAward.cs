/*
 * Records a consolation credit amount after each successful purchase and later shows it in a popup
 * to players the VIP manager marks as whales. After OnDataReady, Initialize registers the purchase
 * callbacks once. PurchaseSuccess stores a quarter of the last purchase's credits in PlayerPrefs,
 * keeping the larger of the old and new values. GetReadyToGrantLowCreditAward arms a static flag
 * that the next OnSpinEnded consumes by calling TryShowConsolation, which shows the popup and
 * zeroes the stored amount.
 */
using static App;
using UnityEngine;
using System;

public class ConsolationAward : MonoBehaviour {

	/// <summary>
	/// Static so that arming it from the static GetReadyToGrantLowCreditAward is seen by the
	/// instance that receives OnSpinEnded.
	/// </summary>
	static bool waitingToShowAtSpinEnd = false;

	/// <summary>
	/// Keeps a repeated OnDataReady from registering the purchase listeners twice.
	/// </summary>
	bool isInitialized = false;

	private static float EstimatedCreditsPurchased
	{
		get
		{
			return App.Player.TotalPurchase * PackagesManager.GetAmountPerUnitSpent();
		}
	}

	/// <summary>
	/// Persisted under "locred_award", so a pending award survives restarts; it reads 0 when never
	/// set.
	/// </summary>
	private static float StoredLowCreditsAward
	{
		get
		{
			return PlayerPrefs.GetFloat("locred_award", 0);
		}
		set
		{
			PlayerPrefs.SetFloat("locred_award", value);
		}
	}

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		// The spin-end observer is only added when no OOCFlow instance exists at Awake; otherwise
		// an armed award is shown only through a direct TryShowConsolation call.
		if (OOCFlow.Instance == null)
    		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
    }

    private void OnDataReady()
    {
		Initialize();
    }

    private void Initialize()
    {
        if (isInitialized)
            return;

        App.Purchases.addPurchaseListener(PurchaseSuccess, PurchaseFailed);

        isInitialized = true;
    }

    private void PurchaseSuccess(NativePurchase purchaseSuccess)
    {
		string sku = purchaseSuccess.Sku;
        // The amount comes from the most recent purchase StoreController finds, not from the
        // callback's sku; with no record, nothing is stored.
        var lastPurchase = StoreController.FindLastPurchase();
        if (lastPurchase == null)
            return;

        // Clamped to int.MaxValue before the cast, so an oversized credit count cannot wrap to a
        // negative int.
        int credits = (int)Math.Min(lastPurchase.Credits, int.MaxValue);
        // Example: 4000 credits gives an award of 1000.
        float awardAmount = credits * 0.25f;
		// The stored value only ever rises here: with 1000 stored, a later award of 600 leaves
		// 1000 in place until it is shown.
		if (StoredLowCreditsAward < awardAmount)
			StoredLowCreditsAward = awardAmount;
    }

    private void PurchaseFailed(NativePurchase purchaseFailed)
    {
        
    }

	public static bool GetReadyToGrantLowCreditAward()
	{
		if (StoredLowCreditsAward <= 0)
			return false;
	
		waitingToShowAtSpinEnd = true;
		return true;
	}

	private void OnSpinEnded(Notification notification)
	{
		if (!waitingToShowAtSpinEnd)
			return;
	
		TryShowConsolation();
		// Cleared even when TryShowConsolation returns false, for example for a non-whale, so the
		// stored amount stays but the flag must be armed again.
		waitingToShowAtSpinEnd = false;
	}

	public static bool TryShowConsolation()
	{
        if (!VipRecognitionManager.PlayerIsWhale)
			return false;
	
		if (StoredLowCreditsAward <= 0)
			return false;

		// The int cast drops the fraction, so 262.5 is shown as 262.
		ConnectionlessPopupManager.GetWindow<ConsolationAwardPopup>().Show((int)StoredLowCreditsAward);
		StoredLowCreditsAward = 0;
		return true;
	}

    private void OnDestroy()
    {
        if (App.Purchases == null)
            return;
        
        App.Purchases.RemovePurchaseListeners(PurchaseSuccess, PurchaseFailed);
    }
}
