/*
 * Offers a bonus choice: take a coin reward, raise future rewards, or buy both. The reward level
 * is kept in the PlayerPrefs key player_bonus_increase. OnEnable reads that key to build the
 * offer, and GiveIncrease raises it by one. CollectReward and CollectIncrease switch the button
 * colliders off before granting. The grant paths hide parentWindow through CloseWindow after a
 * one-second Invoke.
 */
using UnityEngine;

public class ChooseBonusReward : MonoBehaviour 
{
	[SerializeField]
	private GameObject parentWindow;
	
	public MapManager mapManager;
	public UILabel coinRewardLabel;
	public UILabel coinIncreaseToLabel;
	public UILabel coinIncreaseFromLabel;
	public UILabel priceLabel;
	public UnityEngine.Collider[] buttonColliders;
	
	private int coinReward;
	public int baseValue = 1000;
	
	//Increase to is not  used right now... we set a fake value in case they want to change the offer.
	private int coinIncreaseTo = 1;
	private int coindIncreaseFrom;
	private float price;
	
	private void OnEnable()
	{
		int bonusIncrease = PlayerPrefs.GetInt("player_bonus_increase", 0);
		// The increased reward is one step above the current level: with baseValue 1000 and
		// bonusIncrease 2, the reward is 1200 and the increased reward is 1000 + 300 = 1300.
		int maxValue = (bonusIncrease + 1) * 100;
		float buyPrice = 1.99f;
		
		SetInfo(baseValue + (bonusIncrease * 100), baseValue + maxValue, buyPrice);
		
		// Re-enabled on every show because both collect paths and CloseWindow switch the colliders
		// off.
		SetCollidersActive(true);
	}
	
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="reward">Reward.</param>
	/// <param name="increasedReward">Increased reward.</param>
	/// <param name="buyPrice">Buy price.</param>
	public void SetInfo(int reward, int increasedReward, float buyPrice)
	{
		coindIncreaseFrom = coinReward = reward;
		coinIncreaseTo = increasedReward;
		price = buyPrice;
				
		string rewardString = reward.ToString(Game.numberFormatInt);
		coinIncreaseFromLabel.text = rewardString;
		coinRewardLabel.text = rewardString;
		coinIncreaseToLabel.text = increasedReward.ToString(Game.numberFormatInt);
		// Uses the float's default ToString, so 1.99 shows as $1.99.
		priceLabel.text = "$" + price.ToString();
	}
	
	public void CollectReward()
	{
		// Colliders go off first so that further taps cannot grant again during the one-second
		// close delay.
		SetCollidersActive(false);
		GiveReward(true);		
	}
	
	public void CollectIncrease()
	{
		SetCollidersActive(false);
		// Only the stored level rises here; no credits are given for this choice.
		GiveIncrease(true);
	}
	
	public void CollectBoth()
	{
		// Only starts the store purchase for this product id; nothing is granted in this method.
		App.Purchases.Purchase("slots_fairy_tale_buyboth1");
	}
	
	public void GiveBothRewards()
	{
		Debug.Log("Purchase successful, granting both rewards to player");
		
		// Both grants pass false so that neither schedules its own close; the single Invoke below
		// closes the window once.
		GiveIncrease(false);
		GiveReward(false);		
		Invoke("CloseWindow", 1f);
	}
	
	private void CloseWindow()
	{
		SetCollidersActive(false);
		
		NGUITools.SetActive(parentWindow, false);
	}
	
	private void GiveReward(bool closeWindow)
	{
		// Grants the coinReward fixed by SetInfo, so raising the level in the same showing does
		// not change this amount.
		PlayerScore.Instance.AddCredits(coinReward, 0, false, false);
		
		if(closeWindow)
		{
			Invoke("CloseWindow", 1f);
		}
	}	
	
	private void GiveIncrease(bool closeWindow)
	{
		int bonusIncrease = PlayerPrefs.GetInt("player_bonus_increase", 0);
		bonusIncrease++;
		
		PlayerPrefs.SetInt("player_bonus_increase", bonusIncrease);
		// Writes the new level to storage at once rather than waiting for PlayerPrefs to save on
		// its own.
		PlayerPrefs.Save();
		
		if(closeWindow)
		{
			Invoke("CloseWindow", 1f);
		}
	}
	
	public void SetCollidersActive(bool isActive)
	{
		for( int i = 0; i < buttonColliders.Length; i++ )
		{
			buttonColliders[i].enabled = isActive;
		}
	}
}
