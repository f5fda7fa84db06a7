/*
 * On enable, fills a localised teaser sentence and a separate label with the next secret-gift
 * level. OnFinished deactivates the object.
 */
using UnityEngine;

public class SecretGiftTeaser : MonoBehaviour
{
	public UILabel textLabel;
	public UILabel lvlLabel;
	
	void OnEnable(){
		textLabel.text = string.Format(Localization.Localize("earn_gift_color", string.Empty), Economy.nextSecretCreditBonusLevel.ToString());
		lvlLabel.text = Economy.nextSecretCreditBonusLevel.ToString();
	}
	
	void OnFinished()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
}
