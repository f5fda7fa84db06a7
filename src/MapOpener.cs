/*
 * Enabling this window makes MapHandler open the map with character movement.
 */
using UnityEngine;

public class MapOpener : MonoBehaviour 
{
	private void OnEnable()
	{
		MapHandler.Instance.OpenMap();
	}
}
