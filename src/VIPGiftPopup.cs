/*
 * Announces the weekly VIP gift; SetData gives the credits granted, shown in its label. Collect
 * hides it (the credits are granted by VipRecognitionFriday).
 */
using UnityEngine;

public class VIPGiftPopup : MonoBehaviour
{
	public UILabel creditsLabel;

	public void SetData(int credits)
	{
		creditsLabel.text = credits.ToString(Game.numberFormatInt);
	}

	public void OnCollectPressed()
	{
		PlayerScore.Instance.UpdateCreditsDisplays(true, 0f);
		NGUITools.SetActive(gameObject, false);
	}
}
