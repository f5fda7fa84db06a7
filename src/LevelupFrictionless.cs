/*
 * Level-up reward banner that runs when its object is enabled. SetUp computes rewardAmount and
 * fills the label. PlayCompleteAnimation then slides the banner in, glows, and counts the label up
 * from 0 to the reward, ending with a scale bounce. Subclasses override SetUp,
 * PlayCompleteAnimation and RewardPlayer to change what is shown and granted. RewardAndClose
 * grants the reward and then hides the object.
 */
using UnityEngine;
using System.Collections;

public class LevelupFrictionless : MonoBehaviour 
{
    public UILabel amountLabel;
    public SlideDirection slideDirection;
	public TweenPosition tweenPos;
	public TweenScale slideTweenScale;
	public TweenScale tweenScale;
	public TweenColor glow;
	public TweenAlpha tweenAlpha;
    protected decimal rewardAmount;
    public float countDuration = 2f;
    protected Vector3 cacheLocalScale = new Vector3(1f, 1f, 1f);
	
    public enum SlideDirection {DOWN, UP, RIGHT}
      
    // Use this for initialization
    protected void Awake() 
    {
		// Cached so that each slide restores the designed scale before tweening.
		cacheLocalScale = tweenPos.transform.localScale;
    }
	
	protected void OnEnable()
	{
		SetUp();
		PlayCompleteAnimation();
	}

	protected void OnDisable()
    {
        // Stops a running CountUp so that it does not keep updating the label while disabled.
        StopAllCoroutines();
    }
	
    protected virtual void RewardPlayer()
    {
        PlayerScore.Instance.AddCredits(rewardAmount, 0, false, true);
    }
	
	public void TurnOn()
	{
		NGUITools.SetActive( this.gameObject, true );
	}
	
    protected virtual void SetUp()
    {
        if(tweenAlpha != null)
        {
            tweenAlpha.Reset();
            tweenAlpha.Play(true);
        }

        int multiplierAmount = SpecialsManager.IsActive(SpecialsManager.double_levelup_reward) ? 2 : 1;

        // Doubles the level bonus while the double_levelup_reward special is active: 500 becomes
        // 1000.
        rewardAmount = Economy.levelCreditBonus * multiplierAmount;
        amountLabel.text = "+"+rewardAmount.ToString(Game.numberFormatInt);
    }
	
    protected void SetLabelAmount(string amount)
    {
        amountLabel.text = amount;
    }
	
	protected virtual void PlayCompleteAnimation()
	{
		SlideOut();
		Glow();
		StartCoroutine(CountUp(rewardAmount));
	}
	
	/// <summary>
	/// Slide the popup in from off-screen
	/// </summary>
	protected void SlideOut()
	{
		if(slideDirection == SlideDirection.DOWN)
		{
			tweenPos.transform.localScale = cacheLocalScale;
			// DOWN forces the target y negative and UP forces it positive, whatever sign the tween
			// was set up with.
			if(tweenPos.to.y > 0) tweenPos.to.y *= -1f;
		}
		else if(slideDirection == SlideDirection.UP)
		{
			tweenPos.transform.localScale = cacheLocalScale;
			if(tweenPos.to.y < 0) tweenPos.to.y *= -1f;
		}
		else if(slideDirection == SlideDirection.RIGHT)
		{
			// RIGHT animates slideTweenScale instead of moving tweenPos.
			slideTweenScale.to = cacheLocalScale;
		}
		if(slideDirection != SlideDirection.RIGHT)
		{
			tweenPos.Reset();
			tweenPos.Play(true);
		}
		else
		{			
			slideTweenScale.Reset();
			slideTweenScale.Play(true);
		}
	}
	
	/// <summary>
	/// Play the glow tween
	/// </summary>
    protected void Glow()
    {
		glow.Reset();
		glow.Play(true);
    }
	
	protected void BounceTweenScale()
	{
		tweenScale.Reset();
		tweenScale.Play(true);
	}
	
	protected virtual void RewardAndClose()
    {
        RewardPlayer();
        NGUITools.SetActive(this.gameObject, false);
    }

    protected IEnumerator CountUp(decimal targetValue)
    {
        // Scaled by deltaTime each frame, this acts as a rate per second: 1000 over 2 seconds is
        // 500 per second, about 8.3 per frame at 60 fps.
        decimal incrementPerFrame = targetValue / (decimal)countDuration;
        decimal startValue = new decimal(0);

        while(startValue < targetValue)
        {
            startValue += incrementPerFrame * (decimal)Time.deltaTime;
            SetLabelAmount("+"+startValue.ToString(Game.numberFormatInt));

            yield return null;
        }

        // The last step may overshoot, so the exact target is shown. A target of 0 or less skips
        // the loop and lands here at once.
        startValue = targetValue;
        SetLabelAmount("+"+targetValue.ToString(Game.numberFormatInt));
        
        OnCountUpComplete();
    }
    
    protected virtual void OnCountUpComplete()
    {
        BounceTweenScale();
    }
}
