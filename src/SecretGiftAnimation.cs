/*
 * The secret gift opening at the level that earns it: shows the gift's credits (Economy's secret
 * credit bonus for the level just reached); Collect adds them to the player and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class SecretGiftAnimation : MonoBehaviour
{
	public UILabel creditsLabel;

	private decimal credits;

	private void OnEnable()
	{
		credits = Economy.awardSecretCreditBonus ? Economy.secretCreditBonus : 0;
		if (creditsLabel != null)
		{
			creditsLabel.text = "+" + credits.ToString(Game.numberFormatInt);
		}
	}

	public void OnCollectPressed()
	{
		if (credits > 0)
		{
			PlayerScore.Instance.AddCredits(credits, 0f);
			App.Player.SaveState();

			Dictionary<string, object> properties = new Dictionary<string, object>();
			properties.Add("Amount", credits.ToString());
			App.Tracker.track(Events.SECRET_GIFT, properties);
			credits = 0;
		}
		NGUITools.SetActive(gameObject, false);
	}
}
