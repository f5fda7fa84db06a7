/*
 * Handles three power-spin package ids listed in a static table, each with its own multiplier. A
 * completed purchase posts OnPowerupPurchaseSucceeded carrying the matching multiplier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerSpinPurchaseHandler : SpecialPurchaseHandler
{
    private static List<Dictionary<string, object>> SpecialPurchases;

    /// <summary>
    /// Multipliers are stored as boxed ints, which HandlePurchase unboxes with an int cast. Prices
    /// are strings and are not read in this class.
    /// </summary>
    static PowerSpinPurchaseHandler()
    {
        var list = new List<Dictionary<string, object>>();
        list.Add(new Dictionary<string, object>
        {
            { "id", "slots_powerspin6" },
            { "price", "3.99" },
            { "multiplier", 3 }
        });
        list.Add(new Dictionary<string, object>
        {
            { "id", "slots_powerspin7" },
            { "price", "4.99" },
            { "multiplier", 4 }
        });
        list.Add(new Dictionary<string, object>
        {
            { "id", "slots_powerspin8" },
            { "price", "5.99" },
            { "multiplier", 5 }
        });
        SpecialPurchases = list;
    }

    public override void HandlePurchase(ref PurchaseModel purchased)
	{
		if (string.IsNullOrEmpty(purchased.Id))
		{
			Debug.LogError("WHOOPS. Purchase id is null!");
			return;
		}
		int num = 0;
		// Matches on any value in an entry, not only "id". The last matching entry wins, and 0 is
		// sent when none match.
		foreach (Dictionary<string, object> specialPurchase in SpecialPurchases)
		{
			if (specialPurchase.ContainsValue(purchased.Id))
			{
				if (specialPurchase.ContainsKey("multiplier"))
				{
					num = (int)specialPurchase["multiplier"];
				}
			}
		}
		Hashtable hashtable = new Hashtable();
		hashtable.Add("multiplier", num);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnPowerupPurchaseSucceeded", hashtable);
	}

	public static void SpecialPurchase(string id)
	{
		App.Purchases.Purchase(id);
	}

	/// <summary>
	/// Uses the same value-based match as HandlePurchase, so any id listed in the table is
	/// accepted.
	/// </summary>
	public override bool CanHandlePurchase(string id)
	{
		foreach (Dictionary<string, object> specialPurchase in SpecialPurchases)
		{
			if (specialPurchase.ContainsValue(id))
			{
				return true;
			}
		}
		return false;
	}

	public override string PackageId
	{
		get
		{
			return "BLAH BLAH BLAH";
		}
	}
}
