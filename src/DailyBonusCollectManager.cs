/*
 * Shows either the daily-bonus collect button or the earn-more / buy-more content, hiding the
 * other, and records which in two flags always set opposite. Unassigned objects are skipped, but
 * the flags still update.
 */
using UnityEngine;

public class DailyBonusCollectManager : MonoSingleton<DailyBonusCollectManager>
{
	public GameObject EarnMoreBuyMore;
	public GameObject BonusCollectButton;
	
	[HideInInspector]
	public bool isShowingBonusCollect = false;
	[HideInInspector]
	public bool isShowingEarnMore = false;
	
	public void ShowBonusCollect()
	{
		if ( EarnMoreBuyMore )
		{
			NGUITools.SetActive(EarnMoreBuyMore, false);			
		}
		
		if ( BonusCollectButton )
		{
			NGUITools.SetActive(BonusCollectButton, true);			
		}
		
		isShowingBonusCollect = true;
		isShowingEarnMore = false;
	}
	
	public void ShowEarnMoreBuyMore()
	{
		if ( EarnMoreBuyMore )
		{
			NGUITools.SetActive(EarnMoreBuyMore, true);			
		}
		
		if ( BonusCollectButton )
		{
			NGUITools.SetActive(BonusCollectButton, false);			
		}
		
		isShowingBonusCollect = false;
		isShowingEarnMore = true;
	}
}
