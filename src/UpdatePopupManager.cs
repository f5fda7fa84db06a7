/*
 * Shows an update popup to players above level 1, once for each popupID. On the OnDataReady
 * notification, such players get Show after showDelay seconds. Show activates the panel unless a
 * PlayerPrefs flag for this popupID already exists. Level-1 players and Dismiss set that flag, so
 * later Show calls skip the panel.
 */
using UnityEngine;

public class UpdatePopupManager : MonoBehaviour
{
	public UIPanel popupPanel;
	
	public int popupID = 1;
	private bool popupSeen;
	
	public float showDelay = 0.75f;
	private bool ranOnce = false;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}

 	void Update()
	{
	}
	
	void OnDataReady()
	{
		// Once a delayed Show has been scheduled, further data notifications do nothing.
		if (ranOnce)
		{
			return;
		}
		
		if (App.Player.level > 1)
		{
			ranOnce = true;
			Invoke("Show", showDelay);
		}
		else
		{
			SetPopupSeen();	
		}
	}
	
	void Show()
	{
		if (!PlayerPrefs.HasKey("popupSeen" + popupID))
		{
			NGUITools.SetActive (popupPanel.gameObject, true);
		}
		else
		{
			SetPopupSeen();
		}
	}
	
	void Dismiss()
	{
		NGUITools.SetActive (popupPanel.gameObject, false);
		SetPopupSeen();
	}
	
	private void SetPopupSeen()
	{
		// The key joins a prefix and the popupID, so popupID 2 stores under "popupSeen2" and a new
		// ID shows again.
		PlayerPrefs.SetInt("popupSeen" + popupID, 1);
		popupSeen = true;
	}
}
