/*
 * Animates one slot-machine reel: two symbol strips act as a foreground and a background buffer, a
 * ring of motion-blur sprites rotates while the reel spins, and GoKit tweens play the wind-up, the
 * scroll and the stop bounce. Init must run after Awake and before any spin, because it builds the
 * strips, the cached tween configs and the blur ring. A spin runs Spin, then the wind-up tween,
 * then WindUpComplete; once every unlocked reel has wound up, each reel gets a stop time and a
 * delayed SpinStopped (or a Scroll tween), while Update slows the blur ring toward that time.
 * SpinStopped swaps the buffers, bounces the strip into place, settles the reel to idle and passes
 * near-hit "spin longer" effects on to the next reel through ReelsManager. Tumble machines instead
 * drop symbols in through Tumble and TumbleAnimate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Reel : MonoBehaviour
{
	/// <summary>
	/// Lifecycle read by Update, Stop, SpinLonger and ShowNearHitEffect: spinning is set by Spin,
	/// Scroll or Tumble, stopping by Stop or SpinStopped, and idle once the reel has settled.
	/// </summary>
	public enum ReelState
	{
		idle,
		spinning,
		stopping
	}

	/// <summary>
	/// True from Spin until WindUpComplete; while it is set, Update leaves the blur ring still so
	/// it does not turn during the wind-up tween. SpinStopped clears it as well.
	/// </summary>
	private bool inWindup;

	private ReelState currentReelState;

	/// <summary>
	/// Must be set before Init, because Init and CreateSymbolStrip read it to fetch this reel's
	/// symbols from the machine.
	/// </summary>
	[System.NonSerialized]
	public int reelNumber;

	private ReelDisplayConfig reelDisplayConfig;
	/// <summary>
	/// Either +1 or -1. It multiplies the blur rotation, selects the cached tween config (index 0
	/// for positive, 1 otherwise) and sets the sign of the even-row half-symbol offset in Scroll.
	/// </summary>
	private int spinDirection = 1;

	public Transform symbolsRoot;
	public UIPanel motionBlurRoot;
	
	/// <summary>
	/// One sprite per blur stop, arranged around motionBlurRoot as a cylinder; motionBlurBGSprites
	/// is only allocated when a background tile prefab is configured.
	/// </summary>
	private UISprite[] motionBlurSymbolSprites;
	private UISprite[] motionBlurBGSprites;
	private TweenAlpha motionBlurRootTweener;
	
	[System.NonSerialized]
	public ReelAnimationConfiguration animConfig;

	[System.NonSerialized]
	public List<Reel2DSymbolsStrip> reel2DSymbolStrips = new List<Reel2DSymbolsStrip>();

	/// <summary>
	/// Degrees between neighbouring blur sprites: 360 divided by the blur symbol count.
	/// </summary>
	private float stopAngleIncrement;
	private float angle;
	private float nextStopAngle;

	/// <summary>
	/// Re-rolled in Spin to a value between 0 and animConfig.spinSpeedRandomize; it only reaches
	/// rotationStep when SetSpinDirection is called.
	/// </summary>
	private float spinSpeedRandomize = 0.2f;

	/// <summary>
	/// Euler rotation applied to motionBlurRoot once per Update while spinning. It is scaled by
	/// Time.timeScale, not by frame time.
	/// </summary>
	private Vector3 rotationStep;
	
	/// <summary>
	/// Time.time at which this reel is due to stop. It holds float.MaxValue after wind-up until
	/// checkAllReelsHaveCompletedWindUp schedules the stop, which keeps Update at full speed.
	/// </summary>
	private float spinFinishTime;
	
	private GameObject[] winBoxHighlighters;
	private float winBoxRowHeight = 196f;

	[System.NonSerialized]
	public Vector3 foregroundOffset = new Vector3(0.0f, 0.0f, 0.0f);

	[System.NonSerialized]
	public Vector3 backgroundOffset = new Vector3(0.0f, 0.0f, 10.0f);

	public Reel2DSymbolsStrip reel2DSymbolsStripPrefab;
	/// <summary>
	/// Index of the hidden strip that receives the next result symbols; the visible strip is always
	/// the next index, wrapping around.
	/// </summary>
	private int currentBackBufferIndex = 0;

	public ParticleSystem tumblerParticleBurstPrefab;
	/// <summary>
	/// One particle system per visible row, created only for tumbler machines; TumbleBurst indexes
	/// it by row.
	/// </summary>
	[System.NonSerialized]
	public ParticleSystem[] tumblerParticleBurst;

	private SymbolColorSet symbolColorSet;

	/// <summary>
	/// Copy of the configured motion blur radius, taken in Awake.
	/// </summary>
	[System.NonSerialized]
	public float originalRadius;

	/// <summary>
	/// Built once in Init: index 0 is for a positive spin direction and 1 for a negative one. Their
	/// target positions are fixed at Init time.
	/// </summary>
	private GoTweenConfig[] moveToConfig;
	private GoTweenConfig[] punchPositionConfig;
	private SlotsEngine slotsEngine;

	private bool alternateSpinDirection = true;

	/// <summary>
	/// Appended to symbol names to select the blurred sprite. CreateMotionBlurSymbol clears it when
	/// reel 0's display config turns motion blur off.
	/// </summary>
	private string blurSuffix = " BLUR";

	/// <summary>
	/// Chooses between blur-ring mode (an Invoked SpinStopped and a fixed-length scroll) and
	/// scroll-tween mode in Spin, Scroll, SpinStopped and SpinLonger.
	/// </summary>
	private bool useBlurReels = true;

	/// <summary>
	/// Holds this reel's number while it takes part in an extended near-hit spin, or -1 otherwise.
	/// beforeAllReelsSpin resets it, and it stops Update's reel-0 trigger from firing twice in one
	/// spin.
	/// </summary>
	private int spinLongerRow = -1;

	/// <summary>
	/// Effect type started by ShowNearHitEffect; SpinStopped and RemoveSpinLonger stop this same
	/// variant.
	/// </summary>
	private System.Type anticipationEffectType = typeof(ReelFX.ReelFXTypeReelBorderRacer);
	private bool playingAnticipationEffect;

	/// <summary>
	/// Stored only in scroll-tween mode, so SpinLonger can pause it and switchOutBlurLongerSpin can
	/// resume it.
	/// </summary>
	private GoTween scrollTween;

	/// <summary>
	/// With two strips the indices alternate: back 0 gives fore 1, and back 1 gives fore 0. Before
	/// any strip exists Count is 0, and the modulo throws.
	/// </summary>
	private int currentForeBufferIndex
	{
		get
		{
			return (currentBackBufferIndex + 1) % reel2DSymbolStrips.Count;
		}
	}

	/// <summary>
	/// Caches the engine, the display config and the color set. Init and later methods read these,
	/// so Awake must run first.
	/// </summary>
	private void Awake()
	{
		slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		reelDisplayConfig = ReelsManager.Instance.reelDisplayConfig;
		originalRadius = reelDisplayConfig.motionBlurRadius;
		symbolColorSet = (SymbolColorSet)GameObject.FindObjectOfType(typeof(SymbolColorSet));	// caching for performance
	}

	public void Init()
	{
		// instantiate the reel animation configuration, so we have our own copy
		animConfig = Instantiate(ReelsManager.Instance.AnimConfig) as ReelAnimationConfiguration;

		// Stays null when there is no SymbolPositions2D instance; in that case no symbol
		// transforms are registered.
		SymbolPositions2D.PositionStrip s = null;
		
		if (SymbolPositions2D.Instance != null) {
			s = SymbolPositions2D.Instance.CreateStrip();
		}
		
		var symbolArray = new string[slotsEngine.machine.numberOfRows + 2];
		for (var i = 0; i < symbolArray.Length; i++) {
			symbolArray[i] = slotsEngine.machine.GetSymbol(reelNumber, i - 1);
		}
		
		// create the strips
		CreateSymbolStrip(null);
		// The first strip becomes buffer 0, the back buffer, and this second one becomes buffer 1,
		// the foreground. Only the foreground's symbols are registered with the position strip.
		CreateSymbolStrip(s);
		
		// display the foreground strip
		ShowSymbolStrip(true, true);

		// For each direction sign, the wind-up target is the strip parent's y plus windUpAmt,
		// mirrored for negative spins. The punch target is stopBounceAmt/16; for example, 32 gives
		// -2 for direction 1 and +2 for -1. Wind-up completion calls WindUpComplete, and punch
		// completion calls OnReelHasSettled.
		moveToConfig = new GoTweenConfig[2];
		punchPositionConfig = new GoTweenConfig[2];
		for(int i=0; i<2; i++)
		{
			int sign = (i==0) ? 1 : -1;
			moveToConfig[i] = new GoTweenConfig()
				.localPosition(new Vector3(0.0f, (reel2DSymbolStrips[currentForeBufferIndex].transform.parent.localPosition.y + animConfig.windUpAmt) * sign, reel2DSymbolStrips[currentForeBufferIndex].transform.parent.localPosition.z), false)
				.setEaseType(animConfig.windUpEaseType)
				.onComplete(spinComplete => WindUpComplete());
			punchPositionConfig[i] = new GoTweenConfig
				().localPosition(new Vector3(0.0f, -animConfig.stopBounceAmt / 16f * sign, reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent.localPosition.z), false)
				.setEaseType(GoEaseType.Punch)
				.onComplete(punchFinished => OnReelHasSettled());
		}

		CreateMotionBlurSymbols();

		// Set the alpha of the motion blur panel too 0
		motionBlurRootTweener = (TweenAlpha)(motionBlurRoot.gameObject.GetComponent(typeof(TweenAlpha)));
		// The alpha only drops to 0 one frame later, through the coroutine in ShowMotionBlur.
		ShowMotionBlur(false);

		// Tumblers start with the peripheral symbols hidden and need one burst effect per row.
		// Each is placed at its row's symbol via GetSymbolPosition, which reads the foreground
		// strip created above.
		if (ReelsManager.Instance.isTumbler)
		{
			SetPeripherierySymbolsVisible(false);
			this.tumblerParticleBurst = new ParticleSystem[slotsEngine.machine.numberOfRows];
			
			for(int i=0; i<slotsEngine.machine.numberOfRows; i++)
			{
				GameObject g = NGUITools.AddChild(this.gameObject, tumblerParticleBurstPrefab.gameObject);
				this.tumblerParticleBurst[i] = g.GetComponent<ParticleSystem>();
				this.tumblerParticleBurst[i].transform.position = GetSymbolPosition(i);
			}
		}

		// On DoubleDiamond machines, each strip pools 3 symbols and has its scrolling symbols
		// reset to zero.
		if(slotsEngine.machine.type == SlotMachine.MachineType.DoubleDiamond)
		{
			foreach(Reel2DSymbolsStrip reel2DStrip in reel2DSymbolStrips)
			{
				reel2DStrip.PoolSymbols(3);
				reel2DStrip.SetScrollingSymbols(0, 0);
			}
		}
	}

	/// <summary>
	/// Turns the blur ring while the reel is spinning or stopping. lerp stays at 1 until the last
	/// decelerationTime seconds before spinFinishTime, then follows the shared decelerationCurve at
	/// the elapsed fraction; for example, decelerationTime 0.5 with 0.2 s left evaluates the curve
	/// at 0.6.
	/// </summary>
	public void Update()
	{
		if (inWindup)
		{
			return;
		}

		if((currentReelState == ReelState.spinning) || 
		   (currentReelState == ReelState.stopping))
		{
			float lerp = 1.0f;

			float timeUntilStopping = spinFinishTime - Time.time;
			if((timeUntilStopping > 0.0f) && (timeUntilStopping < animConfig.decelerationTime))
			{
				lerp = ReelsManager.Instance.AnimConfig.decelerationCurve.Evaluate((animConfig.decelerationTime - timeUntilStopping) / animConfig.decelerationTime);
				// When reel 0 enters deceleration with a non-normal spin effect, it starts the
				// near-hit chain: it marks itself, shows the effect and extends its own spin.
				// Every later reel is held with float.MaxValue until SpinStopped or ScrollComplete
				// passes the chain on. Setting spinLongerRow keeps this block from running again
				// on later frames.
				if((reelNumber == 0) && (spinLongerRow == -1) && (slotsEngine.machine.reelSpinEffects[reelNumber] != SlotMachine.ReelSpinEffect.NORMAL))
				{
					spinLongerRow = reelNumber;
					ShowNearHitEffect();
					SpinLonger(reelDisplayConfig.spinLongerTime);
					for(int i = reelNumber + 1; i < slotsEngine.machine.reelSpinEffects.Length; i++)
					{
						ReelsManager.Instance.reels[i].spinLongerRow = i;
						ReelsManager.Instance.reels[i].SpinLonger(float.MaxValue);
					}
					
					if(!ReelsManager.Instance.spinCancelled)
					{
						SlotsSounds.Instance.reels.PlaySpinLongerLoop();
					}
				}
			}

			motionBlurRoot.transform.Rotate(rotationStep * Time.timeScale * lerp);
		}
	}

	/// <summary>
	/// Must run after Init, because it reads animConfig. For example, spinSpeed 10, randomize 0.1
	/// and direction 1 give a step of (-10.1, 0, 0).
	/// </summary>
	public void SetSpinDirection(int direction)
	{
		spinDirection = direction;
		rotationStep = new Vector3(-(animConfig.spinSpeed+spinSpeedRandomize) * spinDirection, 0.0f, 0.0f);
	}

	/// <summary>
	/// Shared by every reel: the reels that finished their wind-up in this spin, keyed by reel
	/// number.
	/// </summary>
	private static Dictionary<int, Reel> woundUpReels = new Dictionary<int, Reel>();

	/// <summary>
	/// Has to run before each spin, because WindUpComplete uses Dictionary.Add, which throws if the
	/// reel number is already present.
	/// </summary>
	public void beforeAllReelsSpin() {
		woundUpReels.Clear();
		this.spinLongerRow = -1;
	}

	/// <summary>
	/// Starts the wind-up. It marks the reel spinning, cancels pending Invokes such as an earlier
	/// SpinStopped, loads the result symbols onto the hidden strip and tweens the visible strip's
	/// parent to the wind-up position.
	/// </summary>
	public void Spin()
	{
		this.currentReelState = Reel.ReelState.spinning;
		ReelsManager.Instance.ReelChangedSpinningState(true);
		
		base.CancelInvoke();

		float windUpTime = animConfig.windUpTime;
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN) {
			windUpTime = 0.6f;
		}
		
		// Staggered spins override the freespin value. For example, windUpTime 0.5, staggerTime
		// 0.1 and 5 reels give 0.0 s for reel 0, rising to 0.4 s for reel 4.
		if(ReelsManager.Instance.spinStyle == ReelsManager.SpinStyle.Staggered)
			windUpTime = animConfig.windUpTime + (reelNumber * animConfig.staggerTime) - ((animConfig.staggerTime * slotsEngine.machine.numberOfReels));
		
		spinSpeedRandomize = Random.Range(0.0f, animConfig.spinSpeedRandomize);
		
		// Strip index i+1 is visible row i, because index 0 is the peripheral symbol above the
		// rows. The tumble back strip is reset and hidden before the peripheral symbols are shown
		// again.
		if(ReelsManager.Instance.isTumbler)
		{
			for(int i=0; i<slotsEngine.machine.numberOfRows; i++)
			{ 
				reel2DSymbolStrips[this.currentBackBufferIndex].GetSymbolByIndex(i+1).ResetPosition();
			}
			
			ShowSymbolStrip(false, false);
			SetPeripherierySymbolsVisible(true);
		}

		UpdateNextSymbolStripSprites(true);
		
		// update the motion blur symbols
		if(slotsEngine.machine.type == SlotMachine.MachineType.MysteryStacks)
			RefreshMotionBlurSymbols();
		
		// kill running tweens on the motion blur root and the back strip
		Go.killAllTweensWithTarget(motionBlurRoot.transform);
		Go.killAllTweensWithTarget(reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent);
		
		// inWindup is set after the tween starts; WindUpComplete clears it when the tween
		// finishes.
		Go.to(reel2DSymbolStrips[currentForeBufferIndex].gameObject.transform.parent, windUpTime, moveToConfig[GetCachedGoKitIndexForSpinDirection()]);
		this.inWindup = true;
	}

	/// <summary>
	/// Moves the visible strip's parent by a whole number of symbols; it is used for the
	/// scroll-mode stop and for nudges. The sign of scrollSteps gives the direction; a value of 0
	/// is only logged, not rejected.
	/// </summary>
	public void Scroll(int scrollSteps, float delay, bool isNudging = false)
	{
		if (scrollSteps == 0) {
			Debug.LogError("scrollSteps is 0. Should be > or < than 0.");
		}

		// For example, scrollSteps -5 passes (-6, 5) to SetScrollingSymbols.
		reel2DSymbolStrips[currentForeBufferIndex].SetScrollingSymbols(scrollSteps + System.Math.Sign(scrollSteps), scrollSteps * -1);
		
		if (useBlurReels) {
			this.currentReelState = Reel.ReelState.spinning;
			ReelsManager.Instance.ReelChangedSpinningState(true);
			
			base.CancelInvoke();
		}
		
		SetPeripherierySymbolsVisible(true);
		
		UpdateNextSymbolStripSprites(true);
		
		Transform current = this.reel2DSymbolStrips[currentForeBufferIndex].gameObject.transform.parent;
		Go.killAllTweensWithTarget(this.reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent);

		// determine how far to move, and how fast
		float symbolHeight = ReelsManager.Instance.reelDisplayConfig.symbolSpacing * ReelsManager.Instance.reelDisplayConfig.symbolAspectRatio;

		// For example, symbolSpacing 200, aspect ratio 1, scale 1 and -5 steps give -1000. With 4
		// rows and direction 1, the half-symbol offset below makes it -1100.
		float distance = scrollSteps * symbolHeight * current.localScale.y;

		// with an even number of rows - offset by half a symbol so the reel stops squarely in the center of a symbol
		if ((slotsEngine.machine.numberOfRows & 1) == 0) {
			distance -= (symbolHeight * current.localScale.y / 2.0f) * spinDirection; 
		}
		
		float spinDuration = 0;
		
		// Outside a nudge, the tween lasts until the scheduled stop time. A nudge takes nudgeTime
		// per step, so 3 steps at 0.2 s take 0.6 s. In blur mode this duration is unused and the
		// tween always lasts 0.6 s.
		if (isNudging == false) {
			spinDuration = this.spinFinishTime - Time.time;
		} else {
			spinDuration = Mathf.Abs(scrollSteps * ReelsManager.Instance.AnimConfig.nudgeTime);
		}
		
		GoEaseType easeType = (isNudging == false) ? ((useBlurReels==true) ? GoEaseType.BackInOut : GoEaseType.QuadOut) : ReelsManager.Instance.AnimConfig.nudgeEaseType;
		GoTweenConfig tweenConfig =  new GoTweenConfig().
			localPosition(new Vector3(current.localPosition.x, distance, current.localPosition.z), false).
			setEaseType(easeType).
			setDelay (delay).
			onComplete(spinComplete => ScrollComplete());
		// Only scroll-tween mode keeps a reference to the tween, so that SpinLonger can pause it.
		if (useBlurReels) {
			Go.to(current, 0.6f, tweenConfig);
		}else {
			this.scrollTween = Go.to(current, spinDuration, tweenConfig) ;
		}
	}

	/// <summary>
	/// Called by the wind-up tween. spinFinishTime is set to float.MaxValue before the check below,
	/// because that check gives this reel its real stop time when it is the last one to wind up. In
	/// blur mode, the ring then takes over from the hidden foreground strip.
	/// </summary>
	public void WindUpComplete()
	{	
		this.inWindup = false;
	
		woundUpReels.Add(reelNumber, this);
		this.spinFinishTime = float.MaxValue;

		checkAllReelsHaveCompletedWindUp();

		if (useBlurReels) {
			ShowMotionBlur(true);
			ShowSymbolStrip(true, false);	
		}

		ReelsManager.Instance.OnReelsFinishedWindUp();
	}

	/// <summary>
	/// Runs on every wind-up, but only acts once the number of wound-up reels equals the number of
	/// unlocked reels, so the last reel to finish schedules all of them.
	/// </summary>
	private void checkAllReelsHaveCompletedWindUp() {
		int lockedReels = 0;

		for (int i=0; i < slotsEngine.machine.reelsLocked.Length; i++) {
			if (slotsEngine.machine.reelsLocked[i]) {
				lockedReels++;
			}
		}

		if (woundUpReels.Count == slotsEngine.machine.numberOfReels - lockedReels) {
			int totalMiniGameSymbols = slotsEngine.machine.numFreespinSymbols + slotsEngine.machine.numMinigameSymbols;

			float t = 0f;
			float delay = 0f;

			// Reels 0 and 1 stop at spinTime plus spinTimeIncrement per reel number. Each later
			// reel adds a random entry to the previous delay: from the scatter table when more
			// than one freespin or minigame symbol is present, otherwise from the normal table.
			// For example, spinTime 1 and increment 0.3 give 1.0 and 1.3, then reel 2 stops at 1.3
			// plus its pick. Locked reels are skipped without advancing t. The increment arrays
			// must not be empty.
			for (int i=0; i < slotsEngine.machine.numberOfReels; i++) {

				// only schedule reels that have wound up and still exist
				if(woundUpReels.ContainsKey(i) && null != woundUpReels[i]) {
					if (i > 1) { 
						if (totalMiniGameSymbols > 1) {
							delay = t + animConfig.scatterSpinTimeIncrements[Random.Range(0, animConfig.scatterSpinTimeIncrements.Length)];
						}else {
							delay = t + animConfig.normalSpintTimeIncrements[Random.Range(0, animConfig.normalSpintTimeIncrements.Length)];
						}
						t = delay;
					} else {
						delay = animConfig.spinTime + (animConfig.spinTimeIncrement * woundUpReels[i].reelNumber);
						t = delay;
					}

					woundUpReels[i].spinFinishTime = Time.time + delay;

					if (useBlurReels) {
						woundUpReels[i].Invoke("SpinStopped", delay);
					}else {
						// The step count is delay*60/spinSpeed, truncated, against the spin
						// direction. For example, delay 1.3 and spinSpeed 20 give 3, so -3 steps
						// for direction 1.
						woundUpReels[i].Scroll((-woundUpReels[i].spinDirection) * (int)(delay * 60 / animConfig.spinSpeed), 0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces the reel's symbols by dropping them. Result symbols are loaded onto the hidden
	/// strip, the visible ones fall away (normal and bonus) or burst (respin), and the hidden
	/// strip's symbols are animated in. The buffers then swap so that strip becomes the visible
	/// one.
	/// </summary>
	public void Tumble()
	{
		this.currentReelState = Reel.ReelState.spinning;
		ReelsManager.Instance.ReelChangedSpinningState(true);

		UpdateNextSymbolStripSprites(true);
		
		if((slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL) || (slotsEngine.machine.spinType == SlotMachine.SpinType.BONUS))
		{
			TumbleFallAway();
		}
		else if(slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN)
		{
			TumbleBurst();
		}
		
		TumbleAnimate();

		// TumbleAnimate worked on the back buffer, so after this swap the animated strip is the
		// one that ShowSymbolStrip shows.
		SwapSymbolStripBuffers();

		ShowSymbolStrip(true, true);
		
		SetPeripherierySymbolsVisible(false);
	}
	
	/// <summary>
	/// Requires a TumblerSlotMachine. Rows are processed bottom-up: each row with a drop amount
	/// falls and adds tumbleBetweenIncrement to the delay, and rows that don't drop are reset in
	/// place. For example, 3 dropping rows with offset 0.05, increment 0.1 and tumbleInDelay 0.3
	/// give delays of 0.35, 0.45 and 0.55 from bottom to top.
	/// </summary>
	public void TumbleAnimate()
	{
		TumblerSlotMachine m = slotsEngine.machine as TumblerSlotMachine;
		
		float maxTime = 0.0f;
		float randomDelayOffset = Random.Range(0.0f, 0.1f);
		for (int i = slotsEngine.machine.numberOfRows - 1; i >= 0; i--) {
			int fallDistance = m.symbolDropAmount[this.reelNumber, i];
			if (fallDistance > 0) {
				float actualDelayTime = randomDelayOffset;
				if((slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL) || (slotsEngine.machine.spinType == SlotMachine.SpinType.BONUS))
				{
					actualDelayTime += ReelsManager.Instance.AnimConfig.tumbleInDelay;
				}

				if (actualDelayTime > maxTime) {
					maxTime = actualDelayTime;
				}
				
				reel2DSymbolStrips[this.currentBackBufferIndex].GetSymbolByIndex(i+1).FallFrom(fallDistance, actualDelayTime);

				randomDelayOffset += ReelsManager.Instance.AnimConfig.tumbleBetweenIncrement;
			}
			else
			{
				reel2DSymbolStrips[this.currentBackBufferIndex].GetSymbolByIndex(i+1).ResetPosition();
			}
		}
		
		// Replaces any pending Invoke, so the settle call comes after the slowest fall: maxTime
		// plus tumbleInTime plus 0.2 s.
		base.CancelInvoke();
		base.Invoke("OnTumbleHasSettled", maxTime + ReelsManager.Instance.AnimConfig.tumbleInTime + 0.2f);
	}
	
	/// <summary>
	/// The delay grows with distance from the bottom row. With 3 rows, row 0 waits three increments
	/// and row 2 waits one, so the bottom row falls first.
	/// </summary>
	private void TumbleFallAway()
	{
		float randomDelayOffset = Random.Range(0.0f, 0.1f);
		for (int i = 0; i < slotsEngine.machine.numberOfRows; i++) {
			float actualDelay = ReelsManager.Instance.AnimConfig.tumbleOutDelay + ReelsManager.Instance.AnimConfig.tumbleBetweenIncrement * (slotsEngine.machine.numberOfRows - i) + randomDelayOffset;
			
			reel2DSymbolStrips[this.currentForeBufferIndex].GetSymbolByIndex(i+1).FallAway(actualDelay);
		}
	}
	
	/// <summary>
	/// Hides the visible strip and plays the particle burst on each row the machine flags as
	/// bursting, each with a random start delay of up to 0.12 s. It relies on tumblerParticleBurst
	/// having been created in Init.
	/// </summary>
	private void TumbleBurst()
	{
		ShowSymbolStrip(true, false);

		TumblerSlotMachine m = slotsEngine.machine as TumblerSlotMachine;
		
		for(int i=0; i<slotsEngine.machine.numberOfRows; i++)
		{
			if(m.burstingSymbols[this.reelNumber, i] == true)
			{
				tumblerParticleBurst[i].startDelay = Random.Range(0.0f, 0.12f);
				tumblerParticleBurst[i].Play();
			}
		}
	}

	/// <summary>
	/// Called when the scroll tween ends. If this reel leads the near-hit chain and is not the last
	/// reel, a normal next reel ends spin-longer on all later reels. A special next reel instead
	/// gets the near-hit effect, loses its pending Invokes and is released after spinLongerTime.
	/// </summary>
	private void ScrollComplete() {
		if (!isLastReel() && spinLongerRow == reelNumber) {
			if (slotsEngine.machine.reelSpinEffects[this.reelNumber + 1] == SlotMachine.ReelSpinEffect.NORMAL) {
				for (int i=this.reelNumber+1; i < this.slotsEngine.machine.numberOfReels; i++) {
					ReelsManager.Instance.reels[i].RemoveSpinLonger();
					ReelsManager.Instance.reels[i].spinLongerRow = -1;
				}
			}else if (slotsEngine.machine.reelSpinEffects[this.reelNumber+1] != SlotMachine.ReelSpinEffect.NORMAL) {
				ReelsManager.Instance.reels[this.reelNumber + 1].ShowNearHitEffect();
				ReelsManager.Instance.reels[this.reelNumber + 1].CancelInvoke();	//this will stop the reel, so cancel it
				ReelsManager.Instance.reels[this.reelNumber + 1].Invoke("switchOutBlurLongerSpin", reelDisplayConfig.spinLongerTime);
			}
		}

		// In blur mode SpinStopped swaps the buffers, so the coroutine below cleans up the
		// now-hidden strip one frame later.
		this.SpinStopped();
		
		if( useBlurReels) {
			StartCoroutine( ScrollCompleteLate());
		}
	}

	/// <summary>
	/// One frame later, hides and zeroes the back strip, resets its scrolling symbols and writes
	/// the result symbols onto the foreground strip.
	/// </summary>
	private IEnumerator ScrollCompleteLate()
	{
		yield return null;
		ShowSymbolStrip(false, false);
		this.ZeroReelPosition(this.currentBackBufferIndex);
		this.reel2DSymbolStrips[this.currentBackBufferIndex].SetScrollingSymbols(0, 0);
		this.UpdateNextSymbolStripSprites(false);
	}

	/// <summary>
	/// Only reel 0 reports OnReelsStopping, so a tumble reports it once per round rather than once
	/// per reel.
	/// </summary>
	private void OnTumbleHasSettled()
	{
		if(reelNumber == 0)
		{
			ReelsManager.Instance.OnReelsStopping();
		}
		
		this.currentReelState = Reel.ReelState.idle;
		ReelsManager.Instance.ReelChangedSpinningState(false);
		
		ShowFlyingSymbolEffects();
	}

	/// <summary>
	/// Activates or deactivates the foreground strip when the first argument is true, otherwise the
	/// back strip.
	/// </summary>
	private void ShowSymbolStrip(bool foregroundBuffer, bool show)
	{
		NGUITools.SetActive( this.reel2DSymbolStrips[foregroundBuffer == true ? this.currentForeBufferIndex : this.currentBackBufferIndex].gameObject, show);
	}

	/// <summary>
	/// Moves the back index to the current foreground; with two strips, this exchanges their roles.
	/// </summary>
	private void SwapSymbolStripBuffers()
	{
		this.currentBackBufferIndex = this.currentForeBufferIndex;
	}

	/// <summary>
	/// Instantiates a strip under symbolsRoot with numberOfRows + 2 symbols at offsets -1 to
	/// numberOfRows: one peripheral symbol above and one below the visible rows. Null references
	/// are only logged. The strip is named after the prefab plus its position in the list, so the
	/// second strip ends in 2, and it is left inactive for ShowSymbolStrip.
	/// </summary>
	public void CreateSymbolStrip(SymbolPositions2D.PositionStrip positionStrip)
	{
		if (symbolsRoot == null) {
			Debug.LogError("reel2DSymbolRoot.gameObject is null as fuck");
		}
		if (reel2DSymbolsStripPrefab == null) {
			Debug.LogError("reel2DSymbolsStripPrefab.gameObject is null as fuck");
		}
		GameObject o = NGUITools.AddChild(symbolsRoot.gameObject, reel2DSymbolsStripPrefab.gameObject);
		Reel2DSymbolsStrip s = (Reel2DSymbolsStrip)o.GetComponent(typeof(Reel2DSymbolsStrip));
		s.Init(this);
		
		for(int i=0; i<slotsEngine.machine.numberOfRows + 2; i++)
		{
			int offset = i-1;
			s.SetSymbol(slotsEngine.machine.GetSymbol(reelNumber, offset), offset);
		}
		
		this.reel2DSymbolStrips.Add(s);
		
		s.name = this.reel2DSymbolsStripPrefab.name + " " + this.reel2DSymbolStrips.Count;
		
		// Registers every symbol transform, peripheral ones included, with the reels camera.
		if (positionStrip != null) {
			for (int i = 0; i < slotsEngine.machine.numberOfRows + 2; i++) {
				positionStrip.Add(s.GetSymbolByIndex(i).transform, ReelsManager.Instance.reelsCamera);
			}
		}

		NGUITools.SetActive(o, false);
	}

	/// <summary>
	/// Writes rows -1 through numberOfRows, which are the visible rows plus both peripheral slots.
	/// True targets the hidden strip; false targets the visible one.
	/// </summary>
	public void UpdateNextSymbolStripSprites(bool setOnBackBuffer = true)
	{
		// Set the new symbols onto the invisible symbol back strip
		for (int i = -1; i <= slotsEngine.machine.numberOfRows; i++) {
			SetSymbol(slotsEngine.machine.GetSymbol(reelNumber, i), i, setOnBackBuffer);
		}
	}

	/// <summary>
	/// Returns the same strip as GetSymbolStrip(true).
	/// </summary>
	public Reel2DSymbolsStrip GetCurrentReelSymbolStrip() {
		return this.reel2DSymbolStrips[currentForeBufferIndex];
	}

	private void SetSymbol(string symbol, int position, bool setOnBackBuffer = true) {
		Reel2DSymbolsStrip strip = this.reel2DSymbolStrips[this.currentBackBufferIndex];

		if (!setOnBackBuffer) {
			strip = this.reel2DSymbolStrips[this.currentForeBufferIndex];
		}
		
		strip.SetSymbol(symbol, position);
	}

	public Reel2DSymbolsStrip GetSymbolStrip(bool current = true) {
		if (current)
		{
			return this.reel2DSymbolStrips[this.currentForeBufferIndex];
		} else {
			return this.reel2DSymbolStrips[this.currentBackBufferIndex];
		}
	}

	/// <summary>
	/// Ends a reel's spin. In blur mode the buffers swap so the strip holding the result is shown,
	/// and the ring fades the next frame; otherwise the back strip is zeroed and the result is
	/// written onto the visible strip. The stop then resolves either at once (when nudging, or in
	/// scroll mode) or through the punch tween, whose completion calls OnReelHasSettled.
	/// </summary>
	public void SpinStopped()
	{
		ReelsManager.Instance.CheckExpandingRow(this.reelNumber);

		if (ReelsManager.Instance.debugLog) {
			Debug.LogError("SpinStopped() " + reelNumber + "(" + this.gameObject.name + ")  (spinning: "+ReelsManager.Instance.GetReelsSpinning()+")");
		}
				
		ReelsManager.Instance.OnReelsStopping();
		this.currentReelState = Reel.ReelState.stopping;
		
		if (useBlurReels) {
			SwapSymbolStripBuffers();
			ShowSymbolStrip(true, true);
			ShowMotionBlur(false);	
		}else {
			ZeroReelPosition(this.currentBackBufferIndex);
			this.reel2DSymbolStrips[this.currentBackBufferIndex].SetScrollingSymbols(0, 0);
			UpdateNextSymbolStripSprites(false);
		}
		
		// The last reel also ends the spin-longer loop sound started by the near-hit chain.
		if(playingAnticipationEffect)
		{
			ReelsManager.Instance.reelFX.Stop(anticipationEffectType, this.reelNumber);
			
			if(isLastReel())
			{
				SlotsSounds.Instance.reels.StopSpinLongerLoop();
			}
		}																						
		
		// Kills leftover tweens so the punch below starts from a zeroed position.
		Go.killAllTweensWithTarget(this.motionBlurRoot.transform);
		Go.killAllTweensWithTarget(this.reel2DSymbolStrips[this.currentBackBufferIndex].gameObject.transform.parent);
		
		if (useBlurReels) {
			Quaternion q = this.motionBlurRoot.transform.localRotation;
			Vector3 v = q.eulerAngles;
			
			v.Set(this.nextStopAngle, 0f, 0f);
		}
		// Snap the reel exactly to it's end position. To avoid it sitting in between symbols if the motion blur
		// was slightly out we zero its position and punch it to the exact position
		if (ReelsManager.Instance.GetSpinState() == ReelsManager.SpinState.Nudging)
		{
			OnReelHasSettled();
		}
		else if (useBlurReels)
		{
			ZeroReelPosition(this.currentBackBufferIndex);
			Go.to(this.reel2DSymbolStrips[this.currentBackBufferIndex].gameObject.transform.parent, animConfig.stopBounceTime, punchPositionConfig[GetCachedGoKitIndexForSpinDirection()]);
		}
		else {
			OnReelHasSettled();
		}
		
		if(slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
		{
			FreeSpinUI.Instance.fiveStarsFillBar.SpinFinished(reelNumber);
		}
		
		int next = reelNumber+1;
		// Passes the near-hit chain to the next reel if its effect is not normal: that reel spins
		// for spinLongerTime more, and every reel after it is held with float.MaxValue. In scroll
		// mode, a next reel already in the chain ends this method here, which skips the highlight,
		// the stop sound and the inWindup reset below.
		if ((next >= slotsEngine.machine.numberOfReels) == false && slotsEngine.machine.reelSpinEffects[next] != SlotMachine.ReelSpinEffect.NORMAL)
		{
			if (useBlurReels == false && ReelsManager.Instance.reels[next].spinLongerRow > -1) {
				return;
			}
			
			ReelsManager.Instance.reels[next].spinLongerRow = next;
			ReelsManager.Instance.reels[next].ShowNearHitEffect();
			ReelsManager.Instance.reels[next].SpinLonger(reelDisplayConfig.spinLongerTime);
			
			for (int i = next + 1; i < slotsEngine.machine.reelSpinEffects.Length; i++) {
				ReelsManager.Instance.reels[i].spinLongerRow = i;
				ReelsManager.Instance.reels[i].SpinLonger(float.MaxValue);
			}
			
			if (ReelsManager.Instance.spinCancelled == false) {
				SlotsSounds.Instance.reels.PlaySpinLongerLoop();
			}
		}else if ((next >= slotsEngine.machine.numberOfReels) == false && useBlurReels && ReelsManager.Instance.reels[next].spinLongerRow == next) {
			ReelsManager.Instance.reels[next].spinLongerRow = -1;
			ReelsManager.Instance.reels[next].Invoke("Stop", animConfig.spinTimeIncrement);
		}
		PrehighlightSymbols();

		if (ReelsManager.Instance.isTumbler == false) {
			SlotsSounds.Instance.reels.stop.PlayNext("UI", reelNumber);
		}

		this.inWindup = false;
	}

	/// <summary>
	/// Only a spinning reel is rescheduled; a stopping or idle reel just loses its spin-longer
	/// state. The stop is staggered by stopDelay per reel number (for example, 0.1 gives reel 3 a
	/// 0.3 s delay) and replaces any pending SpinStopped.
	/// </summary>
	public void Stop()
	{
		// RemoveSpinLonger cancels every Invoke, so it must run before the new SpinStopped is
		// scheduled.
		if (spinLongerRow > -1) {
			RemoveSpinLonger();
			spinLongerRow = -1;
		}
		if(this.currentReelState == ReelState.spinning)
		{
			ReelsManager.Instance.OnReelsStopping();
			this.currentReelState = Reel.ReelState.stopping;
			
			base.CancelInvoke("SpinStopped");
			base.Invoke("SpinStopped", reelDisplayConfig.stopDelay * this.reelNumber);
		}
	}

	/// <summary>
	/// Final step of a stop: the reel becomes idle, ReelsManager is told, and the freespin and XP
	/// effects start.
	/// </summary>
	private void OnReelHasSettled()
	{
		this.currentReelState = Reel.ReelState.idle;
		ReelsManager.Instance.ReelChangedSpinningState(false);

		ShowFlyingSymbolEffects();
	}

	/// <summary>
	/// Adds a win box on each excited symbol in the scanned rows and plays at most one sound per
	/// reel. The sound follows the first excited symbol, which a later one replaces only while it
	/// is wild; for example, wild then scatter picks scatter, and scatter then wild keeps scatter.
	/// </summary>
	private void PrehighlightSymbols()
	{
		string lastSym = string.Empty;
		int rowOffset = 0;
		int rows = slotsEngine.machine.numberOfRows;
		
		// rows is the loop's upper bound, so BlazingSevens scans only row 1.
		if(slotsEngine.machine.type == SlotMachine.MachineType.BlazingSevens)
		{
			rowOffset = 1;
			rows = 2;	// we only care about the middle row
		}
		
		bool soundWillPlay = false;

		for (int i = rowOffset; i < rows; i++) { //don't rely on getting a winbox created here
			string thisSym = slotsEngine.machine.GetSymbol(this.reelNumber, i);
			
			if(slotsEngine.machine.excitedSymbols[this.reelNumber, i] == true)
			{
				soundWillPlay = true;
				MonoSingleton<WinBoxes>.Instance.AddWinBox(reelNumber, i, 0, Color.clear, false, -1, true, true);
				if(lastSym == string.Empty){
					lastSym = thisSym;
				} else if (lastSym == SlotMachine.SYMBOL_WILD) {
					lastSym = thisSym;
				}
			}
		}

		if (soundWillPlay) {
			PlaySoundBasedOnSymbol(lastSym);
		}
	}

	/// <summary>
	/// Special, scatter and freespin symbols play the scatter stop; minigame and jackpot play the
	/// star reward; anything else, wild included, plays the wild reward.
	/// </summary>
	private void PlaySoundBasedOnSymbol(string symbolSound) {
		if (symbolSound == SlotMachine.SYMBOL_SPECIAL || symbolSound == SlotMachine.SYMBOL_SCATTER || symbolSound == SlotMachine.SYMBOL_FREESPIN) {
			SlotsSounds.Instance.reels.scatterStop.PlayNext("UI", this.reelNumber);
		}else if (symbolSound == SlotMachine.SYMBOL_MINIGAME || symbolSound == SlotMachine.SYMBOL_JACKPOT) {
			SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.getStar, "UI", false);
		}else {
			SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.getWild, "UI", false);
		}
	}

	/// <summary>
	/// Puts the strip's parent at local x and y of 0, keeping z.
	/// </summary>
	private void ZeroReelPosition(int bufferIndex)
	{
		Vector3 newPos = new Vector3(0.0f, 0.0f, this.reel2DSymbolStrips[bufferIndex].gameObject.transform.parent.localPosition.z);
		this.reel2DSymbolStrips[bufferIndex].gameObject.transform.parent.localPosition = newPos;
	}

	/// <summary>
	/// Scans the visible rows. Freespin symbols fly to a target that depends on the machine type,
	/// and delayCount spreads those effects across the whole reel. Every XP symbol then gets a red
	/// win box and flies to the object tagged RubyExpBar after 0.62 s.
	/// </summary>
	private void ShowFlyingSymbolEffects()
	{
		int delayCount = 0;

		if (slotsEngine.machine.numFreespinSymbols > 0) {
			for (int row = 0; row < slotsEngine.machine.numberOfRows; row++) {
				if(slotsEngine.machine.GetSymbol(reelNumber, row) == SlotMachine.SYMBOL_FREESPIN)
				{
					if(slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
					{
						// if the star is not already filled, create flying star effect
						if(FreeSpinUI.Instance.fiveStarsFillBar.IsFilled(reelNumber) == false)
						{
							// delay flying symbol as effect by 0.5 seconds + 0.3 second for each row (to avoid starting many effects at the same time)
							float delay = 0.5f + (row / 3f) + (++delayCount * 0.15f);
							
							// For example, a first effect on row 2 waits 0.5 + 0.667 + 0.15, about
							// 1.32 s.
							WinBoxes.Instance.CreateFlyingStarEffect(reelNumber, 
							                                         row, 
							                                         FreeSpinUI.Instance.fiveStarsFillBar.filledStars[reelNumber].flyToPoint, 
							                                         string.Empty, 
							                                         FreeSpinUI.Instance.fiveStarsFillBar.gameObject,
							                                         delay,
							                                         false,
							                                         GoEaseType.ElasticInOut);
							
							// replace it with wild
							ReelsManager.Instance.SwapSymbol(reelNumber, row, SlotMachine.SYMBOL_WILD, true);
						}
						else
						{
							// already filled. Just show it as wild. No need for flying effect
							ReelsManager.Instance.SwapSymbol(reelNumber, row, SlotMachine.SYMBOL_WILD, true);
						}
					}
					else if(slotsEngine.machine.type == SlotMachine.MachineType.Stacked)
					{
						// Stacked machines only show the effect during freespins that gained
						// spins, labelling it with the gained count, such as +5.
						if((slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN) && slotsEngine.machine.freespinsGained > 0)
						{
							// delay flying symbol as effect by 0.5 seconds + 0.3 second for each row (to avoid starting many effects at the same time)
							float delay = 0.5f + (row / 3f) + (++delayCount * 0.15f);
							
							WinBoxes.Instance.CreateFlyingStarEffect(reelNumber, 
							                                         row, 
							                                         FreeSpinUI.Instance.freeSpinStatusBar.spinsRemainingLabel.transform, 
							                                         "+" + slotsEngine.machine.freespinsGained, 
							                                         null,
							                                         delay,
							                                         true,
							                                         GoEaseType.QuadInOut);
						}
					}
					else if(slotsEngine.machine.type == SlotMachine.MachineType.ReelsOne || ReelsManager.Instance.isTumbler == true)
					{						
						// Here the delay ignores the row: the first effect waits 0.65 s and the
						// second 0.8 s.
						if(slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
						{
							// delay flying symbol as effect by 0.5 seconds + a stagger for each effect (to avoid starting many effects at the same time)
							float delay = 0.5f + (++delayCount * 0.15f);
							
							WinBoxes.Instance.CreateFlyingStarEffect(reelNumber, 
							                                         row, 
							                                         FreeSpinUI.Instance.bonusStarsBar.GetNextBonusStar(), 
							                                         string.Empty, 
							                                         FreeSpinUI.Instance.bonusStarsBar.gameObject,
							                                         delay,
							                                         true,
							                                         GoEaseType.QuadInOut);
						}
					}
				}
			}
		}
		
		for (int row = 0; row < slotsEngine.machine.numberOfRows; row++) {
			if (slotsEngine.machine.GetSymbol(reelNumber, row) == SlotMachine.SYMBOL_XP) {
				WinBoxes.Instance.AddWinBox(reelNumber, row, 0, Color.red, true, -1, true, false);

				GameObject ourGameObject = GameObject.FindGameObjectWithTag("RubyExpBar");

				if (ourGameObject != null) {
					FlyingExpSymbolHandler.Instance.CreateFlyingEffect(reelNumber, row, ourGameObject.transform, string.Empty, null, 0.62f, true, GoEaseType.QuadIn);
				}else {
					Debug.LogError("Did not find object with tag PowerUpParticleDestination to fly to");
				}
			}
		}
	}


	/// <summary>
	/// Shows the ring at once but hides it only one frame later, through the coroutine.
	/// </summary>
	public void ShowMotionBlur(bool state)
	{
		if(state)
		{
			// Set motion blur alpha
			this.motionBlurRoot.alpha = 1;
		}
		else
		{
			this.StartCoroutine(SetMotionBlurNextFrame(state));
		}
	}

	IEnumerator SetMotionBlurNextFrame(bool state)
	{
		yield return null;

		if(state)
		{
			// Set motion blur alpha
			this.motionBlurRoot.alpha = 1;
		}
		else
		{
			// Set motion blur alpha
			this.motionBlurRoot.alpha = 0;
		}
	}

	/// <summary>
	/// Extends the spin of a reel that is still spinning. All pending Invokes are cancelled,
	/// including a scheduled stop. Blur mode schedules SpinStopped after extraTime. Scroll mode
	/// acts only if its tween is running: it pauses the tween, shows the ring, moves spinFinishTime
	/// so Update decelerates again, and schedules switchOutBlurLongerSpin. float.MaxValue holds the
	/// reel until another call releases it.
	/// </summary>
	public void SpinLonger(float extraTime)
	{
		if(this.currentReelState == ReelState.spinning)
		{
			base.CancelInvoke();
			
			if (useBlurReels) {
				base.Invoke("SpinStopped", extraTime);
			} else {
				if (scrollTween != null && scrollTween.state == GoTweenState.Running) {
					ShowMotionBlur(true);
					ShowSymbolStrip(true, false);

					this.spinFinishTime = Time.time + extraTime;
						
					base.Invoke("switchOutBlurLongerSpin", extraTime);
					
					scrollTween.pause();
				}
			}
		}
	}

	/// <summary>
	/// Stops the near-hit effect and the loop sound, then switches straight back to the strip.
	/// </summary>
	public void RemoveSpinLonger()
	{
		ReelsManager.Instance.reelFX.Stop(anticipationEffectType, this.reelNumber);
		SlotsSounds.Instance.reels.StopSpinLongerLoop();
		
		base.CancelInvoke();	//stops removal too
		switchOutBlurLongerSpin();
	}

	/// <summary>
	/// Hides the ring (one frame later), shows the foreground strip and resumes a stored scroll
	/// tween.
	/// </summary>
	public void switchOutBlurLongerSpin() {
		ShowMotionBlur(false);
		ShowSymbolStrip(true, true);
		if (scrollTween != null) {
			scrollTween.play();
		}
	}

	/// <summary>
	/// Only spinning reels show the effect. SPECIAL_ON_SPIN selects the wild border racer on Casino
	/// machines and otherwise keeps the type already set; every other effect resets to the plain
	/// border racer.
	/// </summary>
	public void ShowNearHitEffect()
	{
		if(this.currentReelState == ReelState.spinning)
		{
			this.playingAnticipationEffect = true;
			
			if(slotsEngine.machine.reelSpinEffects[reelNumber] == SlotMachine.ReelSpinEffect.SPECIAL_ON_SPIN)
			{
				// we only have special version for casino, for now - no need to complicate the naming too much
				if(slotsEngine.machine.type == SlotMachine.MachineType.Casino)
				{
					this.anticipationEffectType = typeof(ReelFX.ReelFXTypeReelBorderRacerWild);
				}
			}
			else
			{
				this.anticipationEffectType = typeof(ReelFX.ReelFXTypeReelBorderRacer);
			}
			
			ReelsManager.Instance.reelFX.Play(anticipationEffectType, this.reelNumber);
		}
	}

	public bool isStagger()
	{
		return ReelsManager.Instance.spinStyle == ReelsManager.SpinStyle.Staggered;
	}

	private bool isLastReel()
	{
		return reelNumber == slotsEngine.machine.numberOfReels - 1;
	}

	/// <summary>
	/// Builds one blur sprite per stop from the reel's first motionBlurSymbolsCount symbols; for
	/// example, 12 stops are placed 30 degrees apart.
	/// </summary>
	public void CreateMotionBlurSymbols()
	{
		motionBlurSymbolSprites = new UISprite[reelDisplayConfig.motionBlurSymbolsCount];
		if (ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab)
		{
			motionBlurBGSprites = new UISprite[reelDisplayConfig.motionBlurSymbolsCount];
		}
		
		// Calculate the amount the reel symbol must rotate before the next symbol is in view
		stopAngleIncrement = 360.0f/(float)reelDisplayConfig.motionBlurSymbolsCount;				

		for(int i = 0; i < reelDisplayConfig.motionBlurSymbolsCount; i++)
		{
			CreateMotionBlurSymbol(i, slotsEngine.machine.GetSymbol(this.reelNumber, i));
		}
	}
	
	/// <summary>
	/// Renames the existing sprites to the current symbols, and recolours the background tiles when
	/// both a tile prefab and a color set exist.
	/// </summary>
	public void RefreshMotionBlurSymbols()
	{
		for(int i = 0; i < motionBlurSymbolSprites.Length; i++)
		{
			string symbol = slotsEngine.machine.GetSymbol(this.reelNumber, i);
			motionBlurSymbolSprites[i].spriteName = symbol + blurSuffix;
			if (ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab && symbolColorSet) {
				motionBlurBGSprites[i].color = symbolColorSet.GetColor(symbol);
			}
		}
	}
	
	/// <summary>
	/// Null arrays are skipped, so this can run before CreateMotionBlurSymbols.
	/// </summary>
	public void DestroyMotionBlurSymbols()
	{
		if (motionBlurSymbolSprites != null) {
			foreach(UISprite sprite in motionBlurSymbolSprites)
			{
				NGUITools.Destroy(sprite);
			}
		}
		
		if (motionBlurBGSprites != null) {
			foreach(UISprite sprite in motionBlurBGSprites)
			{
				NGUITools.Destroy(sprite);
			}
		}
	}
	
	/// <summary>
	/// Replaces the sprite at stopNumber. A new child of motionBlurRoot is rotated by
	/// -stopNumber*stopAngleIncrement about x and pushed out by motionBlurRadius, so all stops form
	/// the cylinder that the ring rotates.
	/// </summary>
	public void CreateMotionBlurSymbol(int stopNumber, string newSymbol)
	{
		if(motionBlurSymbolSprites[stopNumber])
			NGUITools.Destroy(motionBlurSymbolSprites[stopNumber]);
		
		float angle = stopAngleIncrement * (float)stopNumber;
		
		GameObject g = NGUITools.AddChild(motionBlurRoot.gameObject, ReelsManager.Instance.motionBlurSymbolPrefab.gameObject);
		g.transform.localRotation = Quaternion.Euler(-angle, 0.0f, 0.0f);
		g.transform.Translate(0.0f, 0.0f, -reelDisplayConfig.motionBlurRadius);
		g.name = "s" + stopNumber;
		
		motionBlurSymbolSprites[stopNumber] = g.GetComponent<UISprite>();
		if (!motionBlurSymbolSprites[stopNumber]) {
			Debug.LogError("Error - could not get UI sprite on motion blur " + g.name + ". Reel: " + this.gameObject.name);
		}
		else
		{
			// The suffix follows reel 0's config, and once cleared it stays empty for this reel.
			if(!ReelsManager.Instance.reels[0].reelDisplayConfig.useMotionBlur)
				blurSuffix = string.Empty;
			
			motionBlurSymbolSprites[stopNumber].spriteName = newSymbol + blurSuffix;
			motionBlurSymbolSprites[stopNumber].MakePixelPerfect();
			// Symbol depth follows the stop index; the background tiles below use stopNumber - 2
			// so they sit underneath.
			motionBlurSymbolSprites[stopNumber].depth = stopNumber;

			if (reelDisplayConfig.useMotionBlur) {
				// Width is scaled by 0.77 and motionBlurScale but capped at motionBlurMaxWidth,
				// and height is stretched by motionBlurStretch. For example, a width of 200 at
				// scale 1 gives 154 unless the cap is lower.
				motionBlurSymbolSprites[stopNumber].transform.localScale = new Vector3(Mathf.Min(motionBlurSymbolSprites[stopNumber].transform.localScale.x * 0.77f * reelDisplayConfig.motionBlurScale, reelDisplayConfig.motionBlurMaxWidth),
					motionBlurSymbolSprites[stopNumber].transform.localScale.y * reelDisplayConfig.motionBlurStretch * reelDisplayConfig.motionBlurScale,
					                                                       	motionBlurSymbolSprites[stopNumber].transform.localScale.z * 0.77f * reelDisplayConfig.motionBlurScale);
			}
		}

		if(ReelsManager.Instance.reelDisplayConfig.backgroundTilePrefab)
		{
			GameObject g2 = NGUITools.AddChild(motionBlurRoot.gameObject, ReelsManager.Instance.motionBlurSymbolPrefab.gameObject);
			g2.transform.localRotation = Quaternion.Euler(-angle, 0.0f, 0.0f);
			g2.transform.Translate(0.0f, 0.0f, -reelDisplayConfig.motionBlurRadius);
			g2.name = "sB" + stopNumber;
			
			motionBlurBGSprites[stopNumber] = g2.GetComponent<UISprite>();
			
			if (!motionBlurBGSprites[stopNumber])
			{
				Debug.Log("Warning - cound not get UI sprite background on motion blur " + g2.name + ". Reel " + this.gameObject.name);
			}
			else
			{
				motionBlurBGSprites[stopNumber].spriteName = "Background_Tile BLUR";
				motionBlurBGSprites[stopNumber].MakePixelPerfect();
				motionBlurBGSprites[stopNumber].depth = stopNumber - 2;
				
				motionBlurBGSprites[stopNumber].transform.localScale = new Vector3(Mathf.Min(motionBlurBGSprites[stopNumber].transform.localScale.x * 0.77f * reelDisplayConfig.motionBlurScale, reelDisplayConfig.motionBlurMaxWidth),
					motionBlurBGSprites[stopNumber].transform.localScale.y * 0.77f * reelDisplayConfig.motionBlurScale,
					motionBlurBGSprites[stopNumber].transform.localScale.z * 0.77f * reelDisplayConfig.motionBlurScale);
				
				if (symbolColorSet) {
					motionBlurBGSprites[stopNumber].color = symbolColorSet.GetColor(newSymbol);
				}
			}
		}
	}
	
	/// <summary>
	/// Applies to every strip, hidden ones included.
	/// </summary>
	public void SetPeripherierySymbolsVisible(bool state = true)
	{
		foreach(Reel2DSymbolsStrip strip in this.reel2DSymbolStrips)
		{
			strip.SetPeripherierySymbolsVisible(state);
		}
	}

	/// <summary>
	/// World position of a visible row's symbol on the foreground strip, with symbolsRoot's world y
	/// subtracted from the y value.
	/// </summary>
	public Vector3 GetSymbolPosition(int row)
	{
		Vector3 offset = new Vector3(0.0f, this.symbolsRoot.position.y, 0.0f);
		return this.reel2DSymbolStrips[this.currentForeBufferIndex].GetSymbolByIndex(row +1).transform.position - offset;
	}

	public ReelSymbol GetSymbolObject(int row)
	{
		return GetSymbolStrip(true).GetSymbolByIndex(row + 1);
	}

	/// <summary>
	/// Builds a rect of GetReelWidth by GetReelHeight centred on the reel and picks the point for
	/// the given side; Center returns the reel position. For example, a reel at (0,0) that is 200
	/// wide and 600 high gives (100, 300) for TopRight and (-100, 0) for Left.
	/// </summary>
	public Vector3 GetAnchorPoint(UIAnchor.Side side) {
		Vector3 result = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		float reelWidth = GetReelWidth();
		float reelHeight = GetReelHeight(false);

		Rect reelBounds = new Rect(this.transform.position.x - (reelWidth/2), this.transform.position.y - (reelHeight/2), reelWidth, reelHeight);
		
		if (side != UIAnchor.Side.Center) {
			
			if (side == UIAnchor.Side.BottomRight || side == UIAnchor.Side.Right || side == UIAnchor.Side.TopRight) {
				result.x = reelBounds.xMax;
			}else if (side == UIAnchor.Side.Top || side == UIAnchor.Side.Center || side == UIAnchor.Side.Bottom) {
				result.x = this.transform.position.x;
			}else {
				result.x = reelBounds.xMin;
			}
			
			if (side == UIAnchor.Side.Top || side == UIAnchor.Side.TopRight || side == UIAnchor.Side.TopLeft) {
				result.y = reelBounds.yMax;
			}else if (side == UIAnchor.Side.Left || side == UIAnchor.Side.Center || side == UIAnchor.Side.Right) {
				result.y = this.transform.position.y;
			}else {
				result.y = reelBounds.yMin;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Symbol resolution times symbolScale, made 1.5 times wider for BlazingSevens, times the
	/// foreground symbolsRoot's lossy x scale.
	/// </summary>
	public float GetReelWidth()
	{
		float w = ReelsManager.Instance.reelDisplayConfig.baseSymbolResolution * ReelsManager.Instance.reelDisplayConfig.symbolScale;
		
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.BlazingSevens) {
			w *= 1.5f;
		}
		
		return w * GetSymbolStrip(true).symbolsRoot.transform.lossyScale.x;
	}
	
	/// <summary>
	/// For example, a symbol scale of 200 with 3 rows gives 600 times the lossy y scale, or 1000
	/// with the peripheral rows included.
	/// </summary>
	public float GetReelHeight(bool includePeripherierySymbols = false)
	{
		return GetSymbolScale() * (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows + (includePeripherierySymbols ? 2 : 0)) * GetSymbolStrip(true).symbolsRoot.transform.lossyScale.y;
	}

	public float GetSymbolScale()
	{
		float result = ReelsManager.Instance.reelDisplayConfig.baseSymbolResolution * ReelsManager.Instance.reelDisplayConfig.symbolScale;
		
		// The aspect ratio is only applied when it differs from 1.
		if (!Mathf.Approximately(ReelsManager.Instance.reelDisplayConfig.symbolAspectRatio, 1.0f)) {
			result *= ReelsManager.Instance.reelDisplayConfig.symbolAspectRatio;
		}
		
		return result;
	}

	/// <summary>
	/// A direction of 0 also maps to index 1.
	/// </summary>
	private int GetCachedGoKitIndexForSpinDirection()
	{
		return (spinDirection>0) ? 0 : 1;
	}

	/// <summary>
	/// On every strip, sets symbolsRoot, the symbol at row+1 and its hitbox sprite to the strip's
	/// layer, and makes that hitbox send ShowAtlantisAdventureMode to the GameControlUI object.
	/// </summary>
	public void createAtlantisBonusButton(int row) {
		Debug.Log("CREATE SCATTER BUTTON AT: "+row);

		foreach (Reel2DSymbolsStrip strip in this.reel2DSymbolStrips) {
			int layer = strip.gameObject.layer;
			strip.symbolsRoot.gameObject.layer = layer;
			strip.getSymbols()[row+1].gameObject.layer = layer;
			strip.getSymbols()[row+1].hitboxSprite.gameObject.layer = layer;
			strip.getSymbols()[row+1].activateHitbox(true);
			strip.getSymbols()[row+1].setupHitBoxButtonMessage(MonoSingleton<GameControlUI>.Instance.gameObject, "ShowAtlantisAdventureMode");
		}
	}

	/// <summary>
	/// Turns off every symbol hitbox on every strip.
	/// </summary>
	public void disableHitboxes() {
		foreach (Reel2DSymbolsStrip strip in this.reel2DSymbolStrips) {
			foreach (ReelSymbol sym in strip.getSymbols()) {
				sym.activateHitbox(false);
			}
		}
	}

	/// <summary>
	/// Debug overlay near the reel's screen position, showing the state name, a bar that lengthens
	/// from idle to spinning to stopping, rotationStep and the back buffer index. The skin is set
	/// on every call.
	/// </summary>
	private void OnGUI()
	{
		GUI.skin = MonoSingleton<ReelsManager>.Instance.debugUI;
		
		if(ReelsManager.Instance.debugReelDisplay)
		{
			Vector2 boxSize = new Vector2(100.0f, 140.0f);

			Vector3 screenPos = ReelsManager.Instance.reelsCamera.WorldToScreenPoint(this.transform.position);
			
			string stateString = string.Empty;

			switch(this.currentReelState)
			{
				case ReelState.idle:
					GUI.color = new Color (0.85f, 0.85f, 1.0f);
					stateString = "██\n";
					break;
				case ReelState.spinning:
					GUI.color = new Color (0.15f, 1.0f, 0.15f);
					stateString = "████\n";
					break;
				case ReelState.stopping:
					GUI.color = new Color (1.0f, 0.15f, 0.15f);
					stateString = "████████\n";
					break;
			}

			GUI.Box(new Rect(screenPos.x - boxSize.x / 2.0f, screenPos.y - boxSize.y / 3.0f, boxSize.x, boxSize.y), "-" + this.currentReelState + "-\n" + stateString + "\n:" + this.rotationStep.ToString() + ":\n" + "reelStrip\n" + "buffIndex : " + this.currentBackBufferIndex);
		}
	}
}
