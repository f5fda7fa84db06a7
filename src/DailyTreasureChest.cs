/*
 * Controls one chest in the daily treasure window. setChest stores its prize, index, open state
 * and owning window, then sets the sprite, label and jackpot marker through changeTreasureChest.
 * onChestOpen acts only on a closed chest while the window is not animating. With chances left, it
 * spends one, credits the prize, plays coins and sound, saves, and sends club points once; with
 * none left it hands off to the window's get-more-chances flow. startAnimating slides the chest
 * with its TweenPosition, and onAnimationEnd snaps it to the target.
 */
using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public class DailyTreasureChest : MonoBehaviour
{
    public TweenPosition tP;
    public bool isOpen;
    public UILabel valueLabel;
    public UISprite treasure;
    public GameObject openEffect;
    public GameObject jackpotUI;
    public ParticleSystem coinsParticles;

    public bool isAnimating;
    int mValue;
    int chestIndex;
	DailyTreasureWindow DTW;
    bool isJackpot;
    void Awake()
    {
        // The label starts visible only if the serialized isOpen is already true; setChest later
        // recomputes it.
        NGUITools.SetActive(valueLabel.gameObject,isOpen);
        tP.enabled = false;
    }
    public void setChest(int mVal,bool open,int index,DailyTreasureWindow treasureWindow)
    {
		DTW = treasureWindow;
        mValue = mVal;
        isOpen = open;
        chestIndex = index;

        string[] result = MetricSystem.GetSplitConversion(mValue);
        valueLabel.text = result[0] + result[1];
        // Any chest whose value equals the manager's highest prize is a jackpot, so tied chests
        // would all show the jackpot marker.
        if (DailyTreasureManager.Instance.GetHighestPrize() == mValue)
        {
            isJackpot = true;
        }
        else
        {
            isJackpot = false;
        }
        changeTreasureChest(isOpen);
    }
    public void changeTreasureChest(bool open)
    {       
        if (open)
        {
            treasure.spriteName = "treasure_open";
            openEffect.SetActive(true);
            NGUITools.SetActive(jackpotUI, isJackpot);
        }
        else
        {
            treasure.spriteName = "treasure_close";
            openEffect.SetActive(false);
            NGUITools.SetActive(jackpotUI, false);
        }
        // An open jackpot hides the value label and shows jackpotUI instead; a closed chest shows
        // neither.
        NGUITools.SetActive(valueLabel.gameObject, open && !isJackpot);
    }
    void onChestOpen()
    {           
        if (!isOpen && !DTW.IsPlayingAnimation)
        {                
            if (DailyTreasureManager.Instance.NumChances > 0)
            {
                // The collider must be disabled before isOpen becomes true, because ColliderToggle
                // ignores calls once the chest is open.
                ColliderToggle(false);
                DailyTreasureManager.Instance.ConsumeChest(chestIndex);
                isOpen = true;
                changeTreasureChest(isOpen);
                PlayerScore.Instance.AddCredits(mValue, 0, false);
                NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
                if (!isJackpot)
                {
                    // Coin emission scales with the prize: 500 gives 50, 5000 gives 100, and 10000
                    // or more gives 200. Jackpot chests play no coin particles.
                    if (mValue < 1000)
                    {
                        coinsParticles.emissionRate = 50;
                    }
                    else if (mValue < 10000)
                    {
                        coinsParticles.emissionRate = 100;
                    }
                    else
                    {
                        coinsParticles.emissionRate = 200;
                    }
                    coinsParticles.Play();
                }
                SoundManager.PlayCappedSFX(DTW.boxSelectedClip);
                DailyTreasureManager.Instance.SaveInfoToPlayerData();
                // The flag is cleared after one contribution, so later openings send no club
                // points until it is set again.
                if (DailyTreasureManager.Instance.sendClubPoints)
                {
                    ClubManager.contribute(ClubManager.ClubPointsEarned_CollectBonus, ContributionCondition.BONUS_COLLECT);
                    DailyTreasureManager.Instance.sendClubPoints = false;
                }
               
            }
            else
            {
                DTW.OnGetMoreChancesButton();
            }
        }                
    }
    public void startAnimating(Vector3 tweenFrom, Vector3 tweenTo)
    {
        tP.eventReceiver = gameObject;
        // The tween calls onAnimationEnd by this name on eventReceiver, so renaming the method
        // breaks the callback.
        tP.callWhenFinished = "onAnimationEnd";
        tP.ignoreTimeScale = true;
        isAnimating = true;
        tP.enabled = true;
        tP.Reset();
        tP.from = tweenFrom;
        tP.to = tweenTo;
        tP.Play(true);
    }
    void onAnimationEnd()
    {
        isAnimating = false;
        tP.enabled = false;
        // Setting localPosition to tP.to places the chest exactly at the target after the tween is
        // disabled.
        transform.localPosition = tP.to;
    }
	public void ColliderToggle(bool isActive)
	{
		// An open chest keeps its collider state, so it cannot be re-enabled for clicks.
		if(isOpen)
		{
			return;
		}
		collider.enabled = isActive;
	}
}
