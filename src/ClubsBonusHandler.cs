/*
 * Computes club points for purchases of VIP-accepted types while the CLUBS feature is unlocked and
 * stores them on the purchase. ServerValidatedPurchase later contributes those stored points, so
 * ProcessPurchase must run first.
 */
using UnityEngine;

public class ClubsBonusHandler : DefaultHandler
{
	private static bool _initialized = false;

	private static ClubsBonusHandler _instance;

	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		if (VipHandler.AcceptedVipPurchaseTypes.Contains(currentPurchase.PurchaseType) && !(FeatureLocker.Instance == null) && FeatureLocker.FeatureExists("CLUBS") && FeatureLocker.IsFeatureUnlocked("CLUBS", 999999))
		{
			int num = Mathf.RoundToInt(currentPurchase.SalePrice);
			currentPurchase.ClubsApplied = true;
			// The price is rounded to whole units first, so 4.99 becomes 5 before the club
			// multiplier is applied. Points for the purchase's VIP level are then added.
			currentPurchase.ClubsContribution = num * ClubManager.ClubPointsEarned_PurchaseMultiplier + VipHandler.Instance.GetClubPointsByLevel(currentPurchase.VipLevel);
		}
	}

	public static void ServerValidatedPurchase(ref PurchaseModel currentPurchase)
	{
		ClubManager.contribute(currentPurchase.ClubsContribution, ContributionCondition.PURCHASE_PACKAGE, false);
	}

	private void Awake()
	{
		base.gameObject.transform.parent = null;
		_instance = this;
		Object.DontDestroyOnLoad(base.gameObject);
		_initialized = true;
	}

	public static ClubsBonusHandler Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject target = new GameObject("ClubsBonusHandler");
				_instance = target.AddComponent<ClubsBonusHandler>();
			}
			return _instance;
		}
	}
}
