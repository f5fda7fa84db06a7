/*
 * Fills a VIP reminder sale window from the store package nearest to the current sale, showing its
 * price, its base credits and its credits with the VIP bonus added.
 */
using UnityEngine;

public class ReminderVipSaleWindow : SaleWindow
{	
	[SerializeField]
	protected UILabel otherCreditsQuantityLabel;
	
	[SerializeField]
	protected UILabel descriptionVipCredits;
	
	protected override void Refresh ()
	{
		if (currentSale == null)
		{
			return;
		}
		
		PurchaseModel selectedSale = SalesHandler.GetNearestSalePackage(currentSale);
		
		// With no matching package, the labels keep their earlier text.
		if (selectedSale == null)
		{
			return;			
		}	
		
		if (descriptionVipCredits)
	    {
			
			// The fraction from VipHandler is scaled to a percent, so 0.25 shows as 25.
			float vipPurchasePercent = VipHandler.Instance.GetPurchasePercentByLevel(-1) * 100;
			
			descriptionVipCredits.text = string.Format( Localization.Localize("includes_vip_bonus", "Includes your \n+{0}% VIP Bonus"), vipPurchasePercent);
	    }
		
		if (saleDescriptionLabel)
	    {
			saleDescriptionLabel.text = "$" + selectedSale.SalePrice;
	    }
		
		if (creditsQuantityLabel)
	    {
			// The total adds VipHandler's extra amount to the package credits; the plain credits
			// go to the other label.
			decimal vipCredits = selectedSale.Credits + VipHandler.Instance.GetAdditionalAmountByAmount(selectedSale.Credits, false);
			
			creditsQuantityLabel.text = vipCredits.ToString("##,##0");
	    }
		
		if (otherCreditsQuantityLabel)
	    {
			otherCreditsQuantityLabel.text = selectedSale.Credits.ToString("##,##0");
	    }
	}
}
