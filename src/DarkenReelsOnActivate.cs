/*
 * Darkens the reels through the WinBoxes singleton while this object is active, undarkening them
 * on disable when the flag is set.
 */
using UnityEngine;

public class DarkenReelsOnActivate : MonoBehaviour
{
	public bool unDarkenOnDeactivate = true;

	private void OnEnable()
	{
		MonoSingleton<WinBoxes>.Instance.DarkenReels();
	}

	private void OnDisable()
	{
		if (unDarkenOnDeactivate)
		{
			MonoSingleton<WinBoxes>.Instance.Undarken();
		}
	}
}
