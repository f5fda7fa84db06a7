/*
 * Base behaviour for sale popups. CheckIn registers the purchase listener and loads the current
 * sale from SalesHandler; SetCurrentSale stores a sale and redraws the labels through Refresh,
 * which ends in RefreshTimer. Update reruns RefreshTimer every 30 frames, and an invalid sale
 * closes the window and notifies SaleWindowManager. Enabling and disabling the window toggles the
 * manager's background, and disabling also posts OnSalesClosed. Subclasses override Refresh,
 * RefreshTimer, RegisterListeners and the purchase hooks.
 */
using UnityEngine;
using System;
using Com.EpixCode.Util.Events.EpixEvents;

public class SaleWindow : MonoBehaviour
{
	public const string PurchaseSaleEvent = "OnPurchaseClicked";
	
	[SerializeField]
	protected Sale currentSale;
	
	[SerializeField]
	protected UILabel limitedTimeOfferLabel;
	
	[SerializeField]
	protected UILabel countDownLabel;
	
	[SerializeField]
	protected UILabel saleDescriptionLabel;
	
	[SerializeField]
	protected UILabel creditsQuantityLabel;

	[SerializeField]
	protected GameObject purchaseButtonOne;
	
	[SerializeField]
	protected string concatToLTOLabel;
	/// <summary>
	/// Shared by all windows: the timer text is rewritten once per 30 frames, about twice a second
	/// at 60 frames per second.
	/// </summary>
	private static int framesToSkip = 30;
	private int currentFrame = 0;
	
	/// <summary>
	/// Set once listeners are added, so the body of RegisterListeners runs once per window
	/// instance.
	/// </summary>
	protected bool registered = false;
	public SaleWindowType saleWindowType;
	
	public virtual void CheckIn()
	{
		RegisterListeners();
		SetCurrentSale(SalesHandler.Instance.GetCurrentSale());
	}
	
	/// <summary>
	/// Nothing is shown until a sale is set.
	/// </summary>
	public virtual void Show()
	{
		if(currentSale != null)
		{
			NGUITools.SetActive(this.gameObject, true);
		}
	}
	
	public virtual void Hide()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	
	public virtual void SetCurrentSale(Sale sale)
	{
		currentSale = sale;
		Refresh();
	}
	
	protected virtual void Refresh ()
	{
		if (currentSale == null)
		{
			return;
		}
		
		if (saleDescriptionLabel)
	    {
			// The price fills the {0} of the localized template, so 1.99 gives "for $1.99" with
			// the "for ${0}" template.
			saleDescriptionLabel.text = String.Format( Localization.Localize("for_no_color_lower", "for ${0}"), currentSale.pricePoint);
	    }
		
		if (creditsQuantityLabel)
	    {
			creditsQuantityLabel.text = currentSale.amount.ToString("##,##0");
	    }
		
		if (limitedTimeOfferLabel)
		{
			limitedTimeOfferLabel.text = Localization.Localize("limited_time_offer", "LIMITED TIME OFFER") + concatToLTOLabel;
		}
		
		
		RefreshTimer();
	}
	

	protected virtual void RefreshTimer ()
	{
		if (currentSale == null) 
		{
			return;
		}
		
		if (!currentSale.Valid)
		{
			NGUITools.SetActive(gameObject, false);
			SaleWindowManager.Instance.SaleExpired();
			return;
		}
		
		if (countDownLabel)
		{
			TimeSpan remainTime = currentSale.RemainingTime;
			if (remainTime.TotalSeconds > 0)
			{
				string s_Minutes = (remainTime.Minutes > 9) ? remainTime.Minutes.ToString() : "0" + remainTime.Minutes;
				string s_Seconds = (remainTime.Seconds > 9) ? remainTime.Seconds.ToString() : "0" + remainTime.Seconds;
				 
				// Minutes and seconds are padded to two digits, and the NGUI colour-end tag [-] is
				// appended.
				countDownLabel.text = s_Minutes + ":" + s_Seconds + "[-]";
			}
			else
			{
				countDownLabel.text = Localization.Localize("Expired", string.Empty);
			}
		}
	}
	
	private void Update()
	{
		currentFrame ++;
		
		// Fires on every 30th frame; resetting to 0 keeps the counter small.
		if(currentFrame % framesToSkip == 0)
		{
			currentFrame = 0;		
			RefreshTimer();
		}
	}

	private void OnDestroy()
	{
		UnregisterListeners();
	}
	
	/// <summary>
	/// Unity calls Reset in the editor; here it reloads the current sale from SalesHandler.
	/// </summary>
	private void Reset()
	{
		SetCurrentSale(SalesHandler.Instance.GetCurrentSale());
		Refresh();
	}
	
	protected virtual void OnPurchaseSale(IEventObject clickedObject)
	{
		Purchase();
	}
	
	private void OnEnable()
	{
		SaleWindowManager.Instance.ShowBackground(true);
	}
	
	/// <summary>
	/// Other listeners learn that the sale popup closed through the OnSalesClosed notification.
	/// </summary>
	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSalesClosed");
		SaleWindowManager.Instance.ShowBackground(false);
	}

	protected virtual void RegisterListeners()
	{
		if (registered)
		{
			return;
		}
		
		this.AddEventListener(PurchaseSaleEvent, purchaseButtonOne, OnPurchaseSale);		
		
		registered = true;
	}
	
	protected virtual void UnregisterListeners()
	{
		// Skipped when the button reference is already gone, for example during teardown.
		if (purchaseButtonOne != null)
		{
			this.RemoveEventListener(PurchaseSaleEvent, purchaseButtonOne, OnPurchaseSale);
		}
	}
	
	protected virtual void Purchase()
	{
		SaleWindowManager.Instance.Purchase();
	}
}
