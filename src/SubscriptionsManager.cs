/*
 * Keeps subscription collection going. On start it destroys itself when subscriptions are
 * disabled; otherwise it checks in and asks the server to collect if a subscription exists.
 * Resuming the app after more than 300 seconds checks in again. The collecting flag blocks repeat
 * requests until AnimateCollectSubscription shows the banner and clears it, then posts
 * UpdatePlayerStats a second later.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SubscriptionsManager : MonoSingletonSelfGenerating<SubscriptionsManager>
{

    [SerializeField] private SubscriptionBanner OnCollectBanner;

    private DateTime lastCheckIn;

    private bool collecting;

    /// <summary>
    /// Seconds that must pass since the last check-in before a resume triggers another one.
    /// </summary>
    private int secondsToSkip = 300;

    void Start()
    {
        if (!App.StoreConfig.SubscriptionsEnabled)
        {
            NGUITools.Destroy(gameObject);
            return;
        }
        CheckIn();
    }

    public void PurchaseSubscription()
    {
        StartCoroutine(Purchase());
    }

    private void CheckIn()
    {
        lastCheckIn = DateTime.UtcNow;
        if (SubscriptionHandler.Instance.CurrentSubscription != null)
        {
            DoCollect();
        }
    }

    void DoCollect()
    {
        if (collecting) { return; }

        collecting = true;
        Debug.Log("SubscriptionsManager. Attempting to Collect, since enough time has passed.");
        SubscriptionHandler.Instance.CollectWithServer();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        bool resumeApp = !pauseStatus;
        if (resumeApp)
        {
            if ((DateTime.UtcNow - lastCheckIn).TotalSeconds > secondsToSkip)
            {
                CheckIn();
            }
        }
    }

    IEnumerator Purchase()
    {
        // Defers the store purchase to the end of the current frame.
        yield return new WaitForEndOfFrame();
		App.Purchases.Purchase(App.StoreConfig.subscription);
    }

	public void AnimateCollectSubscription(decimal amountToCollect)
	{
		if (OnCollectBanner)
		{
			OnCollectBanner.SetQuantity(amountToCollect);
			NGUITools.SetActive(OnCollectBanner.gameObject, true);
		} 
		else
		{
			Debug.LogWarning("SubscriptionManager. No banner to show!");
		}
		collecting = false;
		// Resetting the time here makes the 300-second resume window count from this collection.
		lastCheckIn = DateTime.UtcNow;
		StartCoroutine(DisplayCoinsCollected());
	}

	IEnumerator DisplayCoinsCollected()
	{
		yield return new WaitForSeconds(1f);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
}
