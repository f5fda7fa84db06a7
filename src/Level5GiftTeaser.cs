/*
 * Deactivates its GameObject when OnFinished is called.
 */
using UnityEngine;

public class Level5GiftTeaser : MonoBehaviour 
{
	void OnFinished()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
