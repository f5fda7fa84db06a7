/*
 * Mirrors the bonus ratio string, setting it on enable and on each refreshRatio event. It stays
 * subscribed from Awake to OnDestroy, so it updates while disabled, and it hides the info label
 * once all games are installed.
 */
using UnityEngine;

public class UIMoreGamesBonusMiniLabel : MonoBehaviour {
	
	public UILabel targetLabel;
	
	public UILabel infoLabel;
	
	void Awake()
	{
		MoreGamesBonusManager.refreshRatio += Refresh;
	}
	
	void OnEnable()
	{
		targetLabel.text = MoreGamesBonusManager.BonusRatioString;
	}
	
	void OnDestroy()
	{
		
		MoreGamesBonusManager.refreshRatio -= Refresh;
	}
	
	void Refresh()
	{
		targetLabel.text = MoreGamesBonusManager.BonusRatioString;
		if (MoreGamesBonusManager.AllInstalled)
		{
			NGUITools.SetActive(infoLabel.gameObject, false);
		}
	}
}
