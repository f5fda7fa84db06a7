/*
 * Drives the Flaming Phoenix multiplier ball. On each spin start of that machine it shows the
 * multiplier and moves a rank up on every increase or back to -1 on a decrease. It then scales
 * flame particles, fire pillars, fades, sound and colors to that rank, and rank -1 stops the
 * flames at start colors.
 */
using UnityEngine;

public class FlamingPhoenixUI : MonoBehaviour {

	public UISprite ballSprite;
	public UILabel multiplierLabel;
	public ParticleSystem flameBody;
	public ParticleSystem flameTail;
	public ParticleSystem flameDetail;
	public ParticleSystem flameBlast;
	public ParticleSystem firePillarL;
	public ParticleSystem firePillarR;
	public Color startColor = Color.yellow;
	public Color maxColor = Color.red;
	public Color textStartColor = Color.blue;
	public Color textMaxColor = Color.cyan;
	public TweenAlpha[] fireFade = new TweenAlpha[2];
	private float totalRank = 4;
	
	private decimal cachedMulti = 1;
	private float rankIndex = -1;
	
	private float bodyEmission = 15;
	private float tailEmission = 70;
	private float detailEmission = 10;
	private float tailSpeed = .87f; 
	

	private void Awake ()
	{
		Initialize();
	}
	
	private void Initialize()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
	}

	private void OnSpinStarted ()
	{
		if (SlotsEngine.Instance.machine.type == SlotMachine.MachineType.FlamingPhoenix)
		{
			SetMultiplier(SlotsEngine.Instance.machine.creditWinningsMult);
		}
	}
	
	private void SetMultiplier(decimal mult)
	{
		// update the multiplier label
		multiplierLabel.text = "x" + SlotsEngine.Instance.machine.creditWinningsMult;
		
		// The label is set before this check, so it refreshes even when the rank does not change.
		if(cachedMulti == mult) { return; }
		
		if(cachedMulti < mult)
		{
			rankIndex++;
		}
		else
		{
			rankIndex = -1;
		}
		
		cachedMulti = mult;
		
		// Stage counts down as the rank rises: rank 0 gives 4 and rank 3 gives 1. Rank -1 gives 5,
		// which is folded to 0 so the effects stop.
		float stage = totalRank - rankIndex;
		if(stage > totalRank)
			stage = 0;
		
		ModifyEffect (stage, rankIndex + 1);
	}
	
	private void ModifyEffect(float stage, float index)
	{
		// Rates are divided by stage, so stage 4 runs the body at 15/4 = 3.75 and stage 1 at the
		// full 15. This guard keeps stage 0 from being divided by.
		if(stage > 0)
		{
			flameBody.emissionRate = bodyEmission / stage;
			flameTail.emissionRate = tailEmission / stage;
			flameTail.startSpeed = tailSpeed / stage;
			flameDetail.emissionRate = detailEmission / stage;
			
			flameBody.Play(true);
			flameBlast.Play(true);
			if(stage == 1)
			{
				firePillarL.Play(true);
				firePillarR.Play(true);
				TweenFireFade(true);
			}
			PlaySound();
		}
		else
		{
			flameBody.Stop(true);
			firePillarL.Stop(true);
			firePillarR.Stop(true);
			TweenFireFade(false);
		}
		
		// index/4 runs from 0 at rank -1 to 1 at rank 3, moving from start color to max color.
		ballSprite.color = Color.Lerp(startColor, maxColor, index/totalRank);
		multiplierLabel.color = Color.Lerp(textStartColor, textMaxColor, index/totalRank);
	}
	
	private void TweenFireFade(bool direction)
	{
		foreach(TweenAlpha fire in fireFade)
		{
			fire.Play(direction);
		}
	}
	
	private void PlaySound()
	{
		if(LevelManager.CurrentLevel.soundSet &&  LevelManager.CurrentLevel.soundSet.respin)
			MonoSingleton<SlotsSounds>.Instance.PlaySound(LevelManager.CurrentLevel.soundSet.respin, "UI", false);
	}
}
