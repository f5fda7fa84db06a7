/*
 * The store window of the StoreRoot prefab. StoreController opens it on a kind of goods; opening
 * shows storeWindow (whose ScaledUpsell lists fill themselves when enabled) and posts
 * "OnStoreOpened", closing hides it and posts "OnStoreClose". ShowReceipts grants and shows
 * rewards handed to the game from outside a purchase (deeplinks).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreViewUI : MonoBehaviour
{
	public GameObject storeWindow;

	private Consumable currentCategory;
	private string currentMode;

	private static StoreViewUI _instance;

	/// <summary>
	/// The loaded store view, or null while the store prefab is not loaded.
	/// </summary>
	public static StoreViewUI GetInstance()
	{
		if (_instance == null)
		{
			return null;
		}
		return _instance;
	}

	public Consumable CurrentCategory
	{
		get { return currentCategory; }
	}

	public string CurrentMode
	{
		get { return currentMode; }
	}

	public bool IsOpen
	{
		get { return storeWindow != null && storeWindow.activeSelf; }
	}

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
		StoreController.GetInstance().StoreViewReady(this);
	}

	public void OpenStore(Consumable category, string specialMode)
	{
		currentCategory = category;
		currentMode = specialMode;
		if (IsOpen)
		{
			return;
		}
		NGUITools.SetActive(storeWindow, true);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreOpened");
	}

	public void CloseStore()
	{
		if (!IsOpen)
		{
			return;
		}
		NGUITools.SetActive(storeWindow, false);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreClose");
	}

	/// <summary>
	/// Hides the store windows without announcing a close, so that another window can take over.
	/// </summary>
	public void ClearStoreWindows()
	{
		if (storeWindow != null)
		{
			NGUITools.SetActive(storeWindow, false);
		}
	}

	/// <summary>
	/// Shows the open store again so its lists are filled anew.
	/// </summary>
	public void Refresh()
	{
		if (!IsOpen)
		{
			return;
		}
		NGUITools.SetActive(storeWindow, false);
		NGUITools.SetActive(storeWindow, true);
	}

	/// <summary>
	/// Grants the rewards that are not purchases (awards, gifts; a purchase was already granted),
	/// each amount times its scale, shows them in one receipt and closes the store unless showStore
	/// is set. The credits are granted by the receipt (ItemsGrantedWindow), so only those to grant
	/// are shown.
	/// </summary>
	public void ShowReceipts(List<ConsumableAmountPair> rewards, bool showStore)
	{
		decimal credits = 0m;
		int keys = 0;
		int eggs = 0;
		int powerups = 0;
		foreach (ConsumableAmountPair reward in rewards)
		{
			decimal amount = reward.Value * reward.Scale;
			bool grant = reward.ReceiptType != ReceiptType.PURCHASE;
			switch (reward.Key)
			{
			case Consumable.credits:
				if (grant)
				{
					credits += amount;
				}
				break;
			case Consumable.keys:
				keys += (int)amount;
				if (grant)
				{
					App.Player.Properties.keys += (int)amount;
				}
				break;
			case Consumable.powerups:
				powerups += (int)amount;
				if (grant)
				{
					App.Player.Properties.PurchasedPowerups((int)amount);
				}
				break;
			case Consumable.eggs:
				eggs += (int)amount;
				break;
			}
		}
		App.Player.SaveState();

		ItemsGrantedWindow.Show(Localization.Localize("YOU HAVE EARNED", "YOU HAVE EARNED"),
			(int)Math.Min(credits, int.MaxValue), keys, eggs, powerups);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

		if (!showStore)
		{
			CloseStore();
		}
	}
}
