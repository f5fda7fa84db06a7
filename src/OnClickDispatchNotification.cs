/*
 * Posts a notification with the configured name through the default notification center whenever
 * clicked.
 */
using UnityEngine;

public class OnClickDispatchNotification : MonoBehaviour {

	[SerializeField]
	private string notificationName;
	
	public void OnClick () {
		NotificationCenter.DefaultCenter.PostNotification( this, notificationName );
	}
}
