/*
 * Fills the price label once, when the machine is first created. Prices below
 * hideDecimalsInPriceIfAbove keep two decimals, and higher ones are shown as whole numbers with
 * group separators.
 */
using UnityEngine;

public class MachinePrice : MachineDisplay 
{
	[SerializeField] private UILabel priceLabel;
	[SerializeField] private float hideDecimalsInPriceIfAbove = 1f;

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (condition == UpdateCondition.OnFirstCreated)
		{
			if (null == priceLabel)
			{
				// Falls back to a UILabel on this object when none is assigned.
				priceLabel = GetComponent<UILabel>();
			}
			
			LevelDefinition machineLevelDefinition = LevelManager.getLevelDefinition(displayRoot.MachineName);
			
			float price = machineLevelDefinition.price;
			
			// With the default threshold 1, a price of 0.99 shows as "0.99" and 1500 shows as
			// "1,500" in an English culture.
			if(price < hideDecimalsInPriceIfAbove)
			{
				priceLabel.text = price.ToString("0.00");
			}
			else
			{
				priceLabel.text = price.ToString("n0");
			}
		}
	}
}
