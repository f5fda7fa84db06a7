/*
 * Renders a limited-time offer window on top of the shared sale window behaviour. Refresh picks
 * which title object and which countdown group to show from the sale type, fills the description,
 * credits, price and title labels from localization lookups, then calls RefreshTimer. The base
 * class also calls RefreshTimer every 30 frames; it rewrites both countdown labels, or closes the
 * window once the sale is no longer valid. RegisterListeners wires two buttons: one opens the
 * store's credit buy window, the other buys the package tied to the current sale. The two public
 * static lookups map a sale type to localized text.
 */
using UnityEngine;
using Com.EpixCode.Util.Events.EpixEvents;

public class LimitedTimeOfferWindow : SaleWindow
{
	/// <summary>
	/// Event name listened for on purchaseButtonTwo; its clicks go to OnPurchasePointSale instead
	/// of the base purchase handler.
	/// </summary>
	public const string PurchasePricePointEvent = "OnPurchasePointClicked";
	
	[SerializeField]
	private UILabel saleTitleLabelTwo;
	
	[SerializeField]
	private UILabel creditsAmountLabel;
	
	[SerializeField]
	private UILabel saleTitleLabel;
	
	[SerializeField]
	private UILabel priceLabel;
	
	[SerializeField]
	private GameObject purchaseButtonTwo;
	
	[SerializeField]
	private GameObject[] titleObject;
	
	[SerializeField]
	private GameObject badgeCountdownGroup;
	
	[SerializeField]
	private GameObject lineCountdownGroup;
	
	[SerializeField]
	private GameObject extraCreditsGroup;
	
	[SerializeField]
	public UILabel lineCountdownLabel;
	
	protected override void Refresh ()
	{
		if (currentSale == null)
		{
			return;
		}
				
		// Offset of the sale type from TimedSale1_Jackpot, used as an index into titleObject, so a
		// Jackpot sale selects entry 0.
		int titleIndex = (int)currentSale.saleType - (int)SaleType.TimedSale1_Jackpot;
		
		// Every title object is hidden first so only the one for this sale type ends up visible;
		// the countdown groups below are toggled only when title objects are assigned.
		if (titleObject.Length > 0)
		{
			for (int i = 0; i < titleObject.Length; i++)
			{
				titleObject[i].SetActive(false);
			}
			
			// A sale type whose offset reaches past the array leaves all title objects hidden.
			if (titleIndex < titleObject.Length)
				titleObject[titleIndex].SetActive(true);
			
			// Jackpot, Tournament and UnlockMachines sales use the badge countdown, and the other
			// listed timed types use the single-line countdown; any unlisted type leaves both
			// groups as they were.
			switch (currentSale.saleType)
			{
			case SaleType.TimedSale1_Jackpot :		case SaleType.TimedSale2_Tournament :	case SaleType.TimedSale5_UnlockMachines :	
				badgeCountdownGroup.SetActive(true);
				lineCountdownGroup.SetActive(false);
				break;
				
			case SaleType.TimedSale3_DoubleUp :		case SaleType.TimedSale4_Respin :		case SaleType.TimedSale6_VipFastTrack :
			case SaleType.TimedSale7_2xChanceToWinJackpot :			case SaleType.TimedSale8_2xXP :	case SaleType.TimedSale10_2xTournamentWinning:
				badgeCountdownGroup.SetActive(false);
				lineCountdownGroup.SetActive(true);
				break;
			case SaleType.TimedSale9_2xQueensFavorWinning:
				badgeCountdownGroup.SetActive(false);
				lineCountdownGroup.SetActive(true);
				break;
			}
		}
		
		if (saleDescriptionLabel)
	    {
			// The localized description is a format string whose {0} receives the price, for
			// example a 4.99 price point becomes "4.99"; larger prices gain a group separator, so
			// 1234.5 becomes "1,234.5".
			saleDescriptionLabel.text = string.Format(GetDescriptionForLimitedTimeOffer(currentSale.saleType), currentSale.pricePoint.ToString("##,##.##"));
	    }
		
		if (creditsAmountLabel)
	    {
			// Credit count comes from TimedSalesHandler for this sale's price-point package and is
			// shown with thousands separators and no decimals.
			creditsAmountLabel.text = TimedSalesHandler.Instance.GetCreditsFromPricePointPackage(currentSale).ToString("##,###");
	    }
		
		if (priceLabel)
	    {
			priceLabel.text = Localization.Localize("for_lower", string.Empty) + " $" + currentSale.pricePoint.ToString("##,##.##");
	    }
		
		if (saleTitleLabelTwo)
	    {
			saleTitleLabelTwo.text = GetTitleForLimitedTimeOffer(currentSale.saleType);
	    }
		
		// Only the Jackpot sale shows this separate title label; every other type hides it.
		if (saleTitleLabel)
	    {
			if (currentSale.saleType == SaleType.TimedSale1_Jackpot)
			{
				saleTitleLabel.text = Localization.Localize("unlock_the_upper",string.Empty);
				
				NGUITools.SetActive(saleTitleLabel.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(saleTitleLabel.gameObject, false);
			}
	    }
		// The timer text is written at once, so the window does not wait for the next periodic
		// update to show the countdown.
		RefreshTimer();
	}
	
	/// <summary>
	/// Same expiry handling as the base class, but the countdown goes into two labels, each with
	/// its own localized prefix.
	/// </summary>
	protected override void RefreshTimer ()
	{
		if (currentSale == null) 
		{
			return;
		}
		
		// An invalid sale hides the window and tells SaleWindowManager before any label is
		// touched.
		if (!currentSale.Valid)
		{
			NGUITools.SetActive(gameObject, false);
			SaleWindowManager.Instance.SaleExpired();
			return;
		}
		
		if (countDownLabel)
		{
			System.TimeSpan remainTime = currentSale.RemainingTime;
			if (remainTime.TotalSeconds > 0)
			{
				// Only the minutes and seconds components are shown, each padded to two digits: 3
				// minutes 7 seconds left becomes "03:07".
				string s_Minutes = (remainTime.Minutes > 9) ? remainTime.Minutes.ToString() : "0" + remainTime.Minutes;
				string s_Seconds = (remainTime.Seconds > 9) ? remainTime.Seconds.ToString() : "0" + remainTime.Seconds;
				 
				countDownLabel.text = Localization.Localize("limited_time_offer_upper", string.Empty) + s_Minutes + ":" + s_Seconds;
			}
			else
			{
				countDownLabel.text = Localization.Localize("Expired", string.Empty);
			}
		}
		
		if (lineCountdownLabel)
		{
			System.TimeSpan remainTime = currentSale.RemainingTime;
			if (remainTime.TotalSeconds > 0)
			{
				string s_Minutes = (remainTime.Minutes > 9) ? remainTime.Minutes.ToString() : "0" + remainTime.Minutes;
				string s_Seconds = (remainTime.Seconds > 9) ? remainTime.Seconds.ToString() : "0" + remainTime.Seconds;
				 
				// The line variant uses its own localization key and puts two spaces between the
				// prefix and the time.
				lineCountdownLabel.text = Localization.Localize("limited_time_offer_no_break_upper", "LIMITED TIME OFFER!") + "  " + s_Minutes + ":" + s_Seconds;
			}
			else
			{
				lineCountdownLabel.text = Localization.Localize("Expired", string.Empty);
			}
		}
	}
	
	/// <summary>
	/// Guarded by the shared registered flag, so repeated CheckIn calls do not add both listeners
	/// again.
	/// </summary>
	protected override void RegisterListeners ()
	{
		if (registered)
		{
			return;
		}
		this.AddEventListener(PurchaseSaleEvent, purchaseButtonOne, OnPurchaseSale);
		this.AddEventListener(PurchasePricePointEvent, purchaseButtonTwo, OnPurchasePointSale);		
		registered = true;
	}
	
	/// <summary>
	/// The first button opens the store's credits buy window instead of going through
	/// SaleWindowManager as the base class does.
	/// </summary>
	protected override void OnPurchaseSale (IEventObject clickedObject)
	{
		StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
	}
	
	/// <summary>
	/// Buys whatever purchase ID SalesHandler maps from the current sale.
	/// </summary>
	protected void OnPurchasePointSale (IEventObject clickedObject)
	{
		App.Purchases.Purchase(SalesHandler.GetPurchaseIdBySale(currentSale));
	}
	
	/// <summary>
	/// Maps a timed sale type to its localized description template; VipFastTrack through
	/// TournamentWinning pass English templates with a {0} price slot as the second argument, and
	/// any other type gets the not-implemented text.
	/// </summary>
	public static string GetDescriptionForLimitedTimeOffer(SaleType saleType)
	{
		switch(saleType){
			case SaleType.TimedSale1_Jackpot :
				return Localization.Localize("time_sale_1", string.Empty);
			case SaleType.TimedSale2_Tournament :
				return Localization.Localize("time_sale_2", string.Empty);
			case SaleType.TimedSale3_DoubleUp :
				return Localization.Localize("time_sale_3", string.Empty);
			case SaleType.TimedSale4_Respin :
				return Localization.Localize("time_sale_4", string.Empty);
			case SaleType.TimedSale5_UnlockMachines :
				return Localization.Localize("time_sale_5", string.Empty);
			case SaleType.TimedSale6_VipFastTrack :
				return Localization.Localize("time_sale_6", "Make any ${0}+ purchase to unlock\n2x VIP Point on all purchases for 1 hour!");
			case SaleType.TimedSale7_2xChanceToWinJackpot :
				return Localization.Localize("time_sale_7", "Make any ${0}+ purchase to unlock\n2x chance to win Jackpot for 2 hours!");
			case SaleType.TimedSale8_2xXP :
				return Localization.Localize("time_sale_8", "Make any ${0}+ purchase to unlock\n2x XP for 1 hour. Level Up 2x quicker!");
			case SaleType.TimedSale9_2xQueensFavorWinning :
				// The QueensFavor key is built by QueensFavorManager instead of being fixed here.
				return Localization.Localize(QueensFavorManager.GetLocalizationKey("Timed_Sale_Text"), "Make any ${0}+ purchase to unlock\n2x House Prize Winnings for 1 hour!");
			case SaleType.TimedSale10_2xTournamentWinning :
				return Localization.Localize("time_sale_10", "Make any ${0}+ purchase to unlock\n2x Tournament Winnings for 2 hour!");
			default :
				return Localization.Localize("not_implemented_lower", string.Empty);
		}
	}
	
	/// <summary>
	/// Maps a timed sale type to its localized title, used for saleTitleLabelTwo; any other type
	/// also gets the not-implemented text.
	/// </summary>
	public static string GetTitleForLimitedTimeOffer(SaleType saleType)
	{
		switch(saleType){
			case SaleType.TimedSale1_Jackpot :
				return Localization.Localize("5x_jackpot_upper", string.Empty);
			case SaleType.TimedSale2_Tournament :
				return Localization.Localize("50_off_tournament_entry_lower", string.Empty);
			case SaleType.TimedSale3_DoubleUp :
				return Localization.Localize("2nd_chance_double_up_lower", string.Empty);
			case SaleType.TimedSale4_Respin :
				return Localization.Localize("repin_free_spin_lower", string.Empty);
			case SaleType.TimedSale5_UnlockMachines :
				return Localization.Localize("time_to_play_lower", string.Empty);
			case SaleType.TimedSale6_VipFastTrack :
				return Localization.Localize("title_time_sale_6", string.Empty);
			case SaleType.TimedSale7_2xChanceToWinJackpot :
				return Localization.Localize("title_time_sale_7", string.Empty);
			case SaleType.TimedSale8_2xXP :
				return Localization.Localize("title_time_sale_8", string.Empty);
			case SaleType.TimedSale9_2xQueensFavorWinning :
				return Localization.Localize("title_time_sale_9", string.Empty);
			case SaleType.TimedSale10_2xTournamentWinning :
				return Localization.Localize("title_time_sale_10", string.Empty);
			default :
				return Localization.Localize("not_implemented_lower", string.Empty);
		}
	}
}
