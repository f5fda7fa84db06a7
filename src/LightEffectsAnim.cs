/*
 * Drives the wheel lights by playing named clips on the object's legacy Animation component. Every
 * play request goes through animationPlay, which records the clip name so that checkAnimPlay, run
 * by the FrameSkipper added in Awake, can compare that clip's time between calls. ChangeState
 * always plays the all-off clip first, then the idle clip or the clockwise every-fifth-light clip;
 * the reward state leaves the lights off.
 */
using UnityEngine;

public class LightEffectsAnim : BaseLightEffects 
{
	private const string IDLE = "idle";
	private const string CLOCK_WISE = "clockWise";
	private const string COUNTER_CLOCK_WISE = "counterClockWise";
	private const string ALL_ON = "allOn";
	private const string ALL_OFF = "allOff";
	private const string TRAVELING_WORM = "travelingWorm";
	private const string TRAVELING_EVERYFIVE = "travelingEveryFive";
	/// <summary>
	/// Clip time from the previous check; it starts at -1 so the first check has no earlier reading
	/// to match.
	/// </summary>
	private float lastAnimTime = -1;
	private string lastPlayedClipName = "none";

	// Use this for initialization
	void Awake () 
	{
		gameObject.AddComponent<FrameSkipper>().updateLogic += checkAnimPlay;
	}
	void checkAnimPlay()
	{
		// A clip that reports playing while its time has not moved since the last check is treated
		// as stuck, and deactivating then reactivating the object restarts it.
		if(animation.isPlaying && animation[lastPlayedClipName].time == lastAnimTime)
		{
			gameObject.SetActive(false);
			gameObject.SetActive(true);
		}
		lastAnimTime = animation[lastPlayedClipName].time;
	}

	void Start()
	{
		playIdle();
	}

	public override void PlayIdleAnimations()
	{
		playIdle();
	}

	public override void PlaySpinAnimation()
	{
		playTravelingEveryFiveLightClockwise();
	}

	public override void ForceStopAllAnimations()
	{
		playAllOff();
	}

	public override void ChangeState(STATE state)
	{
		ForceStopAllAnimations();

		switch(state)
		{
		case STATE.IDLE:
			playIdle();
			break;
			
		case STATE.ACTION:
			playTravelingEveryFiveLightClockwise();
			break;
			
		case STATE.REWARD:
			break;
		}
	}

	public override void Idle1()
	{
		playIdle();
	}

	private void playIdle()
	{
		animationPlay(IDLE);
	}
	
	private void playClockWiseSpin()
	{
		animationPlay(CLOCK_WISE);
	}

	private void playCounterClockWiseSpin()
	{
		animationPlay(COUNTER_CLOCK_WISE);
	}

	private void playAllOn(){
		animationPlay(ALL_ON);
	}

	private void playAllOff(){
		animationPlay(ALL_OFF);
	}

	private void playTravelingWormLightClockwise(){
		// Both directions use one clip: speed 1 plays it forwards, and -1 makes the
		// counter-clockwise variants run it backwards.
		foreach(AnimationState state in animation)
		{
			if(state.name == TRAVELING_WORM)
			{
				state.speed =1;
				break;
			}
		}

		animationPlay(TRAVELING_WORM);
	}
	private void playTravelingWormLightCounterClockwise(){
		foreach(AnimationState state in animation)
		{
			if(state.name == TRAVELING_WORM)
			{
				state.speed =-1;
				break;
			}
		}

		animationPlay(TRAVELING_WORM);
	}

	private void playTravelingEveryFiveLightClockwise(){
		foreach(AnimationState state in animation)
		{
			if(state.name == TRAVELING_EVERYFIVE)
			{
				state.speed =1;
				break;
			}
		}
		
		animationPlay(TRAVELING_EVERYFIVE);
	}
	private void playTravelingEveryFiveLightCounterClockwise(){
		foreach(AnimationState state in animation)
		{
			if(state.name == TRAVELING_EVERYFIVE)
			{
				state.speed =-1;
				break;
			}
		}
		
		animationPlay(TRAVELING_EVERYFIVE);
	}

	private void animationPlay(string name)
	{
		lastPlayedClipName = name;
		animation.Play(name);
	}
}
