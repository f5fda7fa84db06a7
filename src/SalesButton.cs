/*
 * Keeps a sales button in step with the current sale, refreshing once a second while enabled: it
 * shows the remaining time and, optionally, a sale or deal label, and it hides its children when
 * there is no sale.
 */
using UnityEngine;

public class SalesButton : MonoBehaviour
{
	const string format = "{0:00}:{1:00}:{2:00}";
	[SerializeField] UILabel countdownLabel;
	[SerializeField] UILabel saleLabel;
	bool updateSaleLabel;
	System.TimeSpan diff;

	private void Start()
	{
		NGUITools.SetActiveChildren(gameObject, false);
		// The label is updated only when a sale label is assigned and subscriptions are enabled.
		updateSaleLabel = saleLabel != null && App.StoreConfig.SubscriptionsEnabled;
	}
	
	private void OnEnable()
	{
		// A random start delay of 0.05–0.3 s spreads out the first refresh when there are several
		// buttons.
		InvokeRepeating("SlowRefresh", Random.Range(0.05f, 0.3f), 1f);
	}
	
	private void OnDisable()
	{
		CancelInvoke("SlowRefresh");
	}
	
	void SlowRefresh()
	{
		if (SalesHandler.Instance != null 
			&& SalesHandler.Instance.GetCurrentSale () != null
			&& countdownLabel != null)
		{
			diff = SalesHandler.Instance.GetCurrentSale().RemainingTime;
			// Hours are total hours, so 1 day 2 h 5 min 9 s shows as 26:05:09.
			countdownLabel.text = string.Format(format, (int)diff.TotalHours, diff.Minutes, diff.Seconds);

			if (updateSaleLabel)
				saleLabel.text = SalesHandler.Instance.GetCurrentSale().saleType == SaleType.subscription 
					? Localization.Localize("deal_upper", "DEAL")
					: Localization.Localize("sale_upper", string.Empty);

			NGUITools.SetActiveChildren(gameObject, true);

			// In scene 0 it also brings up the sale window for a sale that hasn't been seen.
			if (Game.currentScene == 0 && MonoSingleton<SaleWindowManager>.Instance != null)
			{
				MonoSingleton<SaleWindowManager>.Instance.ShowOnlyIfNewSale();
			}
		}
		else
		{
			NGUITools.SetActiveChildren(gameObject, false);
		}
	}
}
