/*
 * Shows one limited-time perk as a tile that switches between an active look and a greyed-out
 * look. Setting currentPerk runs Refresh, which hides the tile when the perk cannot be offered,
 * fills one or two title labels and the icon for that perk, and records whether its timed sale is
 * running. The UpdateLogic override polls that state, restyles the tile only when it changes and,
 * while the sale is active, writes the remaining time. ExtendTiming forwards a renewal purchase to
 * LimitedTimePerksManager.
 */
using UnityEngine;

public class LimitedTimePerksDisplay : FrameSkipper
{
	/// <summary>
	/// Operations that setTitleUILabels applies to every title label at once.
	/// </summary>
	private enum LabelAction
	{
		Reset		= 0,
		SetEnable	= 1,
		SetEnableStyle	= 2,
		SetDisableStyle	= 3
	}
	
	private SaleType _currentPerk;
	/// <summary>
	/// Assigning a perk rebuilds the tile through Refresh straight away, even when the value is
	/// unchanged.
	/// </summary>
	public SaleType currentPerk {
		get {
			return _currentPerk;
		}
		set {
			_currentPerk = value;
			Refresh();
		}
	}
	
	[SerializeField] private UILabel titleSingleLabel;
	[SerializeField] private UILabel titleTopSmallLabel;
	[SerializeField] private UILabel titleBottomBigLabel;
	[SerializeField] private UILabel titleTopBigLabel;
	[SerializeField] private UILabel titleBottomSmallLabel;
	[SerializeField] private UILabel timeLabel;
	[SerializeField] private UILabel activeLabel;
	[SerializeField] private UILabel vipOnlyLabel;
	
	public GameObject timeGroup;
    public UILabel	priceLabel;
	[SerializeField] public GameObject saleButton;
	[SerializeField] private GameObject enableGroup;
	[SerializeField] private GameObject disableGroup;
	
	public UISprite	iconSprite;
	
	/// <summary>
	/// Icons indexed per perk: entries 0 to 9 are used in order from Jackpot to 2x tournament
	/// winnings, and the VIP-only variants share their base perk's icon.
	/// </summary>
	public string[]	spriteNames;
	/// <summary>
	/// The grey colours style the tile while the perk's sale is inactive, and the original colours
	/// restore it when active; the text colours also tint the icon.
	/// </summary>
	public Color	greyTextColor;
	public Color	greyOutlineColor;
	public Color	originalTextColor;
	public Color	originalOutlineColor;
	
	/// <summary>
	/// Built on first use from the five title labels; null entries are skipped by every action.
	/// </summary>
	private UILabel[]	titleLabels;
	/// <summary>
	/// Last observed active state, which UpdateLogic compares against so it restyles only on a
	/// change.
	/// </summary>
	private bool		isTimedSaleActive;	
	
	private void Refresh()
	{
		// A perk the game does not allow stays visible only while its timed sale is already
		// running.
		if (!SalesHandler.GameAllowsSale(currentPerk) && !TimedSalesHandler.Instance.IsTimedSaleActive(currentPerk))
		{
			NGUITools.SetActive(this.gameObject, false);
			return;
		}
		else if (!TimedSalesHandler.Instance.IsTimedSaleActive(currentPerk))
		{
			// VIP-only variants are shown only while active; an inactive one hides the tile even
			// when the game allows it.
			if (currentPerk == SaleType.TimedSale1_Jackpot_VIPONLY || currentPerk == SaleType.TimedSale3_DoubleUp_VIPONLY)
			{
				NGUITools.SetActive(this.gameObject, false);
				return;
			}
		}
		
		// Labels are cleared before each fill so no text from a previous perk survives; each case
		// then writes only the labels its layout uses: the single label, a small-over-big pair or
		// a big-over-small pair.
		activeLabel.enabled = true;
		vipOnlyLabel.enabled = false;
		setTitleUILabels(LabelAction.Reset);
		
		switch (currentPerk)
		{
		case SaleType.TimedSale1_Jackpot :
			titleSingleLabel.text = Localization.Localize("5x_jackpot_upper", string.Empty);
			iconSprite.spriteName = spriteNames[0];
			break;
		case SaleType.TimedSale1_Jackpot_VIPONLY :
			titleSingleLabel.text = Localization.Localize("5x_jackpot_upper", string.Empty);
			iconSprite.spriteName = spriteNames[0];
			// VIP-only variants swap the active label for the VIP-only label.
			activeLabel.enabled = false;
			vipOnlyLabel.enabled = true;
			break;
		case SaleType.TimedSale2_Tournament :
			titleTopSmallLabel.text = Localization.Localize("tournaments_upper", string.Empty);
			titleBottomBigLabel.text = Localization.Localize("50%", string.Empty);
			iconSprite.spriteName = spriteNames[1];
			break;
		case SaleType.TimedSale3_DoubleUp :
			titleTopSmallLabel.text = Localization.Localize("2nd_chance_upper", string.Empty);
			titleBottomBigLabel.text = Localization.Localize("DOUBLE_UP", string.Empty);
			iconSprite.spriteName = spriteNames[2];
			break;
		case SaleType.TimedSale3_DoubleUp_VIPONLY :
			titleTopSmallLabel.text = Localization.Localize("2nd_chance_upper", string.Empty);
			titleBottomBigLabel.text = Localization.Localize("DOUBLE_UP", string.Empty);
			iconSprite.spriteName = spriteNames[2];
			activeLabel.enabled = false;
			vipOnlyLabel.enabled = true;
			break;
		case SaleType.TimedSale4_Respin :
			titleTopBigLabel.text = Localization.Localize("respin_upper", string.Empty);
			titleBottomSmallLabel.text = Localization.Localize("free_spins_upper", string.Empty);
			iconSprite.spriteName = spriteNames[3];
			break;
		case SaleType.TimedSale5_UnlockMachines :
			titleTopSmallLabel.text = Localization.Localize("unlock_all_upper", string.Empty);
			titleBottomBigLabel.text = Localization.Localize("machines_upper", string.Empty);
			iconSprite.spriteName = spriteNames[4];
			break;
		case SaleType.TimedSale6_VipFastTrack :
			titleSingleLabel.text = Localization.Localize("2x_vip_points", "2X VIP POINTS");
			iconSprite.spriteName = spriteNames[5];
			break;
		case SaleType.TimedSale7_2xChanceToWinJackpot	:
			titleTopSmallLabel.text = Localization.Localize("2X_chance", "2X CHANCE");
			titleBottomBigLabel.text = Localization.Localize("to_win_jackpot", "TO WIN JACKPOT");
			iconSprite.spriteName = spriteNames[6];
			break;
		case SaleType.TimedSale8_2xXP				:
			titleSingleLabel.text = Localization.Localize("2x_XP", "2X XP").ToUpper();
			iconSprite.spriteName = spriteNames[7];
			break;
		case SaleType.TimedSale9_2xQueensFavorWinning	:
			titleTopBigLabel.text = Localization.Localize(QueensFavorManager.GetLocalizationKey("Title_Line_01"), "2X HOUSE");
			titleBottomSmallLabel.text = Localization.Localize(QueensFavorManager.GetLocalizationKey("Title_Line_02"), "PRIZE");
			iconSprite.spriteName = spriteNames[8];
			break;
		case SaleType.TimedSale10_2xTournamentWinning	:
			titleTopSmallLabel.text = Localization.Localize("2x_tournament", "2X TOURNAMENT");
			titleBottomBigLabel.text = Localization.Localize("winnings", "WINNINGS").ToUpper();
			iconSprite.spriteName = spriteNames[9];
			break;
		}
		
		// Keeps only the title labels given non-empty text above; for Tournament, just the
		// top-small and bottom-big labels stay active.
		setTitleUILabels(LabelAction.SetEnable);
		
		isTimedSaleActive = TimedSalesHandler.Instance.IsTimedSaleActive(currentPerk);
		UpdateUITimedSale();
	}
	
	private void setTitleUILabels(LabelAction action)
	{
		if (titleLabels == null)
		{
			// The order here fixes the order in which every action walks the labels.
			titleLabels = new UILabel[]{titleSingleLabel, titleTopSmallLabel, titleBottomBigLabel, titleTopBigLabel, titleBottomSmallLabel};
		}
		
		for (int i = 0; i < titleLabels.Length; i++)
		{
			if (titleLabels[i] != null)
			{
				switch (action)
				{
				case LabelAction.Reset :
					titleLabels[i].text = string.Empty;
					break;
				case LabelAction.SetEnable :
					titleLabels[i].gameObject.SetActive(titleLabels[i].text != string.Empty);
					break;
				case LabelAction.SetEnableStyle :
					titleLabels[i].color = originalTextColor;
					titleLabels[i].effectColor = originalOutlineColor;
					break;
				case LabelAction.SetDisableStyle :
					titleLabels[i].color = greyTextColor;
					titleLabels[i].effectColor = greyOutlineColor;
					break;
				}
			}
		}
	}
	
	private void UpdateUITimedSale()
	{
		if (isTimedSaleActive)
		{
			timeGroup.SetActive(true);
			saleButton.SetActive(true);
			enableGroup.SetActive(true);
			disableGroup.SetActive(false);
			iconSprite.color = originalTextColor;
			setTitleUILabels(LabelAction.SetEnableStyle);
			// The price text is the renew text, three spaces, then "$" and the handler's price
			// point for this perk.
			priceLabel.text = Localization.Localize("renew_upper", "RENEW") + "   $" + TimedSalesHandler.Instance.GetPricePointForLTO(currentPerk);
		}
		else
		{
			// An inactive perk hides its timer, renew button and enabled group, and greys the icon
			// and titles.
			timeGroup.SetActive(false);
			saleButton.SetActive(false);
			enableGroup.SetActive(false);
			disableGroup.SetActive(true);
			iconSprite.color = greyTextColor;
			setTitleUILabels(LabelAction.SetDisableStyle);
		}
	}
	
	protected override void UpdateLogic ()
	{
		bool _isTimedSaleActive = TimedSalesHandler.Instance.IsTimedSaleActive(currentPerk);
		
		// Restyling runs only when the active state flips, not on every update.
		if (isTimedSaleActive != _isTimedSaleActive)
		{
			isTimedSaleActive = _isTimedSaleActive;
			UpdateUITimedSale();
		}
		
		if (isTimedSaleActive)
		{
			System.TimeSpan remainTime = TimedSalesHandler.Instance.GetRemainingTimeForLTO(currentPerk);
			// Each component is padded to two digits, so 1 hour 5 minutes 9 seconds shows
			// "01:05:09"; Hours is the TimeSpan component, ranging 0 to 23.
			timeLabel.text = string.Format("{0}:{1}:{2}", remainTime.Hours.ToString("00"), remainTime.Minutes.ToString("00"), remainTime.Seconds.ToString("00"));
		}
	}
	
	/// <summary>
	/// Renewal goes through LimitedTimePerksManager, which asks TimedSalesHandler to extend this
	/// perk.
	/// </summary>
	private void ExtendTiming()
	{
		LimitedTimePerksManager.Instance.Purchase(currentPerk);
	}
}
