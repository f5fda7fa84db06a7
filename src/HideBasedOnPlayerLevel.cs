/*
 * At Start, deactivates this object when the player's level falls outside hideIfBelowLevel to
 * hideIfAboveLevel, both bounds inclusive. With the defaults, level 1 hides while levels 2 through
 * 9999 stay visible.
 */
using UnityEngine;

public class HideBasedOnPlayerLevel : MonoBehaviour 
{
	private bool ranOnce = false;

	public int hideIfBelowLevel = 2;
	public int hideIfAboveLevel = 9999;
	
	//----------------------------------
	
	void Start () 
	{
		if (ranOnce)
		{
			return;
		}

		ranOnce = true;

		if (App.Player.level < hideIfBelowLevel)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (App.Player.level > hideIfAboveLevel)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	//----------------------------------
}
