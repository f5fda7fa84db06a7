/*
 * Alternates an upsell panel between a purchase group and a video-reward group. Awake finds the
 * purchase group among the children and instantiates the video prefab as a child once. Each enable
 * then picks a group from a persisted open counter.
 */
using UnityEngine;

public class Upsell : MonoBehaviour {

    [SerializeField]
    GameObject EarnMoreVideosPrefab;
    GameObject OmniPurchaseGroup;
    GameObject EarnMoreVideosGroup;

    bool hasInitialized = false;
    bool isSubscribed = false;
    int timesOpened = 0;

    void Awake()
    {

        if(!hasInitialized)
        {

            OmniPurchaseGroup = transform.GetComponentInChildren<ScalePurchaseOnShow>().gameObject;

            EarnMoreVideosGroup = NGUITools.AddChild(gameObject, EarnMoreVideosPrefab);
            // Copies the prefab's local position and scale onto the instance so it keeps the
            // prefab's layout under its new parent.
            EarnMoreVideosGroup.transform.localPosition = EarnMoreVideosPrefab.transform.localPosition;
            EarnMoreVideosGroup.transform.localScale = EarnMoreVideosPrefab.transform.localScale;

            hasInitialized = true;
        }
    }

	void OnEnable () {
        Debug.Log(hasInitialized);
        if(hasInitialized)
        {
            ShowUpsell();
        }
	}

    void ShowUpsell()
    {
        timesOpened = PlayerPrefs.GetInt("times_looked_at_upsell", 0);

        // Even counts show videos when rewards are available. For example, a stored 0 shows videos
        // and saves 1, then 1 shows the purchase group and saves 2; without rewards the counter
        // still advances.
        if (timesOpened % 2 == 0 && AdsWrapper.VideoRewardsAvailable()) //every second time
        {
            ShowEarnMoreVideos();
        }
        else
        {
            ShowOmniPurchase();
        }

        timesOpened++;
        PlayerPrefs.SetInt("times_looked_at_upsell", timesOpened);
    }

    void HandleSocialReceiptInviteSucceeded(object sender, System.EventArgs e)
    {
        ShowUpsell();
    }

    public void ShowOmniPurchase()
    {
        OmniPurchaseGroup.SetActive(true);
        EarnMoreVideosGroup.SetActive(false);
    }

    public void ShowEarnMoreVideos()
    {
        OmniPurchaseGroup.SetActive(false);
        EarnMoreVideosGroup.SetActive(true);

        // Showing videos also stores 2 under player_open_bonus and saves the player state.
        PlayerPrefs.SetInt("player_open_bonus", 2);
        App.Player.SaveState();
    }

}
