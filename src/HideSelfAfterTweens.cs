/*
 * Each time this object is enabled, deactivates a target after as long as the longest tween under
 * it; close hides the target at once.
 */
using UnityEngine;

public class HideSelfAfterTweens : MonoBehaviour {
	[Tooltip("If null, this is gameObject")][SerializeField]
	private GameObject objectToDisable;

	[HideInInspector]
	public float duration = 1f;

	public void Awake() {
		UITweener[] uiTweeners = transform.GetComponentsInChildren<UITweener>();
		for ( int i = 0; i< uiTweeners.Length; i++ ) {
			// Duration only grows from its starting 1 second, so if every tween is shorter the
			// target still waits one second.
			if ( uiTweeners[i].duration > duration ) {
				duration = uiTweeners[i].duration;
			}
		}

		if (null == objectToDisable) {
			objectToDisable = this.gameObject;
		}
	}

	public void OnEnable() {
		CancelInvoke();
		Invoke("HideSelf", duration);
	}

	private void HideSelf() {
		NGUITools.SetActive(objectToDisable, false);
	}

	public void close()
	{
		NGUITools.SetActive(this.objectToDisable,false);
	}
}
