/*
 * Base MonoBehaviour for purchase handlers. It holds shared package-type string constants, a
 * lazily cached Player, reward helpers for credits, keys and powerups, and thin wrappers over
 * PackagesManager lookups.
 */
using UnityEngine;


public class DefaultHandler : MonoBehaviour
{
	public const string CREDITS = "credits";

	public const string POWERUPS = "powerups";

	public const string KEYS = "keys";

	public const string EGGS = "eggs";

	public const string POWERSPINS = "powerspin";

	public const string COUPONS = "coupon";

	public const string BUNDLES = "bundle";

	public const string SPECIAL = "special";

	public const string SUBSCRIPTION = "subscription";

	public const string SALE = "sale";

	public const string COUPON_FIRST_TIME = "first_time";

	public const string COUPON_BOGO = "bogo";

	public const string COUPON_DISCOUNT = "discount";

	public const string COUPON_BONUS = "bonus";

	public const string COUPON_SPECIAL = "special";

	private Player player;

	protected Player Player
	{
		get
		{
			if (player == null)
			{
				// Fetched from App.Player on first access and cached; it is fetched again only
				// while it is still null.
				player = App.Player;
			}
			return player;
		}
	}

	/// <summary>
	/// Consumable types without a case are ignored, and eggs only log a warning.
	/// </summary>
	protected void RewardPlayer(Consumable theType, int amount)
	{
	switch (theType)
	{
	case Consumable.credits:
			Player.AddCredits(amount);
			break;
		case Consumable.keys:
			Player.Properties.keys += amount;
			break;
		case Consumable.powerups:
			Player.Properties.PurchasedPowerups(amount);
			break;
		case Consumable.eggs:
			Debug.LogWarning("We no longer award eggs in slots, there must be an error in your code");
			break;
		}
	}

	/// <summary>
	/// Only credits keep the decimal value. Other types are cast to int, which drops the fraction,
	/// so 2.9 keys become 2.
	/// </summary>
	protected void RewardPlayer(Consumable theType, decimal amount)
	{
		if (theType == Consumable.credits)
		{
			Player.AddCredits(amount);
		}
		else
		{
			RewardPlayer(theType, (int)amount);
		}
	}

	protected decimal GetTotalAmountByPackage(pririto.storage.JsonDictionary packageDictionary, string packageType)
	{
		return PackagesManager.GetTotalAmountByPackage(packageDictionary, packageType);
	}

	protected pririto.storage.JsonDictionary GetPackage(string id)
	{
		return PackagesManager.GetPackageById(id);
	}
}
