/*
 * Purchase handler that has no package id and never claims a purchase. It only reacts to failures,
 * by showing its configured purchase-failed window through the window manager.
 */
using UnityEngine;

public class GeneralPurchaseFailedHandler : SpecialPurchaseHandler
{
	public override string PackageId
	{
		get
		{
			return null;
		}
	}

	[SerializeField]
	private GameObject _purchaseFailedWindow;
	public override void HandlePurchase(ref PurchaseModel purchased)
	{
	}

	public override void HandlePurchaseFailed()
	{
		OtherWindowsManager.Instance.ShowWindow(_purchaseFailedWindow);
	}

	public override bool CanHandlePurchase(string id)
	{
		return false;
	}
}
