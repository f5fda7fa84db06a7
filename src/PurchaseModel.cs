/*
 * One store package, or one purchase on its way through the handlers: its id and prices, the goods
 * it grants (added with AddReward under the DefaultHandler keys), and what the VIP, clubs, scratch
 * card and sale handlers add to it. The flags tell the store how to show the receipts afterwards.
 */
using System;

public class PurchaseModel
{
	public string Id { get; set; }
	public Consumable PurchaseType { get; set; }
	public PurchaseFeatureSource PurchaseSource { get; set; }
	public float SalePrice { get; set; }
	public float FalsePrice { get; set; }
	/// <summary>
	/// Index of the package among the store's defaults; -1 when it is not one of them.
	/// </summary>
	public int DefaultPackage { get; set; }

	public decimal Credits { get; set; }
	public decimal Keys { get; set; }
	public decimal Eggs { get; set; }
	public decimal Powerups { get; set; }
	public decimal Powerspins { get; set; }

	public bool ShowStoreAfterReceipts { get; set; }
	public bool FastTrackReceipts { get; set; }
	public bool TryFastLane { get; set; }
	public string LTOModifier { get; set; }

	public bool VipApplied { get; set; }
	public int VipLevel { get; set; }
	public int VipContribution { get; set; }
	public decimal VipAddedCredits { get; set; }
	public int VipAddedKeys { get; set; }
	public int VipAddedEggs { get; set; }
	public int VipAddedPowerups { get; set; }

	public bool ClubsApplied { get; set; }
	public int ClubsContribution { get; set; }

	public ScratchCardType TypeOfScratchcard { get; set; }
	public decimal ScratchCardAmount { get; set; }

	public PurchaseModel()
	{
		PurchaseType = Consumable.credits;
		PurchaseSource = PurchaseFeatureSource.Undefined;
		DefaultPackage = -1;
		ShowStoreAfterReceipts = true;
		TryFastLane = true;
		TypeOfScratchcard = ScratchCardType.NONE;
	}

	/// <summary>
	/// The amount of the kind of goods the purchase is for.
	/// </summary>
	public decimal Amount
	{
		get
		{
			switch (PurchaseType)
			{
			case Consumable.keys:
				return Keys;
			case Consumable.eggs:
				return Eggs;
			case Consumable.powerups:
				return Powerups;
			case Consumable.powerspins:
				return Powerspins;
			}
			return Credits;
		}
	}

	/// <summary>
	/// Adds an amount to the goods named by a DefaultHandler key ("credits", "keys", "eggs",
	/// "powerups", "powerspin"); other keys are ignored.
	/// </summary>
	public void AddReward(string kind, decimal amount)
	{
		switch (kind)
		{
		case DefaultHandler.CREDITS:
			Credits += amount;
			break;
		case DefaultHandler.KEYS:
			Keys += amount;
			break;
		case DefaultHandler.EGGS:
			Eggs += amount;
			break;
		case DefaultHandler.POWERUPS:
			Powerups += amount;
			break;
		case DefaultHandler.POWERSPINS:
			Powerspins += amount;
			break;
		}
	}
}
