/*
 * The login bonus: collects the bonus-wheel winnings waiting to be collected, or else the periodic
 * credit bonus when it is due (BonusCollect). Collect adds the credits (restarting the bonus timer
 * for the periodic bonus) and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginBonusPopup : MonoBehaviour
{
	public UILabel amountLabel;

	private decimal periodicBonus;
	private decimal wheelWinnings;

	private void OnEnable()
	{
		BonusWheelWindow wheel = ConnectionlessPopupManager.GetWindow<BonusWheelWindow>();
		wheelWinnings = wheel != null ? wheel.GetTotalWheelWinnings() : 0;
		periodicBonus = (wheelWinnings <= 0 && BonusCollect.CanCollect()) ? BonusCollect.CalculateBonus() : 0;
		amountLabel.text = (periodicBonus + wheelWinnings).ToString(Game.numberFormatInt);
	}

	public void OnCollectPressed()
	{
		decimal total = periodicBonus + wheelWinnings;
		if (periodicBonus > 0)
		{
			App.Player.last_daily_credits = DateTimeCheat.UtcNow;
			BonusCollect.SchedulePushNotifications();

			Dictionary<string, object> creditsGiven = new Dictionary<string, object>();
			creditsGiven.Add("Amount", periodicBonus.ToString());
			App.Tracker.track(Events.PERIODIC_CREDITS, creditsGiven);
		}
		if (wheelWinnings > 0)
		{
			BonusWheelWindow wheel = ConnectionlessPopupManager.GetWindow<BonusWheelWindow>();
			if (wheel != null)
			{
				wheel.HandleBonusCollected();
			}
		}
		if (total > 0)
		{
			PlayerScore.Instance.AddCredits(total, 0f);
		}
		App.Player.SaveState();
		BonusCollect.SetUpState();
		periodicBonus = 0;
		wheelWinnings = 0;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnBonusCollected");
		NGUITools.SetActive(gameObject, false);
	}
}
