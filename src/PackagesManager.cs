/*
 * The store's package table. It is read once, through DataStoring, from the saved data file
 * "packages" when there is one, else from the bundled one (Resources "data/packages"). It holds
 * one list of packages per kind, each package a JSON object with at least "id", "sale_price" and
 * "regular_price" and its amounts under the DefaultHandler keys:
 *   {"credits": [{"id": "slots_credits1", "sale_price": 1.99, "regular_price": 1.99, "credits": 20000}, ...],
 *    "bundle": [...], "special": [{"id": "_chest1", "sale_price": 0.99, "quantity": 3}], ...}
 * A missing file or list reads as no packages; a missing package reads as an empty JsonDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using pririto.storage;

public class PackagesManager
{
	private const string DATA_FILE = "packages";

	private static JsonDictionary packages;

	private static JsonDictionary Packages
	{
		get
		{
			if (packages == null)
			{
				DataStoring dataStoring = new DataStoring();
				packages = new JsonDictionary(dataStoring.LoadData(DATA_FILE) ?? dataStoring.LoadFromResources(DATA_FILE));
			}
			return packages;
		}
	}

	public static List<JsonDictionary> GetPackages(string packageType)
	{
		List<JsonDictionary> list = new List<JsonDictionary>();
		foreach (object item in Packages.getList(packageType))
		{
			list.Add(new JsonDictionary(item as IDictionary));
		}
		return list;
	}

	public static JsonDictionary GetPackageByIndex(string packageType, int index)
	{
		List<JsonDictionary> list = GetPackages(packageType);
		if (index < 0 || index >= list.Count)
		{
			return new JsonDictionary();
		}
		return list[index];
	}

	/// <summary>
	/// Looks the id up in every kind of package.
	/// </summary>
	public static JsonDictionary GetPackageById(string id)
	{
		foreach (string packageType in Packages.Keys)
		{
			foreach (JsonDictionary package in GetPackages(packageType))
			{
				if (package.getString("id", string.Empty) == id)
				{
					return package;
				}
			}
		}
		return new JsonDictionary();
	}

	/// <summary>
	/// The kind of package the id belongs to ("credits", "bundle" …), or null when it is unknown.
	/// </summary>
	public static string GetPackageType(string id)
	{
		foreach (string packageType in Packages.Keys)
		{
			foreach (JsonDictionary package in GetPackages(packageType))
			{
				if (package.getString("id", string.Empty) == id)
				{
					return packageType;
				}
			}
		}
		return null;
	}

	public static decimal GetTotalAmountByPackage(JsonDictionary package, string packageType)
	{
		if (package == null)
		{
			return 0m;
		}
		return (decimal)package.getInt(packageType, 0);
	}

	public static decimal GetCreditsAmountByIndex(string packageType, int index)
	{
		return GetTotalAmountByPackage(GetPackageByIndex(packageType, index), packageType);
	}

	public static JsonDictionary GetBundleByIndex(int index)
	{
		return GetPackageByIndex(DefaultHandler.BUNDLES, index);
	}

	public static JsonDictionary GetBundleById(string bundleId)
	{
		foreach (JsonDictionary bundle in GetPackages(DefaultHandler.BUNDLES))
		{
			if (bundle.getString("id", string.Empty) == bundleId)
			{
				return bundle;
			}
		}
		return new JsonDictionary();
	}

	public static int GetBundlesCount()
	{
		return GetPackages(DefaultHandler.BUNDLES).Count;
	}

	/// <summary>
	/// The special packages (chests …) as plain dictionaries; "quantity" is an int.
	/// </summary>
	public static List<Dictionary<string, object>> GetSpecialPackages()
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		foreach (JsonDictionary package in GetPackages(DefaultHandler.SPECIAL))
		{
			Dictionary<string, object> copy = new Dictionary<string, object>(package);
			copy["quantity"] = package.getInt("quantity", 0);
			list.Add(copy);
		}
		return list;
	}

	/// <summary>
	/// Credits per dollar of the first credits package; 0 when there is none.
	/// </summary>
	public static float GetAmountPerUnitSpent()
	{
		JsonDictionary package = GetPackageByIndex(DefaultHandler.CREDITS, 0);
		float price = package.getFloat("sale_price", 0f);
		if (price <= 0f)
		{
			return 0f;
		}
		return (float)GetTotalAmountByPackage(package, DefaultHandler.CREDITS) / price;
	}
}
