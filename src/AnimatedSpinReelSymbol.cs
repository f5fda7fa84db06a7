using UnityEngine;

/*
 * Spins a symbol on a slot reel through a chain of rotation tweens and plays
 * the wheel spin and stop sounds.
 */
public class AnimatedSpinReelSymbol : MonoBehaviour
{
	public UISprite symbolSprite;
	public GoEaseType spinStage1Type;
	private GoEaseType spinStage2Type = GoEaseType.Linear;

	private int reelPosX;
	private int reelPosY;

	private bool isTopSymbol;

	private float startForce = -15;
	private float stage1Duration = .5f;
	private float stage2Duration = .5f;
	private GoEaseType spinStage3Type = GoEaseType.BackIn;
	private float stopForce = .3f;
	private float stage3Duration = .5f;
	private int rotations = 3;
	private int totalWedges = 20;					// how many wedges your spin graphic has.  Needed to randomize stopping
	private GoTweenChain tweenChain;

	private bool isSpinning;						//used to decide if stop sound should play
	public AudioClip wheelSpinSound;				//rolling clip
	private AudioSource wheelSpinSoundLoop;			//this is the source the loop clip is playing on
	public AudioClip wheelSpinStop;					//stopping clip
	
	void Awake()
	{
		if (symbolSprite == null)
		{
			symbolSprite = gameObject.GetComponent<UISprite>();
		}
	}

	void OnDisable()
	{
		ClearAnimation();
		CancelInvoke();
		isSpinning = false;
		StopSounds();
	}
	
	public void SetupReelPos(int posX, int posY, bool topSymbol)
	{
		reelPosX = posX;
		reelPosY = posY;
		isTopSymbol = topSymbol;
	}

	public void ClearAnimation()
	{
		if (tweenChain != null)
		{
			tweenChain.destroy();
		}

		symbolSprite.transform.localRotation = Quaternion.identity;
	}

	public void Play()
	{
		Spin();
	}

	/*
	 * Adds a GoTween to rotate the symbol
	 */
	private void Spin()
	{
		isSpinning = true;					//used in the "on complete" which plays stop sound

		float spinResult = UnityEngine.Random.Range(1, totalWedges / 2) * (360 / totalWedges);
		float amountToSpin = 360.0f * rotations;

		tweenChain = new GoTweenChain();

		GoTweenConfig config1 = new GoTweenConfig()
			.localEulerAngles(new Vector3(0, 0, startForce), isRelative: true)
				.setEaseType(spinStage1Type);

		GoTweenConfig config2 = new GoTweenConfig()
			.localEulerAngles(new Vector3(0, 0, amountToSpin + spinResult), isRelative: false)
				.setEaseType(spinStage2Type);

		GoTweenConfig config3 = new GoTweenConfig()
			.localEulerAngles(new Vector3(0, 0, stopForce), isRelative: true)
				.setEaseType(spinStage3Type);

		GoTween tween1 = new GoTween(symbolSprite.gameObject.transform, stage1Duration, config1);
		GoTween tween2 = new GoTween(symbolSprite.gameObject.transform, stage2Duration, config2);
		GoTween tween3 = new GoTween(symbolSprite.gameObject.transform, stage3Duration, config3);

		tweenChain.append(tween1).append(tween2).append(tween3);

		tweenChain.autoRemoveOnComplete = true;
		tweenChain.play();

		if (wheelSpinSoundLoop == null || !wheelSpinSoundLoop.isPlaying)
		{
			wheelSpinSoundLoop = SoundManager.PlaySFX(wheelSpinSound, true, stage1Duration);
		}
	
		//turn off loop and play "stop" sound at the end of spinning duration
		CancelInvoke("OnSpinComplete");
		Invoke("OnSpinComplete", stage1Duration + stage2Duration + stage3Duration);
	}

	/*
	 * Called at the end of the spinning.  If it's done spinning, stop the sounds.
	 */
	private void OnSpinComplete()
	{
		StopSounds();

		isSpinning = false;
	}

	private void StopSounds()
	{
		if (wheelSpinSoundLoop)
		{
			wheelSpinSoundLoop.Stop();
		}
		
		if (isSpinning) 
		{
			SoundManager.PlaySFX(wheelSpinStop);
		}
	}
}
