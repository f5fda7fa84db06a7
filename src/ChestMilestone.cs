/*
 * Drives a reward chest popup. SetUp shows the closed present with the reward label, and ShowOpen
 * swaps it for the coin and its effect. DestroyPopUp credits the stored amount, posts
 * UpdatePlayerStats, then deactivates and destroys the popup.
 */
using UnityEngine;

public class ChestMilestone : MonoBehaviour {

	public string closedSpriteName = "gift2";
	public UILabel rewardLabel;
	public UISprite chestIcon;
	public UIAtlas atlas;
	public GameObject coinEffect;
	public GameObject present;
	public GameObject coin;
	
	private decimal rewardAmount;

	public void SetUp(decimal reward) {
		NGUITools.SetActive(present, true);
		NGUITools.SetActive(coin, false);
		rewardAmount = reward;
		rewardLabel.text = "+"+reward.ToString(Game.numberFormatInt);
		chestIcon.atlas = atlas;
		chestIcon.spriteName = closedSpriteName;
		chestIcon.MakePixelPerfect();
	}

	public void DestroyPopUp() {
		// rewardAmount is only set by SetUp, so without that call the credit added here is zero.
		PlayerScore.Instance.AddCredits(rewardAmount, 0.1f, false, true);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		NGUITools.SetActive(this.gameObject, false);
		NGUITools.Destroy(this.gameObject);
	}

	public void ShowOpen() {
		NGUITools.SetActive(present, false);
		NGUITools.SetActive(coinEffect, true);
		NGUITools.SetActive(coin, true);
	}
}
