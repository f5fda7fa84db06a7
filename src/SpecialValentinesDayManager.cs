/*
 * After a server sync, shows a seasonal gift popup when the local year, month and day match
 * valentinesDay and SeasonGift is at most 1. Collecting sets SeasonGift to 2, which stops the
 * popup on later syncs, then saves and flushes player data and reveals giftPanel. Once a level
 * starts loading, clicks are ignored.
 */
using System;
using UnityEngine;

public class SpecialValentinesDayManager : MonoBehaviour
{	
	public GameObject valentinesDayPopup;
	public UIButton collectButton;
	public UIPanel giftPanel;
	bool levelIsLoading = false;
	DateTime valentinesDay = new DateTime(2014, 2, 14, 6, 0, 0, DateTimeKind.Utc);
	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerSync");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
	}
	
	void OnServerSync()
	{
		if (collectButton != null)
		{
			UIEventListener.Get(collectButton.gameObject).onClick += onCollectClicked;
		}
		
		if (valentinesDay.Year == DateTime.Now.Year &&
		    valentinesDay.Day == DateTime.Now.Day &&
		    valentinesDay.Month == DateTime.Now.Month &&
		    App.Player.Properties.SeasonGift <= 1)
		{
			OtherWindowsManager.Instance.ShowWindow(valentinesDayPopup);
		}
	}
	
	void onCollectClicked(GameObject sender)
	{
		if (!levelIsLoading)
		{
			App.Player.Properties.SeasonGift = 2;
			App.Player.SaveState();
			ServerHandler.Instance.RequestDataFlush(false);
			NGUITools.SetActive(giftPanel.gameObject, true);
		}
	}
	
	void OnLevelLoadingSoon()
	{
		levelIsLoading = true;
	}
}
