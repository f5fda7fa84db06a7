/*
 * When enabled, sends an OnEnable message to every listed game object in turn.
 */
using UnityEngine;

public class SendOnEnable : MonoBehaviour {
	
	public GameObject[] sendOnEnableTo;
	
	void OnEnable () {
		foreach( GameObject g in sendOnEnableTo) {
			g.SendMessage("OnEnable");
		}
	}
}
