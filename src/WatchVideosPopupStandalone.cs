/*
 * Offers a reward for watching a video. The watch button shows only while a video reward is
 * available (AdsWrapper), otherwise the "no videos" message; Close hides the popup and drops the
 * pending reward callback.
 */
using UnityEngine;

public class WatchVideosPopupStandalone : MonoBehaviour
{
	public GameObject watchButton;
	public GameObject noVideosMessage;

	private void OnEnable()
	{
		bool available = AdsWrapper.VideoRewardsAvailable();
		if (watchButton != null)
		{
			NGUITools.SetActive(watchButton, available);
		}
		if (noVideosMessage != null)
		{
			NGUITools.SetActive(noVideosMessage, !available);
		}
	}

	public void OnClosePressed()
	{
		AdsWrapper.RewardedVideosCallback = null;
		NGUITools.SetActive(gameObject, false);
	}
}
