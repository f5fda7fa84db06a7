/*
 * Turns a player's VIP point total into a tier level and applies that tier's bonuses to purchases.
 * The level comes from counting ascending thresholds in the VipEconomy table, and every per-level
 * getter maps level L to entry L - 1, with level 0 giving nothing. ProcessPurchase filters by
 * purchase type, grants extra goods, derives points from the sale price plus the tier bonus,
 * stamps the results on the model and adds the points to the player. The Hypothesize methods run
 * the same point math without changing state. A separate dollar-based table serves the static
 * GetVIPLevelOld, and Instance with Awake keeps one handler object alive across scenes.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipHandler : DefaultHandler
{
	public const bool isEnabled = true;

	/// <summary>
	/// Purchase types eligible for VIP handling; ProcessPurchase leaves any other PurchaseType
	/// untouched.
	/// </summary>
	public static List<Consumable> AcceptedVipPurchaseTypes;

	/// <summary>
	/// Dollar-based tier table, read only by GetVIPLevelOld through GetOldVipValues and separate
	/// from the point-based table.
	/// </summary>
	private static List<Dictionary<string, int>> oldVIPBonuses;

	/// <summary>
	/// The GameObject that first completed Awake; a handler on any other object destroys itself.
	/// </summary>
	private static GameObject container;

	private static bool _initialized;

	private static VipHandler _instance;

	/// <summary>
	/// Creates a host object on first access. AddComponent runs Awake at once on an active object,
	/// so Awake already sets _instance and renames the object before this getter stores it again.
	/// </summary>
	public static VipHandler Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gameObject = new GameObject("VipHandler");
				_instance = gameObject.AddComponent<VipHandler>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Point total that every level calculation falls back to when no explicit total is passed.
	/// </summary>
	public int TotalPlayerPoints => App.Player.VipPonts;

	static VipHandler()
	{
		AcceptedVipPurchaseTypes = new List<Consumable>
		{
			Consumable.credits,
			Consumable.keys,
			Consumable.eggs,
			Consumable.powerups,
			Consumable.sale,
			Consumable.subscription,
			Consumable.special
		};
		// 25 entries in ascending dollars_required order; GetVIPLevelOld relies on that order
		// because it stops at the first unmet entry.
		oldVIPBonuses = new List<Dictionary<string, int>>
		{
			new Dictionary<string, int>
			{
				{ "dollars_required", 15 },
				{ COUPON_BONUS, 20 },
				{ "club_points", 10 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 40 },
				{ COUPON_BONUS, 30 },
				{ "club_points", 15 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 65 },
				{ COUPON_BONUS, 40 },
				{ "club_points", 20 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 100 },
				{ COUPON_BONUS, 50 },
				{ "club_points", 25 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 135 },
				{ COUPON_BONUS, 55 },
				{ "club_points", 35 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 185 },
				{ COUPON_BONUS, 60 },
				{ "club_points", 45 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 250 },
				{ COUPON_BONUS, 65 },
				{ "club_points", 55 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 325 },
				{ COUPON_BONUS, 70 },
				{ "club_points", 65 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 400 },
				{ COUPON_BONUS, 80 },
				{ "club_points", 75 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 500 },
				{ COUPON_BONUS, 90 },
				{ "club_points", 100 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 600 },
				{ COUPON_BONUS, 100 },
				{ "club_points", 125 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 700 },
				{ COUPON_BONUS, 110 },
				{ "club_points", 150 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 800 },
				{ COUPON_BONUS, 120 },
				{ "club_points", 175 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 900 },
				{ COUPON_BONUS, 130 },
				{ "club_points", 200 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 1000 },
				{ COUPON_BONUS, 140 },
				{ "club_points", 225 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 1250 },
				{ COUPON_BONUS, 160 },
				{ "club_points", 275 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 1500 },
				{ COUPON_BONUS, 180 },
				{ "club_points", 325 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 1750 },
				{ COUPON_BONUS, 200 },
				{ "club_points", 375 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 2000 },
				{ COUPON_BONUS, 220 },
				{ "club_points", 425 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 2500 },
				{ COUPON_BONUS, 250 },
				{ "club_points", 500 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 3000 },
				{ COUPON_BONUS, 300 },
				{ "club_points", 575 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 3500 },
				{ COUPON_BONUS, 350 },
				{ "club_points", 650 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 4000 },
				{ COUPON_BONUS, 400 },
				{ "club_points", 725 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 4500 },
				{ COUPON_BONUS, 450 },
				{ "club_points", 800 }
			},
			new Dictionary<string, int>
			{
				{ "dollars_required", 5500 },
				{ COUPON_BONUS, 500 },
				{ "club_points", 1000 }
			}
		};
		_initialized = false;
	}

	/// <summary>
	/// Applies VIP effects to an eligible purchase and writes them back into the caller's model.
	/// Each good gets an extra amount of its purchased quantity at the current multiplier. Keys,
	/// eggs and powerups are truncated to int, while credits stay decimal.
	/// </summary>
	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		if (!AcceptedVipPurchaseTypes.Contains(currentPurchase.PurchaseType))
		{
			return;
		}
		decimal additionalAmountByAmount = GetAdditionalAmountByAmount(currentPurchase.Credits);
		int additionalAmountByAmount2 = (int)GetAdditionalAmountByAmount(currentPurchase.Keys);
		int additionalAmountByAmount3 = (int)GetAdditionalAmountByAmount(currentPurchase.Eggs);
		int additionalAmountByAmount4 = (int)GetAdditionalAmountByAmount(currentPurchase.Powerups);
		RewardPlayer(Consumable.credits, additionalAmountByAmount);
		RewardPlayer(Consumable.keys, additionalAmountByAmount2);
		RewardPlayer(Consumable.eggs, additionalAmountByAmount3);
		RewardPlayer(Consumable.powerups, additionalAmountByAmount4);
		int num = CalculateVIPPointsFromPrice(currentPurchase.SalePrice);
		// The float product is truncated toward zero, so 455 points at 10 percent add 45, not
		// 45.5.
		int num2 = (int)(GetVIPPercentBonus() * (float)num);
		// Example: at level 3 and a price of 4.99, 455 + 45 = 500 points, or 1000 while
		// TimedSale6_VipFastTrack is active.
		int num3 = ((!MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale6_VipFastTrack)) ? (num + num2) : ((num + num2) * 2));
		// GetVIPLevel reads points that do not yet include this purchase, so this is the level the
		// purchase was made at.
		currentPurchase.VipLevel = GetVIPLevel();
		currentPurchase.VipContribution = num3;
		currentPurchase.VipApplied = true;
		currentPurchase.VipAddedCredits = additionalAmountByAmount;
		currentPurchase.VipAddedKeys = additionalAmountByAmount2;
		currentPurchase.VipAddedEggs = additionalAmountByAmount3;
		currentPurchase.VipAddedPowerups = additionalAmountByAmount4;
		// Points are added last; any level read after this line reflects the purchase.
		App.Player.VipPonts += num3;
	}

	/// <summary>
	/// Predicts the point total after a purchase without changing any state. It applies the price
	/// points and the current vip_pct bonus as ProcessPurchase does, but not the fast-track
	/// doubling.
	/// </summary>
	public int HypothesizeTotalVIPPointsFromPurchase(PurchaseModel hypotheticalPurchase)
	{
		int num = CalculateVIPPointsFromPrice(hypotheticalPurchase.SalePrice);
		int num2 = (int)(GetVIPPercentBonus() * (float)num);
		int num3 = num + num2;
		return TotalPlayerPoints + num3;
	}

	public int HypothesizeVIPLevelFromPurchase(PurchaseModel hypotheticalPurchase)
	{
		int fromPoints = HypothesizeTotalVIPPointsFromPurchase(hypotheticalPurchase);
		return GetVIPLevel(fromPoints);
	}

	/// <summary>
	/// Level L reads entry L - 1, and level 0, reached only by a negative total, gives 0. Example:
	/// level 3 reads vip_pct 10 and returns 0.1.
	/// </summary>
	public float GetVIPPercentBonus()
	{
		int vIPLevel = GetVIPLevel();
		vIPLevel--;
		return (float)((vIPLevel >= 0) ? GetVIPConfiguration()[vIPLevel]["vip_pct"] : 0) / 100f;
	}

	/// <summary>
	/// Picks the first upper bound the price does not exceed. Zero and negative prices get 90
	/// points, and prices above 999.99 stay at 93000. Example: 12.50 is above 9.99 but not above
	/// 14.99, so it gives 1376.
	/// </summary>
	public int CalculateVIPPointsFromPrice(float price)
	{
		if (price <= 0.99f)
		{
			return 90;
		}
		if (price <= 1.99f)
		{
			return 180;
		}
		if (price <= 2.99f)
		{
			return 272;
		}
		if (price <= 3.99f)
		{
			return 363;
		}
		if (price <= 4.99f)
		{
			return 455;
		}
		if (price <= 5.99f)
		{
			return 546;
		}
		if (price <= 6.99f)
		{
			return 638;
		}
		if (price <= 7.99f)
		{
			return 730;
		}
		if (price <= 8.99f)
		{
			return 822;
		}
		if (price <= 9.99f)
		{
			return 915;
		}
		if (price <= 14.99f)
		{
			return 1376;
		}
		if (price <= 19.99f)
		{
			return 1840;
		}
		if (price <= 29.99f)
		{
			return 2762;
		}
		if (price <= 39.99f)
		{
			return 3685;
		}
		if (price <= 49.99f)
		{
			return 4610;
		}
		if (price <= 59.99f)
		{
			return 5533;
		}
		if (price <= 69.99f)
		{
			return 6456;
		}
		if (price <= 79.99f)
		{
			return 7379;
		}
		if (price <= 99.99f)
		{
			return 9225;
		}
		if (price <= 199.99f)
		{
			return 18500;
		}
		if (price <= 499.99f)
		{
			return 46400;
		}
		if (price <= 999.99f)
		{
			return 93000;
		}
		return 93000;
	}

	/// <summary>
	/// Returns only the extra quantity, not the total. Example: 100 credits at level 3 give 100 x
	/// 0.20 = 20 extra; on a first purchase the multiplier is 2, giving 200.
	/// </summary>
	public decimal GetAdditionalAmountByAmount(decimal amount, bool considerFirstPurchase = true)
	{
		return considerFirstPurchase ? (amount * (decimal)GetPurchasePercentByLevel()) : (amount * (decimal)GetPurchasePercentWithoutFirst());
	}

	/// <summary>
	/// A TotalPurchase at or below zero counts as a first purchase and gets a flat multiplier of 2
	/// at any level; otherwise the level's purchase_pct fraction is used.
	/// </summary>
	public float GetPurchasePercentByLevel(int level = -1)
	{
		return (float)((!(App.Player.TotalPurchase <= 0f)) ? GetPurchasePercentWithoutFirst(level) : 2);
	}

	/// <summary>
	/// -1 means the current level. A level above 25 indexes past the end of the list and throws.
	/// </summary>
	public float GetPurchasePercentWithoutFirst(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel();
		}
		level--;
		return (float)((level >= 0) ? GetVIPConfiguration()[level]["purchase_pct"] : 0) / 100f;
	}

	public float GetLoginBonusPercentByLevel(int cardLevel = -1)
	{
		if (cardLevel == -1)
		{
			cardLevel = GetVIPLevel();
		}
		cardLevel--;
		return (float)((cardLevel >= 0) ? GetVIPConfiguration()[cardLevel]["login_pct"] : 0) / 100f;
	}

	public float GetVipPercentByLevel(int cardLevel = -1)
	{
		if (cardLevel == -1)
		{
			cardLevel = GetVIPLevel();
		}
		cardLevel--;
		return (float)((cardLevel >= 0) ? GetVIPConfiguration()[cardLevel]["vip_pct"] : 0) / 100f;
	}

	public int GetClubPointsByLevel(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel();
		}
		level--;
		int result = ((level >= 0) ? GetVIPConfiguration()[level]["club_points"] : 0);
		return result;
	}

	/// <summary>
	/// The numerator always comes from the stored points; level only picks the denominator span. At
	/// the top level that span is 0, which the early return avoids dividing by. Example: 3000
	/// points give level 3, so 650 of 2100 points are earned, about 0.31.
	/// </summary>
	public float GetLevelProgressPercent(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel();
		}
		if (IsMaxLevel())
		{
			return 1f;
		}
		float pointsEarned = GetPointsEarnedThisLevel();
		float pointsToEarn = GetTotalPointsToEarnThisLevel(level);
		return pointsEarned / pointsToEarn;
	}

	/// <summary>
	/// Points above the threshold of the level the total reaches; Max keeps a negative total at 0.
	/// </summary>
	public int GetPointsEarnedThisLevel(int totalPlayerPoints = -1)
	{
		if (totalPlayerPoints == -1)
		{
			totalPlayerPoints = TotalPlayerPoints;
		}
		int vIPLevel = GetVIPLevel(totalPlayerPoints);
		int levelStartPoints = ((vIPLevel > 0) ? GetRequiredPointsByIndex(vIPLevel - 1) : 0);
		return Mathf.Max(totalPlayerPoints - levelStartPoints, 0);
	}

	/// <summary>
	/// Span from this level's threshold to the next. Level 25 asks for index 25, which
	/// GetRequiredPointsByIndex clamps to the last threshold, giving 0.
	/// </summary>
	public int GetTotalPointsToEarnThisLevel(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel();
		}
		int requiredPointsByIndex = GetRequiredPointsByIndex(level);
		int levelStartPoints = ((level > 0) ? GetRequiredPointsByIndex(level - 1) : 0);
		return requiredPointsByIndex - levelStartPoints;
	}

	/// <summary>
	/// True once points reach 2511200, since GetVIPLevel counts at most all 25 entries.
	/// </summary>
	public bool IsMaxLevel()
	{
		return GetVIPLevel() >= GetMaxVIPLevel();
	}

	public int GetMaxVIPLevel()
	{
		return GetVIPConfiguration().Count;
	}

	/// <summary>
	/// A PlayerPrefs flag above 0 adds 1.99 dollars, and the sum is rounded up. Example: 38.50 plus
	/// the flag is 40.49, rounded to 41, which meets 15 and 40 for level 2; under 15 dollars the
	/// level is 0.
	/// </summary>
	public static int GetVIPLevelOld(float playerTotalPurchased)
	{
		float freeItemDollars = ((PlayerPrefs.GetInt("player_got_free_item", 0) > 0) ? 1.99f : 0f);
		float totalDollars = playerTotalPurchased + freeItemDollars;
		int dollars = (int)Mathf.Ceil(totalDollars);
		int level = 0;
		foreach (Dictionary<string, int> item in GetOldVipValues())
		{
			if (dollars >= item["dollars_required"])
			{
				level++;
				continue;
			}
			break;
		}
		return level;
	}

	/// <summary>
	/// Stops at the first unmet tier, so the result runs from 0 to 25. -1 selects the stored
	/// points, so a real total of -1 cannot be queried. Example: 3000 meets 0, 750 and 2350 but not
	/// 4450, giving 3.
	/// </summary>
	public int GetVIPLevel(int fromPoints = -1)
	{
		int points = ((fromPoints != -1) ? fromPoints : TotalPlayerPoints);
		int level = 0;
		foreach (Dictionary<string, int> item in GetVIPConfiguration())
		{
			if (points >= item["req_points"])
			{
				level++;
				continue;
			}
			break;
		}
		return level;
	}

	public static List<Dictionary<string, int>> GetVIPConfiguration()
	{
		return VipEconomy.GetVipConfiguration();
	}

	/// <summary>
	/// Index methods take a zero-based entry index, one less than the level, with no bounds check.
	/// </summary>
	public int GetClubPointsByIndex(int index)
	{
		return GetVIPConfiguration()[index]["club_points"];
	}

	public int GetVIPPurchasePercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["purchase_pct"];
	}

	public int GetLoginBonusPercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["login_pct"];
	}

	public int GetVipPercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["vip_pct"];
	}

	/// <summary>
	/// Indices at or past the end clamp to the last threshold; negative indices are not clamped.
	/// </summary>
	public int GetRequiredPointsByIndex(int index)
	{
		if (index >= GetVIPConfiguration().Count)
		{
			return GetMaxRequiredPoints();
		}
		return GetVIPConfiguration()[index]["req_points"];
	}

	public int GetMaxRequiredPoints()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 1]["req_points"];
	}

	public int GetMaxBonus()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 1]["purchase_pct"];
	}

	public int GetMaxClubPoints()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 1]["club_points"];
	}

	/// <summary>
	/// Reads the second-to-last entry, 1511200 points; the next two methods read the same entry.
	/// </summary>
	public int GetMaxAmountAchievable()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 2]["req_points"];
	}

	public int GetMaxBonusAchievable()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 2]["purchase_pct"];
	}

	public int GetMaxClubPointsAchievable()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 2]["club_points"];
	}

	public static List<Dictionary<string, int>> GetOldVipValues()
	{
		return oldVIPBonuses;
	}

	/// <summary>
	/// A second handler on another object destroys its own object and returns before touching the
	/// shared fields.
	/// </summary>
	private void Awake()
	{
		if (_initialized && base.gameObject != container)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		// DontDestroyOnLoad keeps only root objects, so any parent is detached first.
		base.gameObject.transform.parent = null;
		if (!base.gameObject.name.Contains("Different"))
		{
			base.gameObject.name = "_VipHandler (Singleton)";
		}
		else
		{
			base.gameObject.name += "(_VipHandler)";
		}
		Object.DontDestroyOnLoad(base.gameObject);
		_instance = this;
		_initialized = true;
		container = base.gameObject;
	}
}
