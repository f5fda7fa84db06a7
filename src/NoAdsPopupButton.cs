/*
 * When clicked, starts a store purchase for the product id read from the config key noAdsUpgrade.
 */
using UnityEngine;

public class NoAdsPopupButton : MonoBehaviour {
	
	
	private void OnClick()
	{
		App.Purchases.Purchase(App.Config.Key("noAdsUpgrade"));
	}
}
