/*
 * When enabled, sends the named message to the target object without requiring a receiver.
 */
using UnityEngine;

public class OnEnableSendMessage : MonoBehaviour {

	public GameObject go;
	public string function;

	void OnEnable () {
		go.SendMessage(function, SendMessageOptions.DontRequireReceiver);
	}
}
