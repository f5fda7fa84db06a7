/*
 * Tells a player that a machine opens early for VIPs of a higher level. The lobby sets the machine
 * picture, its logo and the border colour before showing it; Close hides it.
 */
using UnityEngine;

public class VIPEarlyAccessInfoWindow : ConnectionlessPopupSingleton<VIPEarlyAccessInfoWindow>
{
	public UIWidget borderColor;
	public UISprite machineSprite;
	public UISprite logoSprite;

	public void OnClosePressed()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
