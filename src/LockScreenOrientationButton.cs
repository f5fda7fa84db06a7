/*
 * On click, pins the screen orientation. While the saved layout is portrait, it switches to
 * landscape-left and the landscape layout; otherwise the current landscape side is kept as the
 * fixed orientation.
 */
using UnityEngine;

public class LockScreenOrientationButton : MonoBehaviour {
	[SerializeField] private bool unlockInstead = false;
	private static ScreenOrientation previousOrientation;

	private void OnClick() {
		// Without a layout manager instance, the click does nothing.
		if (null == UISavedLayoutsManager.Instance) {
			return;
		}
		if (!unlockInstead) {
			previousOrientation = Screen.orientation;
		}
		if (unlockInstead) {
			Screen.orientation = previousOrientation;
		}
		else if (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			UISavedLayoutsManager.Instance.ToggleLayouts(UISavedLayoutType.Landscape);
		}
		else if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Screen.orientation == ScreenOrientation.LandscapeRight) {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
}
