/*
 * Posts an UpdatePlayerStats notification, with no sender, each time this component is disabled.
 */
using UnityEngine;

public class OnDisableUpdatePlayerStats : MonoBehaviour {
	
	void OnDisable()
	{
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
	}
}
