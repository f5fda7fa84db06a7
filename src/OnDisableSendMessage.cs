/*
 * When disabled, sends the named message to the target object and logs each send; no receiver is
 * required.
 */
using UnityEngine;

public class OnDisableSendMessage : MonoBehaviour {

	public GameObject go;
	public string function;

	void OnDisable () {
		Debug.Log("MESSAGE SENT");
		go.SendMessage(function, SendMessageOptions.DontRequireReceiver);
	}
}
