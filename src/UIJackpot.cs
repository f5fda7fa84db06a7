/*
 * Shows a ProgressiveJackpot's text in a label and refreshes it through the frame-skipping update
 * of its base class. In the game scene the label uses the bet-multiplied text and framesToSkip
 * drops to 3; elsewhere it shows the text without the bet multiplier. Init loads the jackpot data
 * and, once that succeeds, fades and scales the widget in. Show also scales the widget out and
 * drives the optional particles and light effects.
 */
using System;
using UnityEngine;

public class UIJackpot : FrameSkipper
{
	private GameObject jackpotObject;
	public ProgressiveJackpot jackPot;
	public UILabel jackpotLabel;	
	public ParticleSystem particleSystem;
	public BaseLightEffects lightEffects;
	public bool isTransitionElement = false;
	[Tooltip("Turning this one will make this Jackpot take care of itself: Init itself, and show the current jackpot, if there is no jackpot on the current level it will hide itself.")]
	public bool selfInitForCurrentLevel = false;

	private bool initialized    = false;
	private bool shown          = false;
    private UIPanel panel;

    Vector3 originalScale = Vector3.zero;
	
	GameObject JackPotObject{
		get{
			if (jackpotObject == null)
			{
				jackpotObject = this.gameObject;
			}
			
			return jackpotObject;
		}
	}
	

	
	public float showDelay = 1.5f;


	public bool showWholeNumbers = true;

    private bool factorInBetMultiplier=false;

    private String jackpotValue;

    private bool switchedState;



	void Awake()
	{
		jackpotLabel.text = string.Empty;
        panel = this.gameObject.GetComponent<UIPanel>();
		if ( panel != null ) {
			// The panel starts transparent, and only the fade-in in Show makes it visible.
			panel.alpha = 0f;
		}
		factorInBetMultiplier = (Game.currentScene == Game.GameScenes.game) ? true : false;
	}

	public void ResetTotal(){
		UpdateLogic();
	}

	void OnDestroy()
	{
	}
	
	void Start()
	{
		jackpotLabel.text = string.Empty;
		// Random.Range with int arguments excludes the upper bound, so this gives 10 to 59.
		framesToSkip = UnityEngine.Random.Range(10, 60);
		if (factorInBetMultiplier && jackPot != null) {
			framesToSkip = 3;
		}
	}

	void OnEnable () {
		// Transition elements drop their jackpot on every enable, so the next Init starts again
		// from DataReady.
		if(isTransitionElement)
		{
			jackPot = null;
			initialized = false;
		}

		jackpotLabel.text = string.Empty;
		
		// If the current level has no jackpot, the whole object is deactivated.
		if(selfInitForCurrentLevel){
			if(Game.jackpot!=null){
				jackPot = Game.jackpot;
				Init();
			}else{
				NGUITools.SetActive(this.gameObject, false);
			}
		}
		
		if(lightEffects != null) lightEffects.Idle1();
	}

	void OnDisable () {	
		if(lightEffects != null) lightEffects.ForceStopAllAnimations();
	}

    public void Init()
    {
		if (initialized) {
			return;
		}
		
        if (jackPot == null)
        {
            return;
        }
        
        // DataReady returns false while storage is missing, while the jackpot is disabled, or when
        // loading fails; UpdateLogic then keeps calling Init instead of setting the label until it
        // succeeds.
        initialized = jackPot.DataReady();

		jackpotLabel.text =  (factorInBetMultiplier ? jackPot.TotalText : jackPot.TotalNoBetMultText);

		// in slots, bet level changes should be reflected in the jackpot amount quicker.
		if(factorInBetMultiplier) {
			framesToSkip = 3;
		}
        
		if(!shown && initialized) {
            Show(true,showDelay);
		}
    }
	
	
	public void ControlActiveState(){
		if(jackPot == null && Game.currentScene ==  Game.GameScenes.game){
			NGUITools.SetActive(JackPotObject, false);
		}
	}
	
	public void InitJackpotUI()
	{
		if (jackPot == null){
			if (jackpotObject != null){
				NGUITools.SetActive(jackpotObject, false);
			}
		}

	}
		
	protected override void UpdateLogic()
	{
		if(jackPot == null ) {
			return;
		}
		
		if (initialized) {
			jackpotLabel.text =  (factorInBetMultiplier ? jackPot.TotalText : jackPot.TotalNoBetMultText);
		} else {
			Init ();
		}
	}

	/// <summary>
	/// Force Update UI
	/// </summary>
	public void forcedUIUpdate()
	{
		jackpotLabel.text =  (factorInBetMultiplier ? jackPot.TotalText : jackPot.TotalNoBetMultText);
	}

	public void Show(bool state, float delay)
	{
		if(jackPot == null ) return;
		// Repeated calls with the same state do nothing, so a running tween is not restarted.
		if (shown == state) {
			return;
		}
		shown = state;

		// modify scale to fit the screen or case of jackpot font
		if ( originalScale == Vector3.zero ) {
			originalScale = this.transform.localScale;
		}

		if(state) {
			TweenScale tScale = TweenScale.Begin(this.gameObject, 0.3f, originalScale);
			tScale.delay = delay;
            tScale.method = UITweener.Method.EaseOut;

			TweenAlpha tAlpha = TweenAlpha.Begin(this.gameObject, 0.30f, 1f);
			tAlpha.delay = delay;

            {
				if (particleSystem)
				{
                    particleSystem.Play();
				}
            }

        } else {
			if(lightEffects != null) lightEffects.ForceStopAllAnimations();

			// Hiding shrinks the widget to almost nothing in 0.15 seconds instead of deactivating
			// it.
			TweenScale tScale = TweenScale.Begin(this.gameObject, 0.15f, new Vector3(0.01f,0.01f,1f));
			tScale.delay = 0f;

			TweenAlpha tAlpha = TweenAlpha.Begin(this.gameObject, 0.15f, 1f);
			tAlpha.delay = 0f;

			if (particleSystem)
			{
                particleSystem.Stop();
			}
		}
    }

	public void SaveJackPot()
	{
		if(jackPot!=null)
		{
			// Entries are keyed by level name, so a later save for the same level replaces the
			// earlier one.
			JackPots.ModifyAdd(LevelManager.CurrentLevel.levelName, jackPot);
		}

	}
}
