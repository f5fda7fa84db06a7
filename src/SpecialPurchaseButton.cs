/*
 * Button that starts a purchase of its serialized package name when clicked.
 */
using UnityEngine;

public class SpecialPurchaseButton : MonoBehaviour {
	[SerializeField]
	string PackageName = "jewel_crush_no_ads";

	private void OnClick()
	{
		doPurchase();
	}
	
	private void doPurchase()
	{
		App.Purchases.Purchase(PackageName);
	}
}
