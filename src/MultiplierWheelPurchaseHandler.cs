/*
 * Routes multiplier wheel store purchases. Purchase tags a request with the Multiplier_Wheel
 * source, and ProcessPurchase reacts only to that source: it skips the store, fast-tracks
 * receipts, and reports the sale price to the wheel window.
 */
using UnityEngine;

public class MultiplierWheelPurchaseHandler : DefaultHandler
{
	private static MultiplierWheelPurchaseHandler _instance;

	public static MultiplierWheelPurchaseHandler Instance
	{
		get
		{
			// Lazily creates its own GameObject; Awake on the new component then assigns
			// _instance.
			if (_instance == null)
			{
				GameObject gameObject = new GameObject("MultiplierWheelPurchaseHandler");
				_instance = gameObject.AddComponent<MultiplierWheelPurchaseHandler>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// Detached to the scene root because DontDestroyOnLoad only keeps root objects across
		// scene loads.
		base.gameObject.transform.parent = null;
		Object.DontDestroyOnLoad(base.gameObject);
		_instance = this;
	}

	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		if (currentPurchase.PurchaseSource == PurchaseFeatureSource.Multiplier_Wheel)
		{
			currentPurchase.ShowStoreAfterReceipts = false;
			currentPurchase.FastTrackReceipts = true;
			MultiplierWheelWindow.HandlePurchased(currentPurchase.SalePrice);
		}
	}

	public void HandlePurchaseFailed()
	{
		MultiplierWheelWindow.HandlePurchaseFailed();
	}

	public void Purchase(string storePackageID)
	{
		PurchaseModel purchaseModel = new PurchaseModel();
		purchaseModel.Id = storePackageID;
		purchaseModel.PurchaseSource = PurchaseFeatureSource.Multiplier_Wheel;
		App.Purchases.Purchase(purchaseModel);
	}
}
