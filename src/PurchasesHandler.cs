/*
 * The game's purchase front (App.Purchases). Purchase asks the native billing plugin for a package
 * and answers through the listeners the game registers. A failure reaches the failed listeners,
 * SpecialPurchasesManager (Unity message OnPurchaseFailed), SpecialPurchaseManager.ErrorInPurchase
 * and, for a multiplier-wheel purchase, MultiplierWheelPurchaseHandler. A completed purchase is
 * granted from the package table, passed through the sale, VIP, scratch card, clubs, chain bonus,
 * timed sale, multiplier wheel, daily goal and tracking handlers, recorded on the player and shown
 * by StoreController. Subscriptions go to the subscription listeners. Credits granted here are not
 * counted as free credits (Player.invalidTrackPoints names this class).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Billing;

public class PurchasesHandler
{
	private List<Action<NativePurchase>> completedListeners = new List<Action<NativePurchase>>();
	private List<Action<NativePurchase>> failedListeners = new List<Action<NativePurchase>>();
	private List<Action<NativePurchase>> subscriptionListeners = new List<Action<NativePurchase>>();

	private PurchaseModel pendingPurchase;

	public PurchasePoints CurrentPurchasePoint { get; set; }

	public PurchasesHandler()
	{
		CurrentPurchasePoint = PurchasePoints.Store_Lobby_Button;
	}

	public static float GetPriceByPackageId(string packageId)
	{
		return PackagesManager.GetPackageById(packageId).getFloat("sale_price", 0f);
	}

	#region Listeners
	public void addPurchaseListener(Action<NativePurchase> onCompleted, Action<NativePurchase> onFailed)
	{
		if (onCompleted != null && !completedListeners.Contains(onCompleted))
		{
			completedListeners.Add(onCompleted);
		}
		if (onFailed != null && !failedListeners.Contains(onFailed))
		{
			failedListeners.Add(onFailed);
		}
	}

	public void RemovePurchaseListeners(Action<NativePurchase> onCompleted, Action<NativePurchase> onFailed)
	{
		completedListeners.Remove(onCompleted);
		failedListeners.Remove(onFailed);
	}

	public void addSubscriptionListener(Action<NativePurchase> onSubscribed)
	{
		if (onSubscribed != null && !subscriptionListeners.Contains(onSubscribed))
		{
			subscriptionListeners.Add(onSubscribed);
		}
	}
	#endregion

	#region API
	public void Purchase(string packageId)
	{
		PurchaseModel purchase = new PurchaseModel();
		purchase.Id = packageId;
		Purchase(purchase);
	}

	public void Purchase(PurchaseModel purchase)
	{
		if (purchase == null || string.IsNullOrEmpty(purchase.Id))
		{
			Debug.LogWarning("PurchasesHandler.Purchase(). No package id given.");
			PurchaseFailed(string.Empty, NativePurchaseErrorCode.Unknown.ToString());
			return;
		}

		FillFromPackage(purchase);
		pendingPurchase = purchase;

		NotificationCenter.DefaultCenter.PostNotification(null, "OnPurchaseIntent");
		App.Tracker.track(Events.PURCHASE_INTENT, new Dictionary<string, object> { { "package", purchase.Id } }, true);

		StoreBilling.Purchase(purchase.Id, PurchaseCompleted, PurchaseFailed);
	}

	/// <summary>
	/// The subscription the store reports as active, or null.
	/// </summary>
	public NativePurchase GetActiveSubscription()
	{
		string sku = StoreBilling.GetActiveSubscriptionSku();
		if (string.IsNullOrEmpty(sku))
		{
			return null;
		}
		return new NativePurchase(sku, null, null);
	}

	/// <summary>
	/// Asks the store for earlier purchases that are still owned (the remove-ads upgrade) and hands
	/// each one to SpecialPurchaseManager again; nothing is charged or counted twice. With none, the
	/// player is told so.
	/// </summary>
	public void RestorePreviousPurchases()
	{
		StoreBilling.RestorePurchases(OnPurchasesRestored);
	}
	#endregion

	#region Billing callbacks
	private void OnPurchasesRestored(List<string> skus)
	{
		Debug.Log("PurchasesHandler. Restored purchases: " + skus.Count);
		if (skus.Count == 0)
		{
			StoreController.GetInstance().ShowNotification("No purchases to restore", PromptType.OK, false);
		}
		foreach (string sku in skus)
		{
			PurchaseModel purchase = new PurchaseModel();
			purchase.Id = sku;
			purchase.ShowStoreAfterReceipts = false;
			if (MonoSingleton<SpecialPurchaseManager>.Instance != null)
			{
				MonoSingleton<SpecialPurchaseManager>.Instance.HandlePurchased(ref purchase);
			}
		}
	}

	private void PurchaseFailed(string sku, string reason)
	{
		Debug.Log("PurchasesHandler. Purchase of " + sku + " failed: " + reason);

		NativePurchase nativePurchase = new NativePurchase(sku, null, null);
		nativePurchase.ErrorCode = ParseErrorCode(reason);

		PurchaseModel failed = pendingPurchase;
		pendingPurchase = null;

		foreach (Action<NativePurchase> listener in failedListeners.ToArray())
		{
			listener(nativePurchase);
		}

		SpecialPurchasesManager specialPurchasesManager = UnityEngine.Object.FindObjectOfType(typeof(SpecialPurchasesManager)) as SpecialPurchasesManager;
		if (specialPurchasesManager != null)
		{
			specialPurchasesManager.SendMessage("OnPurchaseFailed", reason, SendMessageOptions.DontRequireReceiver);
		}

		if (MonoSingleton<SpecialPurchaseManager>.Instance != null)
		{
			MonoSingleton<SpecialPurchaseManager>.Instance.ErrorInPurchase(reason);
		}

		if (failed != null && failed.PurchaseSource == PurchaseFeatureSource.Multiplier_Wheel)
		{
			MultiplierWheelPurchaseHandler.Instance.HandlePurchaseFailed();
		}
	}

	private void PurchaseCompleted(string sku, string token, string packageName)
	{
		NativePurchase nativePurchase = new NativePurchase(sku, token, packageName);

		if (sku == App.StoreConfig.subscription)
		{
			pendingPurchase = null;
			foreach (Action<NativePurchase> listener in subscriptionListeners.ToArray())
			{
				listener(nativePurchase);
			}
			return;
		}

		PurchaseModel purchase = pendingPurchase;
		pendingPurchase = null;
		if (purchase == null || purchase.Id != sku)
		{
			purchase = new PurchaseModel();
			purchase.Id = sku;
			FillFromPackage(purchase);
		}

		GrantPurchase(ref purchase);

		VipHandler.Instance.ProcessPurchase(ref purchase);
		RegisterPurchase(purchase);
		ScratchCardHandler.Instance.ProcessPurchase(ref purchase);
		ClubsBonusHandler.Instance.ProcessPurchase(ref purchase);
		ChainBonusHandler.Instance.ProcessPurchase(ref purchase);
		TimedSalesHandler.Instance.ProcessPurchase(ref purchase, ref nativePurchase);
		MultiplierWheelPurchaseHandler.Instance.ProcessPurchase(ref purchase);
		DailyGoalsManager.ProcessPurchase(ref purchase);
		TrackingHandler.Instance.ProcessPurchase(purchase, nativePurchase);

		App.Player.SaveState();

		foreach (Action<NativePurchase> listener in completedListeners.ToArray())
		{
			listener(nativePurchase);
		}
		NotificationCenter.DefaultCenter.PostNotification(null, "OnPurchaseCompleted");

		StoreController.HandlePurchased(purchase);
	}
	#endregion

	#region Internal
	/// <summary>
	/// Gives the player what the package grants, by its kind: a sale, a bundle, plain goods, or a
	/// special package handled by SpecialPurchaseManager.
	/// </summary>
	private void GrantPurchase(ref PurchaseModel purchase)
	{
		if (App.StoreConfig.GetSalesIds().Contains(purchase.Id))
		{
			purchase.PurchaseType = Consumable.sale;
			SalesHandler.Instance.ProcessPurchase(ref purchase);
			return;
		}

		switch (PackagesManager.GetPackageType(purchase.Id))
		{
		case DefaultHandler.BUNDLES:
			BundlesHandler.Instance.ProcessPurchase(ref purchase);
			break;
		case DefaultHandler.CREDITS:
		case DefaultHandler.KEYS:
		case DefaultHandler.POWERUPS:
		case DefaultHandler.EGGS:
		case DefaultHandler.POWERSPINS:
			App.Player.AddCredits(purchase.Credits);
			App.Player.Properties.keys += (int)purchase.Keys;
			if (purchase.Powerups > 0)
			{
				App.Player.Properties.PurchasedPowerups((int)purchase.Powerups);
			}
			break;
		default:
			purchase.PurchaseType = Consumable.special;
			if (MonoSingleton<SpecialPurchaseManager>.Instance != null)
			{
				MonoSingleton<SpecialPurchaseManager>.Instance.HandlePurchased(ref purchase);
			}
			break;
		}
	}

	private void RegisterPurchase(PurchaseModel purchase)
	{
		Player player = App.Player;
		string previousMaxPurchase = player.MaxItemPurchased;
		player.MaxItemPurchased = purchase.Id;
		player.last_purchase = DateTime.UtcNow;
		player.TotalPurchase += purchase.SalePrice;
		player.TotalRevenue += (int)(purchase.SalePrice * 100);
		player.LastPurchasePrice = purchase.SalePrice;
		player.NumPurchase++;

		if (string.IsNullOrEmpty(previousMaxPurchase))
		{
			player.SamePurchases = true;
		}
		else if (previousMaxPurchase != player.MaxItemPurchased)
		{
			player.SamePurchases = false;
		}
	}

	/// <summary>
	/// Copies the kind, prices and amounts of the package with the purchase's id onto it; prices
	/// already set are kept.
	/// </summary>
	private static void FillFromPackage(PurchaseModel purchase)
	{
		PurchaseModel package = StoreController.FindPackageById(purchase.Id);
		if (package == null)
		{
			return;
		}
		purchase.PurchaseType = package.PurchaseType;
		purchase.DefaultPackage = package.DefaultPackage;
		if (purchase.SalePrice == 0f)
		{
			purchase.SalePrice = package.SalePrice;
		}
		if (purchase.FalsePrice == 0f)
		{
			purchase.FalsePrice = package.FalsePrice;
		}
		if (purchase.Amount == 0m && purchase.PurchaseType != Consumable.bundles)
		{
			purchase.Credits = package.Credits;
			purchase.Keys = package.Keys;
			purchase.Eggs = package.Eggs;
			purchase.Powerups = package.Powerups;
			purchase.Powerspins = package.Powerspins;
		}
	}

	private static NativePurchaseErrorCode ParseErrorCode(string reason)
	{
		try
		{
			return (NativePurchaseErrorCode)Enum.Parse(typeof(NativePurchaseErrorCode), reason);
		}
		catch (Exception)
		{
			return NativePurchaseErrorCode.Unknown;
		}
	}
	#endregion
}
