/*
 * Shows the level of the next secret-credit bonus on a label, refreshing it on enable, and lets
 * other code refresh or hide that label.
 */
using UnityEngine;

public class SecretGiftIndicator : MonoSingleton<SecretGiftIndicator>
{
	public UILabel levelCounterLabel;

	void OnEnable(){
		UpdateLevelCounter();
	}
	
	public void UpdateLevelCounter()
	{
		levelCounterLabel.text = Economy.nextSecretCreditBonusLevel.ToString();
	}

	public void ToggleLevelLabel(bool b)
	{
		NGUITools.SetActive(levelCounterLabel.gameObject, b);
	}
}
