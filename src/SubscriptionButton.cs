/*
 * Drives the store's subscription button. It destroys itself when subscriptions are switched off;
 * otherwise it re-checks the subscription once every 30 frames. With no subscription it shows a
 * subscribe prompt and enables the click collider. With a subscription it disables the collider
 * and shows the next collect time, seven days after the last collection, in local time. A click
 * opens the subscription window only while no subscription exists.
 */
using UnityEngine;
using System;

public class SubscriptionButton : MonoBehaviour
{
    #region Private Properties

    private const int secondsToSkip = 300;
    private const int framesToSkip = 30;

    [SerializeField]
    private UILabel countdownLabel;
    [SerializeField]
    private GameObject buttonContainer;

    private bool collecting;
    private int currentFrame;
    private DateTime lastCheckIn = DateTime.UtcNow;
    /// <summary>
    /// Remembers the collider state, so DisableCollider touches the component only once until
    /// CheckIn re-enables it.
    /// </summary>
    private bool colliderDisabled = false;

    #endregion
    #region Monobehaviour

    void Awake()
    {
    }

    void Start()
    {
        if (!App.StoreConfig.SubscriptionsEnabled)
        {
            NGUITools.Destroy(gameObject);
            return;
        }
        CheckIn();
    }

    void CheckIn()
    {
        lastCheckIn = DateTime.UtcNow;
        if (SubscriptionHandler.Instance.CurrentSubscription == null)
        {
            countdownLabel.text = Localization.Localize("SUBSCRIBE \nAND SAVE!", "SUBSCRIBE\nAND SAVE!");
            ShowButton(true);
            buttonContainer.GetComponent<Collider>().enabled = true;
            colliderDisabled = false;
        }
        else {
            UpdateCountdown();
        }
    }
    void Update()
    {
        currentFrame ++;
        // Resetting the counter to zero after each check makes CheckIn run exactly once every 30
        // frames.
        if (currentFrame % framesToSkip == 0)
        {
            CheckIn();
            currentFrame = 0;
        }
    }

    void UpdateCountdown() {

        if (!countdownLabel)
        {
            return;
        }

        DisableCollider();

        DateTime initial = SubscriptionHandler.Instance.CurrentSubscription.LastCollected.AddDays(7);
        // LastCollected is held in UTC, so converting first makes the weekday and hour match the
        // player's clock; "htt" then gives, for example, 3PM for 15:00.
        initial = initial.ToLocalTime();

        countdownLabel.text = string.Format(Localization.Localize("subscription_at", "Subscription\n{0} at {1}"),
                                            Localization.Localize(initial.DayOfWeek.ToString(), string.Empty),
                                            initial.ToString("htt"));
    }

    void OnClick() {
        if (SubscriptionHandler.Instance.CurrentSubscription == null)
        {
            ConnectionlessPopupManager.EnableWindow<SubscriptionWindow>(128, true);

            StoreViewUI.GetInstance().CloseStore();
        }
    }

    private void DisableCollider()
    {
        if (colliderDisabled)
        {
            return;
        }

        buttonContainer.GetComponent<Collider>().enabled = false;
        colliderDisabled = true;
    }

    private void ShowButton(bool bStatus)
    {
        NGUITools.SetActive(buttonContainer, bStatus);
    }

    #endregion
}
