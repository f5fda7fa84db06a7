/*
 * Shows a coin award at Start. On OnFinished it adds the award to the player's credits, saves,
 * refreshes the credit displays and hides.
 */
using UnityEngine;

public class Level5GiftAward : MonoBehaviour
{
	public UILabel awardLabel;

	public bool freeEgg = false;

	public bool allowAtAnyLevel = false;

	public int awardLevel = 5;

	private decimal awardAmount = 2000;
	
	public void Start()
	{
		awardAmount = Economy.level5GiftAmount;
		// A level equal to awardLevel still shows the award. For example, with awardLevel 5 it
		// hides from level 6 onward unless allowAtAnyLevel is set.
		if (App.Player.level > awardLevel && !allowAtAnyLevel)
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}
		
		awardLabel.text = "+" + awardAmount.ToString(Game.numberFormatInt);
	}

	public void Update()
	{
		
	}
	
	public void OnFinished()
	{
		App.Player.AddCredits(awardAmount);
		App.Player.SaveState();
		PlayerScore.Instance.UpdateCreditsDisplays(true, 0.01f);
		NGUITools.SetActive(gameObject, false);
	}
}
