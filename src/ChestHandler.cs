/*
 * Handles purchases whose id contains "_chest". It reads the chest number from the id's last
 * character, hands it to DailyTreasureManager and skips the store after receipts.
 */
using UnityEngine;

public class ChestHandler : SpecialPurchaseHandler
{
	[SerializeField]
	public override string PackageId
	{
		get
		{
			return "_chest1";
		}
	}

	public override void HandlePurchase(ref PurchaseModel purchased)
	{
		string text = purchased.Id;
		if (!string.IsNullOrEmpty(text))
		{
			// Only the last character counts, so an id ending in 3 gives chest 3.
			int chestNum = int.Parse(text[text.Length - 1].ToString());
			purchased.ShowStoreAfterReceipts = false;
			purchased.FastTrackReceipts = true;
			DailyTreasureManager.Instance.PurchasedChance(chestNum);
		}
	}

	public override void HandlePurchaseFailed()
	{
	}

	public override bool CanHandlePurchase(string id)
	{
		if (id.Contains("_chest"))
		{
			return true;
		}
		return false;
	}
}
