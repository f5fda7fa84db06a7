/*
 * Holds the popup queue while the big-win ("DalneVex") effect plays: once enabled, it turns itself
 * off as soon as the DalneVexEffect window is no longer active.
 */
using UnityEngine;

public class WaitForDalneVexComplete : MonoBehaviour
{
	private void Update()
	{
		DalneVexEffect effect = ConnectionlessPopupManager.GetWindow<DalneVexEffect>();
		if (effect == null || !effect.gameObject.activeInHierarchy)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
