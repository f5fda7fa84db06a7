/*
 * Shows a granted credit amount and adds it to the player when collect is pressed. Show stores the
 * amount, formats it into the label and opens the window through OtherWindowsManager with value
 * 150. collectButtonPressed adds the credits, posts UpdatePlayerStats, zeroes the amount and hides
 * the object.
 */
using UnityEngine;
using static App;

public class ConsolationAwardPopup : MonoBehaviour
{
	[UnityEngine.SerializeField]
	private UILabel creditsGrantedLabel;

	int creditsToGive = 0;

	public void Show(int creditsAmount)
	{
		creditsToGive = creditsAmount;
		creditsGrantedLabel.text = creditsAmount.ToString(Game.numberFormatInt);

        OtherWindowsManager.Instance.ShowWindow(gameObject, 150); 
	}

	private void collectButtonPressed()
	{
		App.Player.AddCredits(creditsToGive);

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		// Zeroed after granting, so another press before the window hides adds nothing.
		creditsToGive = 0;

		DisableSelf();
	}

	private void DisableSelf()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
