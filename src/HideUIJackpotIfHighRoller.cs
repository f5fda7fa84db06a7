/*
 * Keeps the UIJackpot on this object hidden while high-roller mode is on, and reapplies this in
 * Awake, OnEnable, Start and on each OnHighRollerChange notification.
 */
using UnityEngine;

[RequireComponent(typeof(UIJackpot))]
public class HideUIJackpotIfHighRoller : MonoBehaviour {

	private UIJackpot uiJackpot;

	private UIJackpot UiJackpot {
		get {
			if (null == uiJackpot) {
				uiJackpot = this.gameObject.GetComponent<UIJackpot>();
			}
			return uiJackpot;
		}
	}

	private void OnEnable() {
		// UIJackpot.Show does nothing while it has no jackpot or the state is unchanged, so
		// repeated calls change nothing.
		Show(!HighRollerManager.isEnabled, 0);
	}

	private void Awake() {
		Show(!HighRollerManager.isEnabled, 0);
	}

	private void Start() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHighRollerChange");
		Show( !HighRollerManager.isEnabled, 0);
	}

	public void OnHighRollerChange() {
		Show( !HighRollerManager.isEnabled, 0);
	}

	private void Show(bool state, float delay) {
		UiJackpot.Show(state, delay);
	}
}
