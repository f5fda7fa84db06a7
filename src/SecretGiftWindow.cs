/*
 * Whenever the window is enabled, writes the next secret-gift level into a counter label and into
 * a localised sentence through format slot {0}.
 */
using UnityEngine;

public class SecretGiftWindow : MonoBehaviour {
	public UILabel levelCounterLabel;
	public UILabel levelDetailsLabel;

	void Start () {
		
	}
	void Update () {
		
	}
	void OnEnable(){
		UpdateLabels();
	}
	public void UpdateLabels()
	{
		levelCounterLabel.text = Economy.nextSecretCreditBonusLevel.ToString();
		levelDetailsLabel.text = string.Format(Localization.Localize("secret_gift_details","Reach Player Level {0}\nto open your next Secret Gift!"), Economy.nextSecretCreditBonusLevel);
	}
}
