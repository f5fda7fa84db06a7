/*
 * Runs the reward popup. On each enable it lays out the collect and increase buttons by player
 * level. Its labels show the session reward and a truncated multiplier. Its buttons either open
 * the multiplier wheel or pay out the session reward and restart the spin cycle.
 */
using UnityEngine;

public class QueensFavorReward : QueensFavorPopup {

	public UILabel popupInitialLevelLabel;
	public UILabel popupCurrentLevelLabel;
	public UILabel totalRewardsLabel;
	public UILabel multiplierLabel;
	public GameObject collectButton;
	public GameObject increaseButton;
	private float originalCollectButtonX = 0;
	private bool firstTime = true;

	void OnEnable()
	{
		SetUp ();
	}

	void SetUp()
	{
		// The original x is captured on the first enable only, so the centered layout used below
		// level 5 can be undone on later enables.
		if(firstTime==true)
		{
			originalCollectButtonX = collectButton.transform.localPosition.x;
			firstTime = false;
		}
		// Below level 5 the increase button is hidden and collect is centered at x = 0; from level
		// 5 up both show.
		if (App.Player.level < 5)
		{
			collectButton.transform.localPosition = new Vector3(0, collectButton.transform.localPosition.y, collectButton.transform.localPosition.z);
			increaseButton.SetActive(false);
		}
		else{
			collectButton.transform.localPosition = new Vector3(originalCollectButtonX, collectButton.transform.localPosition.y, collectButton.transform.localPosition.z);
			increaseButton.SetActive(true);
		}
	}

	public void Increase(){
		QueensFavorManager.Instance.ShowMultiplierWheel();
		Close ();
	}

	/**
	 * Collect the reward and start the Queen's Favor cycle again.
	 */
	public void collectRewardsPopup(){
		Close ();
		// The doubled amount is stored back into rewardsThisSession, not only credited.
		if (MonoSingletonSelfGenerating<GameplayModifiers>.Instance.IsModifierActive("mod_2x_house_prize"))
		{
			QueensFavorManager.rewardsThisSession *= 2;
		}
		// A zero delay makes AddCredits update the stats immediately instead of through a delayed
		// coroutine.
		PlayerScore.Instance.AddCredits (QueensFavorManager.rewardsThisSession, 0, false);
		QueensFavorManager.Instance.restartSpinCycle ();
		MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.collectWinSound);
	}

	public void SetMultiplierLabel(string txt){
		multiplierLabel.text = txt;
	}

	public void UpdateLevelLabels(int pLevel, int sLevel)
	{
		totalRewardsLabel.text = Localization.Localize("REWARD:", "REWARD:") + " " + QueensFavorManager.rewardsThisSession.ToString(Game.numberFormatInt);
		popupInitialLevelLabel.text = sLevel.ToString();
		popupCurrentLevelLabel.text = pLevel.ToString();
	}
	
	/**
	 * Updates rewards related labels.
	 * totalMultiplier: Total game play bonus multiplier.
	 */
	public void UpdateRewardLabels(decimal totalMultiplier){
		
		totalRewardsLabel.text = Localization.Localize("REWARD:", "REWARD:") + " " + QueensFavorManager.rewardsThisSession.ToString(Game.numberFormatInt);
		// The multiplier line is visible only when the total multiplier is above 1.
		NGUITools.SetActive(multiplierLabel.gameObject, totalMultiplier>1m);
		localizeMultiplier(totalMultiplier);
	}
	
	private void localizeMultiplier( decimal totalMultiplier )
	{
		string multKey = (SlotsApp.getGame() == GlobalGameNames.GameNames.QUEEN_OF_DIAMONDS) ? "queen_favor_title" : "house_prize_title";
		string multDefault = (SlotsApp.getGame() == GlobalGameNames.GameNames.QUEEN_OF_DIAMONDS) ? "Queen's Favor" : "House Prize";
        // Truncates to three decimals: 2.34567 becomes 2345.67, truncates to 2345, divides back to
        // 2.345 and formats as "2.345"; 1.5 formats as "1.5".
        string text = string.Format(Localization.instance.Get("queensFavorMultiplier", "Includes {0}x {1} winnings"), //ROUND DOWN TO THE NEAREST THOUSANDTH
																			(System.Math.Truncate(totalMultiplier*1000.0m)/1000.0m).ToString("##,##0.###"),
                                                                            Localization.Localize(multKey, multDefault));
		SetMultiplierLabel( text );
	}
}
