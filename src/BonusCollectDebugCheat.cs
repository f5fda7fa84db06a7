/*
 * Button that calls BonusCollect.ResetState when clicked, and disables itself outside the editor.
 */
using UnityEngine;

public class BonusCollectDebugCheat : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (!Application.isEditor) {
			NGUITools.SetActive(this.gameObject, false);
		}
	}
	
	void OnClick () {
		BonusCollect.ResetState();
	}
}
