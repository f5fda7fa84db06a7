/*
 * The out-of-credits flow, present only in scenes that place it (without it the game shows its
 * OutOfCreditsMessage instead). Show starts the flow with the network bonus prompt; when the
 * prompt closes DisplayAd tries an interstitial, and as none is ever available the flow ends in
 * the credits store. CancelFlow stops it (the player went for the network bonus instead).
 */
using UnityEngine;

public class OOCFlow : MonoBehaviour
{
	public GameObject networkBonusPrompt;

	private bool flowActive;

	private static OOCFlow _instance;

	public static OOCFlow Instance
	{
		get
		{
			if (_instance == null)
			{
				return null;
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	public static void Show()
	{
		if (Instance == null)
		{
			return;
		}
		Instance.StartFlow();
	}

	private void StartFlow()
	{
		flowActive = true;
		if (networkBonusPrompt != null)
		{
			NGUITools.SetActive(networkBonusPrompt, true);
		}
		else
		{
			DisplayAd();
		}
	}

	public void DisplayAd()
	{
		if (!flowActive)
		{
			return;
		}
		flowActive = false;
		if (AdsWrapper.InterstitialOOCEnabled())
		{
			Debug.Log("OOCFlow.DisplayAd(): no interstitial available");
		}
		StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
	}

	public void CancelFlow()
	{
		flowActive = false;
	}
}
