/*
 * Shows the plus-one plugin with the configured market URL whenever the object is enabled;
 * disabling only writes log warnings.
 */
using UnityEngine;

public class OnEnableShowGooglePlusOne : MonoBehaviour {

	private void OnEnable() {
		Debug.LogWarning("*********************");
		Debug.LogWarning("Show Google Plus One");
		GooglePlusOnePlugin.Show(App.Config.Key("marketUrl"));
	}

	private void OnDisable() {
		Debug.LogWarning("*********************");
		Debug.LogWarning("Stop Showing Google Plus One");
	}
}
