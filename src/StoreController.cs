/*
 * The store's logic. It turns the package table (PackagesManager) into PurchaseModels and answers
 * the game's questions about them: the packages to display, the available price points, the
 * packages nearest to a price or an amount, the last package bought. It opens the store view
 * (StoreViewUI, loaded from the StoreRoot prefab on first use), shows notices, and shows the
 * receipt of a completed purchase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pririto.storage;

public class StoreController
{
	private static StoreController _instance;

	private bool openWhenLoaded;
	private Consumable pendingCategory;
	private string pendingMode;

	public static StoreController GetInstance()
	{
		if (_instance == null)
		{
			_instance = new StoreController();
		}
		return _instance;
	}

	#region Store window
	/// <summary>
	/// Opens the store on the given kind of goods. If the store view is not loaded yet, it is
	/// loaded and opens when ready.
	/// </summary>
	public void ShowBuyWindow(Consumable category, string specialMode)
	{
		StoreViewUI view = StoreViewUI.GetInstance();
		if (view != null)
		{
			view.OpenStore(category, specialMode);
			return;
		}
		openWhenLoaded = true;
		pendingCategory = category;
		pendingMode = specialMode;
		StoreRoot root = StoreRoot.Instance;
	}

	/// <summary>
	/// Called by the store view once it has started; opens it if the player asked for the store
	/// while it was loading.
	/// </summary>
	public void StoreViewReady(StoreViewUI view)
	{
		if (!openWhenLoaded)
		{
			return;
		}
		openWhenLoaded = false;
		view.OpenStore(pendingCategory, pendingMode);
	}

	/// <summary>
	/// Shows a notice with one button; the message is a localization key when localize is true.
	/// </summary>
	public void ShowNotification(string message, PromptType promptType, bool localize)
	{
		string text = localize ? Localization.Localize(message, message) : message;
		ErrorPopup.ShowErrorPopup(string.Empty, text, false);
	}

	/// <summary>
	/// Refreshes the open store, after something that changes what it shows.
	/// </summary>
	public static void UpdateStore()
	{
		StoreViewUI view = StoreViewUI.GetInstance();
		if (view != null)
		{
			view.Refresh();
		}
	}

	/// <summary>
	/// Shows what a completed purchase granted, VIP extras included, in the purchase-complete
	/// window (the bundle one for a bundle; none when nothing was granted), and closes the store
	/// unless the purchase asks to return to it. The goods were granted by the purchase's handlers;
	/// ItemsGrantedWindow is not used here, as it grants the credits it shows.
	/// </summary>
	public static void HandlePurchased(PurchaseModel purchase)
	{
		string receipt = Receipt(purchase);
		if (receipt.Length > 0 && purchase.PurchaseType == Consumable.bundles)
		{
			ShowReceipt<GeneralBundlePurchaseCompleteWindow>(receipt);
		}
		else if (receipt.Length > 0)
		{
			ShowReceipt<GeneralPurchaseCompleteWindow>(receipt);
		}

		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");

		StoreViewUI view = StoreViewUI.GetInstance();
		if (view != null && !purchase.ShowStoreAfterReceipts)
		{
			view.CloseStore();
		}
	}

	/// <summary>
	/// One line per kind of goods the purchase granted: credits, keys, eggs, power-ups, then the VIP
	/// and club points it earned.
	/// </summary>
	private static string Receipt(PurchaseModel purchase)
	{
		List<string> lines = new List<string>();
		AddReceiptLine(lines, purchase.Credits + purchase.VipAddedCredits, "credits");
		AddReceiptLine(lines, purchase.Keys + purchase.VipAddedKeys, "keys");
		AddReceiptLine(lines, purchase.Eggs + purchase.VipAddedEggs, "eggs");
		AddReceiptLine(lines, purchase.Powerups + purchase.VipAddedPowerups, "power-ups");
		AddReceiptLine(lines, purchase.VipApplied ? purchase.VipContribution : 0, "VIP points");
		AddReceiptLine(lines, purchase.ClubsApplied ? purchase.ClubsContribution : 0, "club points");
		return string.Join("\n", lines.ToArray());
	}

	private static void AddReceiptLine(List<string> lines, decimal amount, string kind)
	{
		if (amount > 0)
		{
			lines.Add("+" + amount.ToString(Game.numberFormatInt) + " " + Localization.Localize(kind, kind));
		}
	}

	private static void ShowReceipt<T>(string receipt) where T : Component
	{
		T window = ConnectionlessPopupManager.GetWindow<T>();
		if (window != null)
		{
			window.GetComponentInChildren<UILabel>(true).text = receipt;
		}
		ConnectionlessPopupManager.EnableWindow<T>();
	}
	#endregion

	#region Packages
	private static string PackageKey(Consumable type)
	{
		switch (type)
		{
		case Consumable.credits:
			return DefaultHandler.CREDITS;
		case Consumable.keys:
			return DefaultHandler.KEYS;
		case Consumable.eggs:
			return DefaultHandler.EGGS;
		case Consumable.powerups:
			return DefaultHandler.POWERUPS;
		case Consumable.powerspins:
			return DefaultHandler.POWERSPINS;
		case Consumable.bundles:
			return DefaultHandler.BUNDLES;
		case Consumable.special:
			return DefaultHandler.SPECIAL;
		}
		return null;
	}

	/// <summary>
	/// The packages of one kind, in the table's order.
	/// </summary>
	public static List<PurchaseModel> GetPackages(Consumable type)
	{
		List<PurchaseModel> models = new List<PurchaseModel>();
		string key = PackageKey(type);
		if (key == null)
		{
			return models;
		}
		List<JsonDictionary> packages = PackagesManager.GetPackages(key);
		for (int i = 0; i < packages.Count; i++)
		{
			models.Add(CreateModel(packages[i], type, i));
		}
		return models;
	}

	private static PurchaseModel CreateModel(JsonDictionary package, Consumable type, int index)
	{
		PurchaseModel model = new PurchaseModel();
		model.Id = package.getString("id", string.Empty);
		model.PurchaseType = type;
		model.DefaultPackage = index;
		model.SalePrice = package.getFloat("sale_price", 0f);
		model.FalsePrice = package.getFloat("regular_price", model.SalePrice);
		model.AddReward(DefaultHandler.CREDITS, package.getInt(DefaultHandler.CREDITS, 0));
		model.AddReward(DefaultHandler.KEYS, package.getInt(DefaultHandler.KEYS, 0));
		model.AddReward(DefaultHandler.EGGS, package.getInt(DefaultHandler.EGGS, 0));
		model.AddReward(DefaultHandler.POWERUPS, package.getInt(DefaultHandler.POWERUPS, 0));
		model.AddReward(DefaultHandler.POWERSPINS, package.getInt(DefaultHandler.POWERSPINS, 0));
		return model;
	}

	/// <summary>
	/// The package with this id, of any kind, or null.
	/// </summary>
	public static PurchaseModel FindPackageById(string id)
	{
		foreach (Consumable type in Enum.GetValues(typeof(Consumable)))
		{
			foreach (PurchaseModel model in GetPackages(type))
			{
				if (model.Id == id)
				{
					return model;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The package the player bought last, or null when there is none in the store.
	/// </summary>
	public static PurchaseModel FindLastPurchase()
	{
		if (App.Player == null || string.IsNullOrEmpty(App.Player.MaxItemPurchased))
		{
			return null;
		}
		return FindPackageById(App.Player.MaxItemPurchased);
	}

	/// <summary>
	/// Up to count packages of one kind. With LAST_PURCHASE the run starts at the package the
	/// player bought last (moved back so that count packages fit), else at the first one.
	/// </summary>
	public static List<PurchaseModel> GetDisplayPurchases(Consumable type, int count, PackagePreference preference)
	{
		List<PurchaseModel> packages = GetPackages(type);
		int start = 0;
		if (preference == PackagePreference.LAST_PURCHASE)
		{
			PurchaseModel last = FindLastPurchase();
			if (last != null)
			{
				start = Math.Max(0, packages.FindIndex(p => p.Id == last.Id));
			}
		}
		start = Math.Max(0, Math.Min(start, packages.Count - count));
		return packages.GetRange(start, Math.Min(count, packages.Count - start));
	}

	/// <summary>
	/// The distinct sale prices of one kind of package, lowest first.
	/// </summary>
	public static float[] GetAvailablePricePoints(Consumable type)
	{
		return GetPackages(type).Select(p => p.SalePrice).Distinct().OrderBy(p => p).ToArray();
	}

	/// <summary>
	/// The count packages whose sale price is nearest to the price, nearest first.
	/// </summary>
	public static List<PurchaseModel> GetNearestPackagesToPrice(Consumable type, float price, int count = 1)
	{
		return GetPackages(type).OrderBy(p => Math.Abs(p.SalePrice - price)).Take(count).ToList();
	}

	/// <summary>
	/// The package whose sale price is nearest to the price, or null.
	/// </summary>
	public static PurchaseModel GetTargetPackageToPrice(Consumable type, float price)
	{
		return GetNearestPackagesToPrice(type, price, 1).FirstOrDefault();
	}

	/// <summary>
	/// The credits package whose amount is nearest to the amount, or null.
	/// </summary>
	public static PurchaseModel GetNearestPackageToAmount(int amount)
	{
		return GetPackages(Consumable.credits).OrderBy(p => Math.Abs(p.Credits - amount)).FirstOrDefault();
	}
	#endregion
}
