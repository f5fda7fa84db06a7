/*
 * A panel for collecting the more-games bonus or for going to increase it. The first enable hooks
 * both buttons and the manager's refreshRatio event, kept until OnDestroy. Each enable then asks
 * the manager to refresh and hides the panel when nothing can be collected. A collect with a
 * positive total plays coins, awards at 2 seconds and closes at 2.5. Closing plays the scale and
 * alpha tweens and deactivates once they end, and OnDisable resets the tweens.
 */
using UnityEngine;

public class UIMoreGamesBonus : MonoBehaviour {
	
	public UILabel amountLabel;
    public UILabel installedLabel;

	public GameObject collectButton;
	public GameObject increaseButton;

    public TweenScale tweenScale;
    public TweenAlpha tweenAlpha;

	public ParticleSystem coinAnimaion;

	/// <summary>
	/// OnEnable runs on every show, so this flag keeps the handlers from being added again.
	/// </summary>
	bool registeredEvent 		= false;
	bool clickIncrementBonus 	= false;
	
	void OnEnable()
	{
		if(!registeredEvent)
		{
			registeredEvent = true;
			UIEventListener.Get(collectButton).onClick += CollectButtonClick;
			UIEventListener.Get(increaseButton).onClick += IncreaseBonusButtonClick;
			MoreGamesBonusManager.refreshRatio += Refresh;
		}


		// The refresh is requested before CanCollect is read.
		MoreGamesBonusManager.Instance.OpportuneRefresh();
		
		if(!MoreGamesBonusManager.CanCollect)
			NGUITools.SetActive(gameObject, false);
	}
	
	void OnDisable()
	{
        // Reset so that the next close plays the tweens from the start.
        tweenScale.Reset();
        tweenScale.enabled = false;
        tweenAlpha.Reset();
        tweenAlpha.enabled = false;

        clickIncrementBonus = false;
	}
	
	void OnDestroy()
	{
        MoreGamesBonusManager.refreshRatio -= Refresh;
	}

    public void Refresh()
    {
        amountLabel.text = MoreGamesBonusManager.BonusRatioString;
        installedLabel.text = MoreGamesBonusManager.GamesInstalledRatio; 

        // Once all games are installed, the increase button is hidden.
        NGUITools.SetActive(increaseButton, !MoreGamesBonusManager.AllInstalled);
    }
	
	void PlayCoinEffect()
	{
		coinAnimaion.Play(true);
	}
	
	void ManagerAwardPlayer()
	{
		MoreGamesBonusManager.AwardPlayer();
	}
	
	void ShutOff()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	void CloseObject()
	{
		// Clears every pending Invoke on this component before ShutOff is scheduled.
		CancelInvoke();
		tweenScale.Play(true);
		tweenAlpha.Play(true);

		// Deactivates after the scale tween's delay plus duration, so 0.2 plus 0.5 gives 0.7
		// seconds.
		Invoke("ShutOff", tweenScale.duration + tweenScale.delay);
	}
	
	public void CollectButtonClick(GameObject sender)
	{		
		if (MoreGamesBonusManager.CanCollect)
		{
			// Cleared at once, so a second tap cannot award twice.
			MoreGamesBonusManager.CanCollect = false; 
			CancelInvoke();
            // A zero total skips the coins and the award and closes after 0.1 seconds; a positive
            // one awards at 2 seconds and closes at 2.5.
            bool doAward = MoreGamesBonusManager.GetTotalBonus() > 0;
			if(doAward)
			{
                PlayCoinEffect();
            }
            if (doAward)
			{
                Invoke("ManagerAwardPlayer", 2);
            }
			
			Invoke("CloseObject", doAward ? 2.5f : 0.1f);	
			clickIncrementBonus = false;
		}
	}
	
	public void IncreaseBonusButtonClick(GameObject sender)
	{   
		// Passes true to the manager and closes without collecting.
		MoreGamesBonusManager.Instance.GoIncreaseBonus(true);	
		clickIncrementBonus = true;
		CloseObject();		
	}

	void TryShowWatchVideos()
	{
		if (!AdsWrapper.IsPurchaser() && FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS", 0))
		{
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>();
		}
	}
}
