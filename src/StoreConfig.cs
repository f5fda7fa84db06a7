/*
 * The store's configuration: the currency theme, the purchasable package ids, the subscription's
 * package id and whether subscriptions are offered, and the package ids of sales.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreConfig : ScriptableObject
{
	public GameCurrencyTheme CurrencyTheme;
	public bool SubscriptionsEnabled;
	public string subscription = string.Empty;
	public List<string> PurchasePackages = new List<string>();
	public List<string> salesIds = new List<string>();

	public List<string> GetSalesIds()
	{
		return salesIds;
	}
}
