/*
 * Posts an UpdatePlayerStats notification through the default NotificationCenter whenever this
 * component is disabled.
 */
using UnityEngine;

public class OnDisableRefreshKeys : MonoBehaviour
{
	void OnDisable()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
}
