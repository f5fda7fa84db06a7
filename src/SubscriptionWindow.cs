/*
 * Drives the subscription offer window. On each enable, Repaint reads amounts from
 * SubscriptionHandler and the VIP percent from VipHandler to fill the labels. It switches the
 * bonus heading and button between trial and subscribe wording, and prices the offer's total for
 * the promo label. The subscribe button is wired in Awake, unwired in OnDestroy, and forwards
 * clicks to SubscriptionsManager.PurchaseSubscription.
 */
using UnityEngine;

public class SubscriptionWindow : MonoBehaviour
{

    public const string PurchaseSubscription = "OnPurchaseSubscription";

    [SerializeField] private GameObject subscribeButton;
    [SerializeField] private UILabel quantityOneLabel;
    [SerializeField] private UILabel quantityTwoLabel;
    [SerializeField] private UILabel quantityThreeLabel;
    [SerializeField] private UILabel priceLabel;
    [SerializeField] private UILabel eachWeekMathLabel;
    [SerializeField] private UILabel signupBonusMathLabel;
    [SerializeField] private UILabel signupResumeBonusLabel;
    [SerializeField] private UILabel subscribeButtonLabel;
    [SerializeField] private GameObject freeTrialUiParent;
	[SerializeField] private UILabel promoValueLabel;

	/// <summary>
	/// Also true when there is no handler or no current subscription, so a missing record shows the
	/// free-trial wording.
	/// </summary>
	public bool NeverSubscribed
	{
		get
		{
			if (SubscriptionHandler.Instance == null)
			{
				return true;
			}
			if (SubscriptionHandler.Instance.CurrentSubscription == null)
			{
				return true;
			}
			return (SubscriptionHandler.Instance.CurrentSubscription.Status == SubscriptionStatus.Never_Subscribed);
		}
	}

    private void Awake()
    {
        this.AddEventListener(PurchaseSubscription, subscribeButton, OnPurchase);
    }

    private void OnEnable()
    {
        Repaint();
    }

    void Repaint()
    {
        //Show VIP utilities & percentage here
        decimal initialBonus = SubscriptionHandler.Instance.GetInitialBonus();
        decimal periodicAmount = SubscriptionHandler.Instance.GetPeriodicAmount();
        // Converts a fraction to a percentage, e.g. 0.25 becomes 25 in the label text.
        float vipBonusPercent = (VipHandler.Instance.GetPurchasePercentWithoutFirst() * 100f);

        if (eachWeekMathLabel)
        {
            // Example: a periodic amount of 5000 with 25 percent reads "$5,000 + VIP (25%)".
            eachWeekMathLabel.text = string.Format("{0} + VIP ({1}%)", periodicAmount.ToString("$#,##0"), vipBonusPercent.ToString());
        }
        if (signupBonusMathLabel)
        {
            signupBonusMathLabel.text = string.Format("{0} + VIP ({1}%)", initialBonus.ToString("$#,##0"), vipBonusPercent.ToString());
        }

        decimal bonus = SubscriptionHandler.Instance.GetInitialBonus(true);
        decimal periodicQuantity = SubscriptionHandler.Instance.GetPeriodicAmount(true);
        if (quantityOneLabel)
        {
            quantityOneLabel.text = periodicQuantity.ToString("##,##0");
        }
        if (quantityTwoLabel)
        {
            quantityTwoLabel.text = bonus.ToString("##,##0");
        }
        if (quantityThreeLabel)
        {
            // Shows the initial amount plus three periodic payments: 10,000 + 2,000 * 3 shows
            // "16,000".
            quantityThreeLabel.text = (SubscriptionHandler.Instance.GetInitialAmount(true) + periodicQuantity * 3).ToString("##,##0");
        }
        if (priceLabel)
        {
			priceLabel.text = "$" + SubscriptionHandler.Instance.GetSubscriptionPrice().ToString("0.00");
		}
        if (NeverSubscribed)
        {
            if (signupResumeBonusLabel)
            {
                signupResumeBonusLabel.text = Localization.Localize("subscribe_signup_bonus", "SIGNUP BONUS");
            }
            if (subscribeButtonLabel)
            {
                subscribeButtonLabel.text = Localization.Localize("subscribe_start_trial", "START FREE TRIAL");
            }
        }
        else
        {
            if (signupResumeBonusLabel)
            {
                signupResumeBonusLabel.text = Localization.Localize("subscribe_resume_bonus", "RESUME BONUS");
            }
            if (subscribeButtonLabel)
            {
                subscribeButtonLabel.text = Localization.Localize("subscribe_upper", "SUBSCRIBE");
            }
        }
        NGUITools.SetActive(freeTrialUiParent, NeverSubscribed);

		if (promoValueLabel)
		{
			// Uses the same total as the third quantity, priced through GetRegularPrice and shown
			// in whole dollars.
			promoValueLabel.text = GetRegularPrice(SubscriptionHandler.Instance.GetInitialAmount(true) + periodicQuantity * 3).ToString("$#0");
		}
	}

	private float GetRegularPrice(decimal amount)
	{
		// decimal.ToInt32 drops the fraction, so 16,000.9 becomes 16,000.
		int amountInt = decimal.ToInt32(amount);
		PurchaseModel nearestPackage = StoreController.GetNearestPackageToAmount(amountInt);
		if (nearestPackage != null) {
			return nearestPackage.SalePrice;
		}

		// Without a nearby package, the price is the amount divided by the per-dollar rate,
		// rounded up: 16,500 at 1,000 per dollar gives 16.5, returned as 17.
		return Mathf.Ceil(amountInt / SubscriptionWindow.GetAmountPerDollar());
	}

	public static float GetAmountPerDollar()
	{
		return PackagesManager.GetAmountPerUnitSpent();
	}

    void OnPurchase(IEventObject obj = null)
    {
        SubscriptionsManager.Instance.PurchaseSubscription();
    }

    private void OnDestroy()
    {
        this.RemoveEventListener(PurchaseSubscription, subscribeButton, OnPurchase);
    }


}
