/*
 * Fills a subscription receipt panel with the continue text, the collected amount and the local
 * day and hour of the next collection, seven days after the last one. Continuing hides the panel
 * and calls DelayShowReceipts.
 */
using UnityEngine;
using System;

public class SubscriptionReceipt : MonoBehaviour {

	[SerializeField] private UILabel collectLabel;
	[SerializeField] private UILabel quantityLabel;
	[SerializeField] private UILabel descriptionLabel;

	public void Setup(decimal cachedAmount = 0m)
	{
		if (collectLabel)
		{
			collectLabel.text = Localization.Localize("CONTINUE");
		}
		if (quantityLabel)
		{
			// Zero, the default, means no amount was passed, so the handler's cached amount is
			// shown instead.
			if (cachedAmount == (decimal)0)
			{
				cachedAmount = SubscriptionHandler.Instance.cachedAmount;
			}
			quantityLabel.text = cachedAmount.ToString("##,##0");
		}
		if (descriptionLabel)
		{
			DateTime nextTimeCollect = SubscriptionHandler.Instance.CurrentSubscription.LastCollected.AddDays(7);
			nextTimeCollect = nextTimeCollect.ToLocalTime();
			// The "htt" format gives the hour and AM/PM, e.g. 15:00 becomes "3PM".
			descriptionLabel.text = string.Format(Localization.Localize("will_be_avail_specific", "Your {0} will be available\nnext {1} at {2}"), Localization.Localize(App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName), Localization.Localize(nextTimeCollect.DayOfWeek.ToString()), nextTimeCollect.ToString("htt"));
		}
	}

	void OnContinueClicked()
	{
		SubscriptionHandler.Instance.DelayShowReceipts();
		NGUITools.SetActive(gameObject, false);
	}
}
