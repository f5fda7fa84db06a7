/*
 * On OnDataReady, shows or hides the child by video reward availability, but only once the VIDEO
 * BUTTON feature is unlocked (default level 5).
 */
using UnityEngine;

public class EnableBasedOnVideosAvailable : MonoBehaviour {

	[SerializeField] private GameObject childToEnableDisable;

	private void Awake () {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}
	
	private void OnDataReady() {
		if (FeatureLocker.IsFeatureUnlocked("VIDEO BUTTON", 5)) {
			NGUITools.SetActive(childToEnableDisable, AdsWrapper.VideoRewardsAvailable());
		}
	}
}
