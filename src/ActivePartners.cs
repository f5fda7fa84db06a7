/*
 * Mirrors this object's enabled state onto each non-null partner GameObject when OnEnable or
 * OnDisable fires, gated by the enable and disable flags and inverted when useOppositeStates is
 * set.
 */
using UnityEngine;

public class ActivePartners: MonoBehaviour {
	public bool useOppositeStates = false;
	public bool enable = true;
	public bool disable = true;
	
	public GameObject[] partners = new GameObject[0];

	void OnEnable () {
		if(enable) {
			this.ActivatePartners(true);
		}
	}

	void OnDisable () {
		if(disable) {
			this.ActivatePartners(false);
		}
	}
	
	void ActivatePartners (bool isActive) {
		if (partners.Length > 0) {
			for (int i = 0; i < partners.Length; i++) {
			if (partners [i] != null) {
					partners [i].SetActive (useOppositeStates ? !isActive : isActive);
				}
			}
		}
	}
}
