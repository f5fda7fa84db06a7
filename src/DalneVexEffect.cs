/*
 * Plays the big-win presentation. On enable it picks a tier from the payout, using crescendo data
 * parsed from JSON in Awake, chains one slider-fill tween per tier reached, and counts the coin
 * label up to the payout in parallel. Each tier's callbacks recolor the bar, swap the headline,
 * raise the sound's pitch, save the best win and send a star event once. When the chain ends the
 * coin stacks cash out, or player stats refresh when stacks are off.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DalneVexEffect : MonoBehaviour 
{
	public float finalResultsDuration = 1.5f;

	public bool showCoinStack = true;

	public UILabel coinLabel;
	public GameObject panel;

	public EasyFontTextMesh textLabel;
	public EasyFontTextMesh glowLabel;
	public GameObject textGroup;
	public ParticleSystem coinParticles;

	private decimal currentValue;
	private float countDuration = 5f;
 
	private AudioSource countUpSound;
 
	private WaitForDalneVexComplete _waitForDalneVexComplete;
 
	private WaitForDalneVexComplete waitForDalneVexComplete
	{
		get 
		{
			if (null == _waitForDalneVexComplete)
			{
				_waitForDalneVexComplete = ConnectionlessPopupManager.GetWindow<WaitForDalneVexComplete>();
			}
			return _waitForDalneVexComplete;
		}
	}
	public TextAsset dalneVexCrescendoData;
	public AnimationCurve crescendoTimePerLevelCurve = AnimationCurve.Linear(0, 0, 1, 1);

	private List<DalneVexCrescendoItem> crescendoDataList = new List<DalneVexCrescendoItem>();

 	public UISlider sliderBar;
 	public UISprite sliderFill;

 	public AudioSource audioSource;

    /// <summary>
    /// Setting through the property also refreshes the label; CountUp writes the field directly and
    /// refreshes the label by hand.
    /// </summary>
    public decimal CurrentValue
    {
        get
        {
            return currentValue;
        }
        set
        {
            currentValue = value;
            UpdateCoinLabel(currentValue);
        }
    }
	
	void Awake()
	{
		// Expects a JSON array of objects with words, multiplier, animationTime, localizationKey
		// and color; each becomes one crescendo item, kept in file order.
		IList output = (IList)MiniJSON.Json.Deserialize(dalneVexCrescendoData.text);
		foreach ( IDictionary item in output)
		{
			crescendoDataList.Add(
        		new DalneVexCrescendoItem(item["words"].ToString(), item["multiplier"].ToString(), item["animationTime"].ToString(), item["localizationKey"].ToString(), item["color"].ToString())
			);
		}
	}

	private int finalIndex;
	private decimal lastDalneVexValue;
	public UILabel biggestDalneVexLabel;

	void OnEnable() 
	{
		coinParticles.enableEmission = true;
		coinParticles.gameObject.SetActive(true);

		lastDalneVexValue = DalneVexCollectionsManager.getLastSavedDalneVex(DalneVexCollectionsManager.lastMachineName);
		
		
		trackedThisDalneVex = false;

 		glowLabel.Text = textLabel.Text = Localization.Localize(crescendoDataList[0].localizationKey, crescendoDataList[0].word);
		
		int biggestIndex = 0;
		int i;
 		// find the right tier depending on the payout
 		for (i = 0; i < crescendoDataList.Count; i++)
 		{
 			// The loop stops at the first tier whose threshold is above the payout and takes the
 			// tier before it.
 			if (MonoSingleton<SlotsEngine>.Instance.machine.finalCreditPayout < crescendoDataList[i].creditThreshold)
 			{
 				biggestIndex = i - 1;
 				break;
 			}
 		}
 		// if we are beyond the max, reset the countDuration to the max and reset the index to the final one
 		if (i == crescendoDataList.Count)
 		{
 			biggestIndex = crescendoDataList.Count - 1;
 		}
 		// if we are at 0 index, it's because the credit threshold is less than the value of the
 		// first element in the list. Thus, we need to prevent negative indexes and alter our seletion
 		else if (biggestIndex <= 0)
 		{
 			biggestIndex = 1;
 		}
 		this.countDuration = crescendoDataList[biggestIndex].animationTime;
 		// now we have the right tier/index

 		// we need to build up tweens that will be controlled by this script
 		float currentPercent = 0;
 		GoTweenChain tweenChain = new GoTweenChain();
 		// we want one subchain of tweens per tier
 		finalIndex = biggestIndex + 1;
 		for (i = 1; i < finalIndex; i++)
 		{
 			// Copies i because the lambdas capture the variable itself, which would read
 			// finalIndex by the time they run.
 			int temporalValue = i;
 			// this is the starting point of filling up the tier sliders
 			// depending on our maximum credit threshold, each bar should be 1/n
 			// so lets create one tween for each bar and chain them together
 			// we could potentially stop at any poitn
 			float currentTime = crescendoTimePerLevelCurve.Evaluate((float)(i+1) / (float)finalIndex);
 			currentTime *= countDuration;
 			float timeForThisText = currentTime - currentPercent;
 			currentPercent = currentTime;

			// Each tween fills the slider to full; onBarFillEnd resets it to 0, so the next tier
			// fills again from empty.
			GoTweenConfig tweenConfig = new GoTweenConfig()
			.floatProp("sliderValue", 1f)
			.setEaseType(GoEaseType.Linear)
			.onBegin(barFillStart => 
				{	
					onBarFillStart(temporalValue, timeForThisText); 
				})
			.onComplete(barFilledComplete => 
				{
					onBarFillEnd(temporalValue); 
				});
			GoTween tween = new GoTween(sliderBar, timeForThisText, tweenConfig);

 			tweenChain.append(tween);
 		}
		
		// The two 2-second delays keep the chain running 4 seconds after the last tier before the
		// completion handler fires.
		tweenChain.appendDelay(2f);
		tweenChain.appendDelay(2f);
		
		// Without coin stacks on the game UI, the completion handler posts UpdatePlayerStats
		// instead of cashing out.
		if(!MonoSingleton<GameControlUI>.Instance.coinStacks)
			showCoinStack = false;
		
		NGUITools.SetActive(textGroup, true);
 		panel.SetActive(true);
 		currentValue = 0;

 		tweenChain.setOnCompleteHandler(
 			tweenChainComplete =>
 			{
 				onTweenChainComplete();
 			});
 		tweenChain.play();
		
		DoEffect();			
		// The count-up runs for countDuration plus finalResultsDuration, so with the default curve
		// it ends as the final partial-bar fill ends.
		StartCountUp(MonoSingleton<SlotsEngine>.Instance.machine.finalCreditPayout, countDuration + finalResultsDuration);
	}
	
	private void onTweenChainComplete() 
	{
		if (panel != null)
			panel.SetActive(false);
		
		if (showCoinStack)
		{
			if(MonoSingleton<GameControlUI>.Instance != null && 
				MonoSingleton<GameControlUI>.Instance.coinStacks != null)
			{
				MonoSingleton<GameControlUI>.Instance.coinStacks.CashOutStacks();
			}
		}
		else if(NotificationCenter.DefaultCenter != null)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
	}

 	private void onBarFillStart(int targetIndex, float timeForThisText)
 	{
 		// Tweens the fill sprite's color to this tier's color over the same time as this tier's
 		// slider fill.
 		Color color = HexToColor(crescendoDataList[targetIndex].color);

 		GoTweenChain subtweenchain = new GoTweenChain();

 		GoTweenConfig barFillUpSubTweenConfig = new GoTweenConfig()
 			.colorProp("color", color);
 		GoTween barFillUpSubTween = new GoTween(sliderFill, timeForThisText, barFillUpSubTweenConfig);

 		subtweenchain.append(barFillUpSubTween);
 		subtweenchain.play();
 	}

 	private void onBarFillEnd(int targetIndex)
 	{
 		sliderBar.sliderValue = 0;

 		// this is the case we reach our last bar/tier
 		if (finalIndex - 1 == targetIndex)
 		{
 			GoTweenChain subtweenchain = new GoTweenChain();

 			float end;
 			// this is the case we reach our last bar/tier
 			if (finalIndex == crescendoDataList.Count)
 			{
 				end = UnityEngine.Random.value;
 			}
 			else
 			{
	 			end = (float)(MonoSingleton<SlotsEngine>.Instance.machine.finalCreditPayout / crescendoDataList[finalIndex].creditThreshold);	
 			}

 			GoTweenConfig finalBarFillUpSubTweenConfig = new GoTweenConfig()
 				.floatProp("sliderValue", end)
 				.setEaseType(GoEaseType.Linear);
 			GoTween finalBarFillUpSubTween = new GoTween(sliderBar, finalResultsDuration, finalBarFillUpSubTweenConfig);

 			subtweenchain.append(finalBarFillUpSubTween);
 			subtweenchain.appendDelay(0.3f);
 			subtweenchain.play();
 		}

 		// The headline switches to this tier's localized text, then the text group moves by a
 		// relative offset of 100 on each axis.
 		glowLabel.Text = textLabel.Text = Localization.Localize(crescendoDataList[targetIndex].localizationKey, crescendoDataList[targetIndex].word);
 		// if this is the case we have to change the text so it's displayed nicely with the next step
		  
  		GoTweenConfig popOutConfiguration = new GoTweenConfig()
 			.localPosition(new Vector3(100, 100, 100), isRelative: true)
 			.setEaseType(GoEaseType.BackIn);
		Go.to(textGroup.transform, 0.1f, popOutConfiguration);
		  
        // Pitch rises 0.02 per tier, so tier 3 plays at 1.06.
        audioSource.pitch = 1 + (targetIndex * 0.02f);
        audioSource.Play();

        biggestDalneVexLabel.text = Localization.Localize("dalneVexCollection_biggestDalneVex", "BIGGEST DALNEVEX");
        // A payout at or above the stored best is saved as the new best and keeps the BIGGEST
        // wording; otherwise that word is stripped from the localized text.
        if (lastDalneVexValue <= MonoSingleton<SlotsEngine>.Instance.machine.finalCreditPayout)
        {
        	DalneVexCollectionsManager.saveWin(DalneVexCollectionsManager.lastMachineName, MonoSingleton<SlotsEngine>.Instance.machine.finalCreditPayout);	
        }
        else
        {
        	biggestDalneVexLabel.text = biggestDalneVexLabel.text.Replace("BIGGEST ", string.Empty);
        }
        
		//track dalnevex star
		if (lastDalneVexValue < crescendoDataList[targetIndex].creditThreshold && !trackedThisDalneVex)
		{
			int winLevel = DalneVexCollectionsManager.getClosestLevelFromAmount(DalneVexCollectionsManager.lastMachineName, MonoSingleton<SlotsEngine>.Instance.machine.finalCreditPayout);
			bool star = winLevel < 3;
			TrackDalneVexStar(star);
			trackedThisDalneVex = true;
		}
        
 	}

 	private bool trackedThisDalneVex;
	
	void OnDisable()
	{
		// Stops all sound effects and the count-up coroutine; the rating window is re-enabled only
		// when one of its prompts can show.
		coinParticles.gameObject.SetActive(false);
 
 		SoundManager.StopSFX();
 
 		StopAllCoroutines();
 
 		if (RatingsFlow.CanShowRatingPrompt || RatingsFlow.CanShowInviterPrompt || RatingsFlow.CanShowPlusOnePrompt)
 		{
 			// re-enables the window so we can show our prompt
 			ConnectionlessPopupManager.EnableWindow<RatingsFlow>(2, true);
        }
	}

	private void TrackDalneVexStar(bool isStar)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add ("Machine", Game.levelName);
		eventData.Add ("Type", isStar ? "Star" : "Diamond");
		App.Tracker.track("DalneVex Star", eventData, true);
	}

	public void DoEffect()
	{
		if (showCoinStack)
		{
			// Keeps the stacks from cashing out on their own while the effect counts;
			// onTweenChainComplete cashes them out later.
			MonoSingleton<GameControlUI>.Instance.coinStacks.CancelAutoCashOut();
		}
	}

 	private void UpdateCoinLabel(decimal currentValue)
	{
		coinLabel.text = currentValue.ToString(Game.numberFormatInt);
	}

	// Counting Up Functions

	private void StartCountUp(decimal targetValue, float timeForThisCountup)
	{
		// Loops the count-up sound only when its clip is set; the same check in CountUp guards
		// stopping it.
		if (MonoSingleton<SlotsSounds>.Instance.wins.dalneVexCountUp)
			countUpSound = SoundManager.PlaySFX(MonoSingleton<SlotsSounds>.Instance.wins.dalneVexCountUp, true);
		StartCoroutine(CountUp(targetValue, timeForThisCountup));
	}

	private IEnumerator CountUp(decimal targetValue, float timeForThisCountup)
	{
		// The rate is per second and scaled by frame time, so 1000 over 6.5 seconds adds about
		// 153.8 per second. The loop can overshoot, so the value is snapped to the target after
		// it; a target not above the current value skips straight to the finish.
		decimal incrementPerFrame = (targetValue - currentValue) / (decimal)timeForThisCountup;
		while (currentValue < targetValue)
		{
			currentValue += incrementPerFrame * (decimal)Time.deltaTime;
			UpdateCoinLabel(currentValue);
			yield return null;
		}
		// some animations and sounds
		GoTweenConfig punchConfiguration = new GoTweenConfig().localPosition(new Vector3(0, 10, 0), isRelative: false).setEaseType(GoEaseType.BackIn);
		Go.to(coinLabel.transform, 0.5f, punchConfiguration);
		if (MonoSingleton<SlotsSounds>.Instance.wins.dalneVexCountUp)
		{
			SoundManager.StopSFXObject(countUpSound);
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.dalneVexSound, "UI");
		}

		currentValue = targetValue;
 		UpdateCoinLabel(currentValue);
		coinParticles.Stop();		
	}
    
	private Color HexToColor(string hex)
	{
		// Reads the first six hex digits as red, green and blue with full alpha; "FF8000" gives
		// (255, 128, 0, 255).
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b, 255);
	}
}
