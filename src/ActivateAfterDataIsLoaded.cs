/*
 * Activates enableGameObject when an OnDataReady notification arrives; Awake registers for that
 * notification.
 */
using UnityEngine;

public class ActivateAfterDataIsLoaded : MonoBehaviour {
	
	public GameObject enableGameObject;
	
	void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}
	
    void OnDataReady(Notification notification) {
		NGUITools.SetActive(enableGameObject, true);
    }
}
