/*
 * Turns local notifications on or off for the type chosen in the inspector; the ALL type uses the
 * plugin's global enable and disable calls instead of the per-type ones.
 */
using UnityEngine;
using pririto.plugins;

public class PushNotifier : MonoBehaviour {

	[SerializeField]
	public NotificationType PushType;

	public void NotifyOn(){
		if(PushType==NotificationType.ALL){
			LocalNotificationsPlugin.EnableNotifications();
		}else{
			LocalNotificationsPlugin.EnableNotification(PushType);
		}
	}

	public void NotifyOff(){
		if(PushType==NotificationType.ALL){
			LocalNotificationsPlugin.DisableNotifications();
		}else{
			LocalNotificationsPlugin.DisableNotification(PushType);
		}
	}
}
