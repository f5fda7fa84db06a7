/*
 * Keeps a scene-wide timer for limited-time perks: while any timed sale is active, it shows the
 * button group and the remaining time of the first active sale as hh:mm:ss; otherwise it hides the
 * group. Purchases of perk extensions pass through here to TimedSalesHandler.
 */
using UnityEngine;
using System;

public class LimitedTimePerksManager : FrameSkipper
{
	public UILabel	timerLabel;
	public GameObject buttonGroup;
	public int totalHours;

	private static LimitedTimePerksManager _instance;
	/// <summary>
	/// Found in the scene on first access and cached; when none exists, it logs a warning and
	/// returns null.
	/// </summary>
	public static LimitedTimePerksManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LimitedTimePerksManager)) as LimitedTimePerksManager;			
				if (_instance == null)
				{
					Debug.LogWarning("LimitedTimePerksManager is not present in " + Application.loadedLevelName);
				}
			}
			
			return _instance;
		}
	}
	
	private TimedSale firstActiveLTO;
	
	public void Purchase(SaleType saleType)
	{
		TimedSalesHandler.Instance.PurchaseExtensionOfLTO(saleType);
	}
	
	protected override void UpdateLogic ()
	{
		if (!TimedSalesHandler.Instance.IsAnyTimedSaleActive())
		{
			buttonGroup.SetActive(false);
			firstActiveLTO = null;
			return;
		}
		
		buttonGroup.SetActive(true);
		
		firstActiveLTO = TimedSalesHandler.Instance.GetFirstActiveLTO();
		System.TimeSpan time = firstActiveLTO.GetRemainingActiveTime();
		timerLabel.text = time.Hours.ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
	}
	
	/// <summary>
	/// Returns the first store package name that contains substr, or null when none matches.
	/// </summary>
	private string FindPurchasePack(string substr)
	{
		foreach ( string pkgName in App.StoreConfig.PurchasePackages  )
		{
			if ( pkgName.Contains( substr ) )
		    {
		        return pkgName;
		    }
		}
		return null;
	}
}
