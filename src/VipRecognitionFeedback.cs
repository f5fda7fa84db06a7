/*
 * Once data is ready, registers the purchase callbacks once. Each completed purchase opens
 * VipFeedbackPopup when the VIP manager marks the player as a whale and feedback has not been
 * prompted yet. The prompted flag persists in PlayerPrefs as "vip_feedback", and debug only adds
 * warning logs.
 */
using UnityEngine;
using static App;

public class VipRecognitionFeedback : MonoBehaviour
{
	[SerializeField]
	private bool debug = false;

    /// <summary>
    /// Keeps a repeated OnDataReady from registering the listeners twice.
    /// </summary>
    private bool isInitialized = false;

	public static bool HasPromptedFeedback
	{
		get
		{
			// Any stored value of 1 or more counts as prompted; a missing key reads 0.
			return PlayerPrefs.GetInt("vip_feedback", 0) >= 1;
		}
		set
		{
			int intVersion = value ? 1 : 0;
			PlayerPrefs.SetInt("vip_feedback", intVersion);
		}
	}

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    void OnDataReady()
    {
        if (debug)
            Debug.LogWarning("DATA READY");
        Initialize();
    }

    private void Initialize()
    {
        if (isInitialized)
            return;

        App.Purchases.addPurchaseListener(OnPurchaseCompleted, OnPurchaseFailed);
        if (debug)
            Debug.LogWarning("SET PURCHASE CALLBACK");

        isInitialized = true;
    }

    private void OnPurchaseCompleted(NativePurchase purchased)
    {
		string sku = purchased.Sku;
        if (debug)
            Debug.LogWarning("CHEEEEEECK");

        DoCheckFeedback();
    }

	public void OnPurchaseFailed(NativePurchase purchaseFailed)
    {

    }

    private void DoCheckFeedback()
    {
		// Both conditions are checked again at every completed purchase, not once at startup.
		if (VipRecognitionManager.PlayerIsWhale && !HasPromptedFeedback)
        {
            ConnectionlessPopupManager.EnableWindow<VipFeedbackPopup>();
        }
    }
}
