/*
 * Button for one power spin package: it shows a title, icon and price, records whether a purchase
 * is needed, and plays a particle effect on click when nothing has to be bought.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class PowerSpinItemButton: MonoBehaviour 
{
	[HideInInspector]
	public string powerUpString;
	[HideInInspector]
	public string packageID;
	public UILabel titleLabel;
	public UISprite icon;
	public UILabel priceLabel;
	public ParticleSystem particleEffect;
	public Transform priceRoot;

	[HideInInspector]
	public bool purchaseNeeded;

	[System.NonSerialized]
	public UIButtonLog button;
	
	public void Awake()
	{
		// The `as` cast leaves button null when no UIButtonLog is attached.
		button = gameObject.GetComponent(typeof(UIButtonLog)) as UIButtonLog;
	}
	public void Update()
	{
	}
	
	public void SetButtonTitle(string title){
		titleLabel.text = title;
	}
	/// <summary>
	/// A quantity of zero or less means a purchase is needed and shows the price with two decimals,
	/// so 1.5 shows as $1.50. Otherwise no purchase is needed, and only a zero price changes the
	/// label, to the localized free text.
	/// </summary>
	public void Setup(int quantity, float price){
		if(quantity <= 0)
		{	
			if(priceRoot != null)
				NGUITools.SetActive(priceRoot.gameObject, true);
			
			purchaseNeeded = true;

			priceLabel.text = "$" + price.ToString("0.00");
		}
		
		else
		{
			if(priceRoot != null)
				NGUITools.SetActive(priceRoot.gameObject, true);
			
			purchaseNeeded = false;
			
			if (price == 0f)
			{
				priceLabel.text = Localization.Localize("free!", string.Empty);
			}
		}	
	}


	public void OnClick()
	{
		// The effect plays only when the item is owned, not when it must be bought.
		if(particleEffect && !purchaseNeeded){
			particleEffect.Play();
		}
		
	}
}
