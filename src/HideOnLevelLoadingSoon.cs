/*
 * Registers in Start, then deactivates its own GameObject on the OnLevelLoadingSoon notification.
 */
using UnityEngine;

public class HideOnLevelLoadingSoon : MonoBehaviour 
{
	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
	}
	
	void OnLevelLoadingSoon()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
