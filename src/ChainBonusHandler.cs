/*
 * Runs a purchase-chain bonus. The first purchase priced at 99.99 or more, in one of four games,
 * starts a chain. Each further qualifying purchase raises the chain's level and recomputes extra
 * credits from all credits bought in the chain. CloseAndCollectBonusChain pays those credits (and
 * for the pyramid type may unlock perks), then resets the chain and remembers its type so the next
 * chain uses the other type. Chain state and two record counters are written to PlayerPrefs after
 * each change and read back in Awake, and one instance is kept in a static field that survives
 * scene loads.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class ChainBonusHandler : DefaultHandler
{
	/// <summary>
	/// None means no chain is running. The other two values are cast to and from int, both for the
	/// random pick and in the saved data, so their order matters.
	/// </summary>
	public enum ChainBonusType
	{
		None,
		ChainBonus,
		PyramidBonus
	}

	private const string CHAIN_BONUS_KEY = "chain_bonus_handler_data";

	/// <summary>
	/// Same value as the literal threshold that ProcessPurchase compares against.
	/// </summary>
	public const float MIN_ACTIVATION_PRICE_POINT = 99.99f;

	private ChainBonusType currentChainType = ChainBonusType.None;

	private ChainBonusType lastActivatedChainType = ChainBonusType.None;

	/// <summary>
	/// Cached package nearest to activationPricePoint. It is cleared when a new chain starts so the
	/// lookup runs again for the new price.
	/// </summary>
	private PurchaseModel _targetPackage;

	private int currentChainLevel;

	private decimal extraCredits;

	private decimal totalPurchasedCredits;

	private static bool _initialized = false;

	private static ChainBonusHandler _instance;

	public int CurrentChainLevel
	{
		get
		{
			return currentChainLevel;
		}
	}

	public decimal TotalPurchasedCredits
	{
		get
		{
			return totalPurchasedCredits;
		}
	}

	public decimal ExtraCredits
	{
		get
		{
			return extraCredits;
		}
	}

	/// <summary>
	/// Awake sets wwChainRecord to 14 and playerChainRecord to 1 before saved values can replace
	/// them.
	/// </summary>
	public int wwChainRecord { get; private set; }

	public int playerChainRecord { get; private set; }

	public float activationPricePoint { get; private set; }

	public ChainBonusType ChainBonusEnabled
	{
		get
		{
			return currentChainType;
		}
	}

	/// <summary>
	/// Reads the static field directly, so unlike Instance it never creates a handler; it returns
	/// false until one exists.
	/// </summary>
	public static bool isBonusEnabled
	{
		get
		{
			if (_instance == null)
			{
				return false;
			}
			return _instance.ChainBonusEnabled != ChainBonusType.None;
		}
	}

	/// <summary>
	/// Purchases under 99.99, or in games outside isEnabled, leave the chain untouched.
	/// currentPurchase is passed by ref but only read here.
	/// </summary>
	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		if (currentPurchase.SalePrice < 99.99f || !isEnabled())
		{
			return;
		}
		// Starting purchase: the chain is at level 1 with no extra credits yet, and this
		// purchase's price becomes the chain's reference price. Its credits count, VIP credits
		// included.
		if (currentChainType == ChainBonusType.None)
		{
			currentChainType = GetChainBonusType();
			currentChainLevel = 1;
			extraCredits = 0m;
			activationPricePoint = currentPurchase.SalePrice;
			_targetPackage = null;
			totalPurchasedCredits = currentPurchase.Credits + currentPurchase.VipAddedCredits;
			// With a one-in-five chance, and only when the player's best chain beats
			// wwChainRecord, that record grows by an amount drawn from a tenth to a quarter of the
			// player's record; Unity's int Random.Range excludes the max. For example, a player
			// record of 20 gives Range(2, 5), adding 2 to 4, while a record of 2 rounds both ends
			// to 0 and adds nothing.
			if (currentChainType == ChainBonusType.ChainBonus && playerChainRecord > wwChainRecord && Random.Range(0, 100) < 20)
			{
				double num = playerChainRecord;
				wwChainRecord += Random.Range((int)System.Math.Round(num / 10.0), (int)System.Math.Round(num / 4.0));
			}
			SaveChainBonusStatus();
			return;
		}
		// activationPricePoint is not saved, so after a reload with a chain still running it is 0
		// and the next purchase's price takes its place.
		if (activationPricePoint == 0f)
		{
			activationPricePoint = currentPurchase.SalePrice;
		}
		totalPurchasedCredits += currentPurchase.Credits + currentPurchase.VipAddedCredits;
		currentChainLevel++;
		StoreViewUI.GetInstance().ClearStoreWindows();
		if (currentChainType == ChainBonusType.ChainBonus)
		{
			// The rate applies to all credits bought in the chain. For example, three purchases of
			// 1000 credits reach level 3, giving 3000 × 0.6 = 1800.
			extraCredits = decimal.Multiply(totalPurchasedCredits, (decimal)getChainBonusOfLevel(CurrentChainLevel));
			if (currentChainLevel > playerChainRecord)
			{
				playerChainRecord = currentChainLevel;
			}
		}
		else if (currentChainType == ChainBonusType.PyramidBonus)
		{
			// Pyramid pays a flat 30% of the chain's credits, but only from level 3 on.
			extraCredits = ((currentChainLevel >= 3) ? decimal.Multiply(totalPurchasedCredits, new decimal(0.3)) : 0m);
		}
		SaveChainBonusStatus();
	}

	/// <summary>
	/// Level 2 yields 0.5 and each later level adds 0.1, so level 4 gives 0.5 + 2 × 0.1 = 0.7.
	/// Level 1 would compute -0.1, which Max clamps to 0.
	/// </summary>
	public static float getChainBonusOfLevel(int level)
	{
		return Mathf.Max(((level > 1) ? 0.5f : 0f) + (float)(level - 2) * 0.1f, 0f);
	}

	/// <summary>
	/// Buys the cached target package by id alone, with fast lane turned off.
	/// </summary>
	public void PurchaseBonusPackage()
	{
		PurchaseModel purchaseModel = new PurchaseModel();
		purchaseModel.Id = TargetPackage.Id;
		purchaseModel.TryFastLane = false;
		App.Purchases.Purchase(purchaseModel);
	}

	/// <summary>
	/// The target package's credits plus the VIP extra that VipHandler gives for that amount.
	/// </summary>
	public decimal AmountOfCreditsToPurchase
	{
		get
		{
			return TargetPackage.Credits + (decimal)VipHandler.Instance.GetAdditionalAmountByAmount(TargetPackage.Credits, false);
		}
	}

	/// <summary>
	/// Looks up the single credits package nearest activationPricePoint on first use and caches it.
	/// If the lookup returns nothing, the field stays null and the next access tries again.
	/// </summary>
	private PurchaseModel TargetPackage
	{
		get
		{
			if (_targetPackage != null)
			{
				return _targetPackage;
			}
			List<PurchaseModel> nearestPackagesToPrice = StoreController.GetNearestPackagesToPrice(Consumable.credits, activationPricePoint, 1);
			if (nearestPackagesToPrice.Count > 0)
			{
				_targetPackage = nearestPackagesToPrice[0];
			}
			return _targetPackage;
		}
	}

	/// <summary>
	/// BARTOP always gets ChainBonus. The first chain picks 1 or 2 at random, since the int
	/// Random.Range excludes 3; after that the type alternates from lastActivatedChainType.
	/// </summary>
	private ChainBonusType GetChainBonusType()
	{
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.BARTOP)
		{
			return ChainBonusType.ChainBonus;
		}
		if (lastActivatedChainType == ChainBonusType.None)
		{
			return (ChainBonusType)Random.Range(1, 3);
		}
		return (lastActivatedChainType != ChainBonusType.ChainBonus) ? ChainBonusType.ChainBonus : ChainBonusType.PyramidBonus;
	}

	/// <summary>
	/// Does nothing without a chain. ChainBonus pays at any level (0 at level 1), while Pyramid
	/// unlocks perks from level 5 and pays from level 3. The state then resets and is saved.
	/// </summary>
	public void CloseAndCollectBonusChain()
	{
		if (currentChainType == ChainBonusType.None)
		{
			return;
		}
		if (currentChainType == ChainBonusType.ChainBonus)
		{
			RewardPlayer(Consumable.credits, extraCredits);
		}
		else if (currentChainType == ChainBonusType.PyramidBonus)
		{
			if (currentChainLevel >= 5)
			{
				TimedSalesHandler.Instance.UnlockAllPerks(activationPricePoint);
			}
			if (currentChainLevel >= 3)
			{
				RewardPlayer(Consumable.credits, extraCredits);
			}
		}
		// Remembered so that GetChainBonusType returns the other type next time.
		lastActivatedChainType = currentChainType;
		currentChainType = ChainBonusType.None;
		currentChainLevel = 0;
		totalPurchasedCredits = 0m;
		extraCredits = 0m;
		SaveChainBonusStatus();
	}

	/// <summary>
	/// extraCredits and activationPricePoint are not written. totalPurchasedCredits goes in as a
	/// string and comes back through decimal.Parse.
	/// </summary>
	private void SaveChainBonusStatus()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("currentChainType", (int)currentChainType);
		dictionary.Add("currentChainLevel", currentChainLevel);
		dictionary.Add("totalPurchasedCredits", totalPurchasedCredits.ToString());
		dictionary.Add("wwChainRecord", wwChainRecord);
		dictionary.Add("playerChainRecord", playerChainRecord);
		dictionary.Add("lastActivatedChainType", (int)lastActivatedChainType);
		PlayerPrefs.SetString("chain_bonus_handler_data", Json.Serialize(dictionary));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Each key is optional, so any value missing from the saved JSON keeps the default set in
	/// Awake. Level and total are read only when a chain is active, because closing a chain zeroes
	/// both.
	/// </summary>
	private void LoadChainBonusStatus()
	{
		if (!PlayerPrefs.HasKey("chain_bonus_handler_data"))
		{
			return;
		}
		Dictionary<string, object> dictionary = Json.Deserialize(PlayerPrefs.GetString("chain_bonus_handler_data", "{}")) as Dictionary<string, object>;
		if (dictionary.ContainsKey("currentChainType"))
		{
			currentChainType = (ChainBonusType)System.Convert.ToInt32(dictionary["currentChainType"]);
		}
		if (dictionary.ContainsKey("wwChainRecord"))
		{
			wwChainRecord = System.Convert.ToInt32(dictionary["wwChainRecord"]);
		}
		if (dictionary.ContainsKey("playerChainRecord"))
		{
			playerChainRecord = System.Convert.ToInt32(dictionary["playerChainRecord"]);
		}
		if (dictionary.ContainsKey("lastActivatedChainType"))
		{
			lastActivatedChainType = (ChainBonusType)System.Convert.ToInt32(dictionary["lastActivatedChainType"]);
		}
		if (currentChainType != ChainBonusType.None)
		{
			if (dictionary.ContainsKey("currentChainLevel"))
			{
				currentChainLevel = System.Convert.ToInt32(dictionary["currentChainLevel"]);
			}
			if (dictionary.ContainsKey("totalPurchasedCredits"))
			{
				totalPurchasedCredits = decimal.Parse(dictionary["totalPurchasedCredits"].ToString());
			}
		}
	}

	/// <summary>
	/// Chains run only in these four games.
	/// </summary>
	private bool isEnabled()
	{
		GlobalGameNames.GameNames game = SlotsApp.getGame();
		switch (game)
		{
		case GlobalGameNames.GameNames.VIDEO_POKER:
		case GlobalGameNames.GameNames.BLACKJACK_HD:
		case GlobalGameNames.GameNames.ROULETTE:
		case GlobalGameNames.GameNames.BARTOP:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Moves the object to the scene root so DontDestroyOnLoad applies to it. The record defaults
	/// are set before loading so that saved values can override them.
	/// </summary>
	private void Awake()
	{
		base.gameObject.transform.parent = null;
		Object.DontDestroyOnLoad(base.gameObject);
		_instance = this;
		_initialized = true;
		wwChainRecord = 14;
		playerChainRecord = 1;
		LoadChainBonusStatus();
	}

	/// <summary>
	/// Creates a host GameObject on first use. AddComponent runs Awake at once, which sets
	/// _instance and loads the saved state.
	/// </summary>
	public static ChainBonusHandler Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject target = new GameObject("ChainBonusHandler");
				_instance = target.AddComponent<ChainBonusHandler>();
			}
			return _instance;
		}
	}
}
