/*
 * Keeps every child tagged AdsState active only while ads can be shown. It re-checks on enable, on
 * resume, on the data-ready and level-up notifications, and when a remove-ads purchase is
 * reported.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SlotsRemoveAdsTagHandler: MonoBehaviour {

	[SerializeField]
	private List<GameObject> RemoveAdsObjects = new List<GameObject>();

	void Awake() {
		// Cleared first because the component also runs in edit mode, where Awake can run again
		// and would otherwise add duplicates.
		RemoveAdsObjects.Clear();    
		
		// Passing true includes inactive children, which matters because CheckActive may already
		// have hidden them.
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		foreach (Transform t in transforms) {
			if (t.tag == "AdsState") {
				RemoveAdsObjects.Add(t.gameObject);
    		}
		}
	}

	void Start() {

		RemoveAdsPurchasedHandler.RemoveAdsPurchased += HandleRemoveAdsPurchased;
	}

	void OnDestroy() {
		
		// The purchase event is static, so unsubscribing keeps it from calling into a destroyed
		// handler.
		RemoveAdsPurchasedHandler.RemoveAdsPurchased -= HandleRemoveAdsPurchased;
	}

	void OnEnable( ) {
		// skip unity reloading inspector stuff.
		if (Application.isPlaying == false) return;

		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");

		CheckActive();
	}

	private void HandleRemoveAdsPurchased(object sender, System.EventArgs e) {

		CheckActive();
	}

    private void OnDataReady(){
		CheckActive();
    }

    private void OnLevelUp(){
		CheckActive();
    }

	void OnApplicationPause( bool pauseStatus ) {
		if((Application.isPlaying == true) && (pauseStatus == false)) {
			CheckActive();
		}
	}

	void OnDisable( ) {
		if (null != NotificationCenter.DefaultCenter) {
			NotificationCenter.DefaultCenter.RemoveObserver(this, "OnDataReady");
			NotificationCenter.DefaultCenter.RemoveObserver(this, "OnLevelUp");
		}
	}

	private void CheckActive() {

		foreach (GameObject item in RemoveAdsObjects) {
			NGUITools.SetActive(item, AdsWrapper.CanShowAds());
		}
	}
}
