/*
 * One package button of the store. Setup shows the package's amount and price (and its regular
 * price when it is on sale); a click buys the package through App.Purchases.
 */
using UnityEngine;

public class StoreItemButton : MonoBehaviour
{
	public UILabel amountLabel;
	public UILabel priceLabel;
	public UILabel falsePriceLabel;

	private PurchaseModel package;

	public PurchaseModel Package
	{
		get { return package; }
	}

	public void Setup(PurchaseModel purchase)
	{
		package = purchase;

		if (amountLabel != null)
		{
			amountLabel.text = purchase.Amount.ToString(Game.numberFormatInt);
		}
		if (priceLabel != null)
		{
			priceLabel.text = purchase.SalePrice.ToString("$#,##0.00");
		}
		if (falsePriceLabel != null)
		{
			bool onSale = purchase.FalsePrice > purchase.SalePrice;
			NGUITools.SetActive(falsePriceLabel.gameObject, onSale);
			falsePriceLabel.text = purchase.FalsePrice.ToString("$#,##0.00");
		}
	}

	private void OnClick()
	{
		if (package == null)
		{
			return;
		}
		VipPreviewer.NewPackSelected(package);
		App.Purchases.Purchase(package.Id);
	}
}
