using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class ReelsManager : MonoSingleton<ReelsManager>
{
	SlotsEngine slotsEngine;
	TumblerSlotMachine tumblerMachine;
	/// <summary>
	/// typecasting from an engine request
	/// this variable simplifies some logic for goldendragon
	/// </summary>
	[HideInInspector]
	public GoldenDragonSlotMachine goldenDragonMachine;
	[HideInInspector]
	public FortunateWheelSlotMachine fortunateWheelmachine;
	[HideInInspector]
	public WomanDeluxeSlotMachine womanDeluxeMachine;

	/// <summary>
	/// Gets the reels camera in the scene. This should be set up in the prefab as a child of this object
	/// </summary>
	[System.NonSerializedAttribute]
	[HideInInspector]
	public Camera reelsCamera;
	
	public bool debugLog;
	
	public enum SpinState
	{
		Idle,
		Windup,
		Spin,
		EndOfSpin,
		Nudging
	}
	SpinState spinState = SpinState.Idle;
	
	public enum SpinStyle
	{
		Classic,
		Staggered,
		Tumbler
	}
	[HideInInspector]
	public SpinStyle spinStyle = SpinStyle.Staggered;
	
	/// <summary>
	/// The reels per level
	/// </summary>
	[HideInInspector]
	public Reel[] reels;

	/// <summary>
	/// A reel up prefab. Is used to generate a list of Reel display objects based on the reel data.
	/// </summary>
	[SerializeField]
	Reel reelDisplayPrefab;

	/// <summary>
	/// The panel some aspects of the reel symbols are nested under
	/// </summary>
	[SerializeField]
	UIPanel symbolsPanel;

	/// <summary>
	/// The grid that lays out all the reels
	/// </summary>
	UIGrid reelsGrid;
	
	/// <summary>
	/// The root object of the reel special effects.
	/// </summary>
	public ReelFX.ReelFXRoot reelFX;
	/// <summary>
	/// If true the player wants to stop the current spin that has yet to reach full speed.
	/// In this case the spin will only initiate the spin down when up to speed.
	/// </summary>
	bool stopQueued;
	
	/// <summary>
	/// When using ReelDisplayConfigurableOverrides, this is set to the resultant priority config to use
	/// </summary>
	[HideInInspector]
	public ReelDisplayConfig reelDisplayConfig;
	
	/// <summary>
	/// Information that controls the anim aspect of the reels,
	/// using the Ultimate reels animation controller by default
	/// </summary>
	[SerializeField]
	ReelAnimationConfiguration animConfig;

	/// <summary>
	/// How many reels are currently spinning/animating.
	/// Machine writers should use this to handle how many reels spin and how they stop.
	/// Some machines using specific reels for special effects use this.
	/// </summary>
	int reelsSpinning;

	/// <summary>
	/// How many reels are still winding up to the spin state.
	/// </summary>
	int reelsWindingUp;
	
	/// <summary>
	/// Unsure if this is used anymore
	/// If true prehighlighting is allowed. This allows for winning symbols to be highlighted before the reels finish stopping.
	/// </summary>
	public bool isPreHighlighting;
	
	/// <summary>
	/// Gets a value indicating whether this instance is tumbler reels
	/// </summary>
	public bool isTumbler
	{
		get { return spinStyle == SpinStyle.Tumbler; }
	}

	/// <summary>
	/// The prefab that is used when a new reel is being setup in DF
	/// </summary>
	[Tooltip("The symbol sprite prefab that is used to display the reel item motion blur, uses sprite names that match the reel data + BLUR")]
	public UISprite motionBlurSymbolPrefab;

	/// <summary>
	/// The reel symbol prefab that is used to display the reel items.
	/// </summary>
	[Tooltip("A ReelSymbol prefab that is used to display the reel items, uses sprite names that match the reel data")]
	public ReelSymbol reelSymbolPrefab;
	
	/// <summary>
	/// The panel that the reel items are nested under, allowing for bg image, optional mask and vfx
	/// </summary>
	[Tooltip("(Optional) The actual reel background, usually a big gradient background sprite that is behind all the reels.")]
	public UIPanel reelsBGPanel;
	
	[Tooltip("The panel that all the highlight effects are under")]
	public UIPanel highlightersPanel;
	
	public AudioClip[] spinLoopsSounds;

	/// <summary>
	/// The configuration for how the reels will spin/flow in relation to the each other.
	/// </summary>
	[System.Serializable]
	public class SpinDirectionPattern {
		public int[] pattern = new int[5] {1,1,1,1,1};
	}
	public SpinDirectionPattern[] spinDirectionsNormal = new SpinDirectionPattern[2];
	public SpinDirectionPattern[] spinDirectionsFreespin = new SpinDirectionPattern[4];

	/// <summary>
	/// When to allow stopping after a spin has started
	/// </summary>
	[Tooltip("When to allow stopping after a spin has started")]
	[SerializeField]
	float allowStopAfterTime = 0.2f;

	/// <summary>
	/// Set true to forcefully stop the reels
	/// </summary>
	[HideInInspector]
	public bool spinCancelled;
	int currentPattern;
	
	public float spinLoopVolume = 1f;
	public float spinLoopsfadeOutTime = 0.25f;
	
	int currentSpinLoopSoundIndex = -1;
	float winDelay = 1.3f;

	/// <summary>
	/// Extra info to add on the debug display
	/// </summary>
	[HideInInspector]
	public string DebugInfo = string.Empty;
	
	[SerializeField]
	ExpandingWildHandler expandingWildHandlerPrefab;
	ExpandingWildHandler expandingWildHandler;
	
	[SerializeField]
	ExpandingRowHandler expandingRowHanderPrefab;
	ExpandingRowHandler expandingRowHandler;
	
	float afterSpinBeforeHighlightsWaitMin = 0.25f;
	float afterSpinBeforeHighlightsWaitMax = 0.75f;
	float afterHighlightWaitMin = 0.5f;
	float afterHighlightWaitMax = 0.1f;
	
	/// <summary>
	/// Reference to the ui for the dalnevex effect
	/// </summary>
	DalneVexEffect dalneVexEffect;
	
	/// <summary>
	/// Reference to the ui for the dalnevex ui from playing with max bet
	/// </summary>
	DalneVexMaxBetUI dalneVexEffectMaxBetUI;

	FiveOfAKind fiveOfAKind;
	
	/// <summary>
	/// Reference to the GUI style to be used in the inspector editor
	/// </summary>
	[HideInInspector]
	public GUISkin debugUI;

	
	public ReelAnimationConfiguration AnimConfig
	{
		get { return animConfig; }
	}
	
	/// <summary>
	/// Return the reels that are still in a spin state
	/// </summary>
	public int ReelsSpinning
	{
		get { return reelsSpinning; }
	}
	
	/// <summary>
	/// Return the reels that are still winding up to the spin state
	/// </summary>
	public int ReelsWindingUp
	{
		get { return reelsWindingUp; }
	}

	int lockedSymbolsCount;

	decimal payoutForMW = 0;

	bool flashingSoundPlayed;
	/// <summary>
	/// Turn on reel symbol debugging
	/// </summary>
	[HideInInspector]
	public bool debugReelDisplay;
	#region monobehaviors
	
	void Awake()
	{
		slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;

		reelsCamera = GetComponentInParent<Camera>();
		if (reelsCamera == null)
			D.LogClientError("Did not find reels camera", null);

		NotificationCenter.DefaultCenter.AddObserver(this, "OnSlotsEngine_SpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSlotsEngine_Postspin");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSlotsEngine_SpinEnded");		

		LoadReelDisplayConfig();
	}
	
	void Start()
	{
		spinStyle = LevelManager.CurrentLevel.spinStyle;
		
		if (isTumbler)
		{
			tumblerMachine = slotsEngine.machine as TumblerSlotMachine;
		}		

		CalculateSymbolAspectRatios();	
		CreateReels();
		MonoSingleton<LinesManager>.Instance.Init();
		MonoSingleton<WinBoxes>.Instance.CreateWinBoxes();

		// make the GD machine a typecasted var so we can access the stuff for GD
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.GoldenDragon)
			goldenDragonMachine = slotsEngine.machine as GoldenDragonSlotMachine;

		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FortunateWheel)
			fortunateWheelmachine = slotsEngine.machine as FortunateWheelSlotMachine;
		
		
		if( MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Starburst ||
			MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.WomanDeluxe)
		{
			if(SlotsApp.getGame () == TestSlots.GlobalGameNames.GameNames.Heaven)
			{
				reelFX.LoadOnDemand("ExpandingSymbolEffect (ReelFX) - Heaven");
			}
			else
			{
				reelFX.LoadOnDemand("ExpandingSymbolEffect (ReelFX)");
			}
			GameObject expandingWildHandlerGO = NGUITools.AddChild(gameObject, expandingWildHandlerPrefab.gameObject);
			expandingWildHandler = expandingWildHandlerGO.GetComponent<ExpandingWildHandler>();
		}
		
		if( MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.WomanDeluxe )
			womanDeluxeMachine = slotsEngine.machine as WomanDeluxeSlotMachine;
		
		if( slotsEngine.machine.type == SlotMachine.MachineType.SuperWoman || 
			slotsEngine.machine.type == SlotMachine.MachineType.WomanDeluxe ||
			slotsEngine.machine.type == SlotMachine.MachineType.DoubleDiamond)
		{
			reelFX.LoadOnDemand("Nudge (ReelFX)");
		}
		
		
		if( MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Pits )
		{
			reelFX.LoadOnDemand("ExpandingRowEffect (ReelFX)");
			GameObject expandingRowhandlerGO = NGUITools.AddChild(gameObject, expandingRowHanderPrefab.gameObject);
			expandingRowHandler = expandingRowhandlerGO.GetComponent<ExpandingRowHandler>();
		}

		LoadCustomReelSounds(LevelManager.CurrentLevel.soundSet);
		Fade(true, 0.5f);

		NotificationCenter.DefaultCenter.PostNotification(this, "OnReelsInitialized");

		if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.NORMAL)
			Invoke("SpinButtonPressed", 0.8f);
		
		debugUI = Resources.Load("game/DebugUI", typeof(GUISkin)) as GUISkin;
		dalneVexEffect = ConnectionlessPopupManager.GetWindow<DalneVexEffect>();
		
		if (!dalneVexEffect)
		{
			D.LogClientError("Did not find DalneVex Effect under connectionless popup maanager", null);
		}

		dalneVexEffectMaxBetUI = ConnectionlessPopupManager.GetWindow<DalneVexMaxBetUI>();
		
		if (!dalneVexEffectMaxBetUI)
		{
			D.LogClientError("Did not find DalneVex Effect Max Bet UI under connectionless popup maanager", null);
		}

		fiveOfAKind = ConnectionlessPopupManager.GetWindow<FiveOfAKind>();
		
		if (!fiveOfAKind)
		{
			D.LogClientError("Did not find Five of a Kind under connectionless popup maanager", null);
		}
	}
	
	void Update()
	{		
		// check to see if player wants to stop spins ASAP
		// some machines (like tumblers cannot be stopped).
		if (stopQueued && spinState == SpinState.Spin)
		{
			StopButtonPressed();
		}		
	}
	#endregion
	
	#region reels creation
	/// <summary>
	/// Base the individual display symbols aspect ratio on the number of reels and rows.
	/// </summary>
	void CalculateSymbolAspectRatios()
	{
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type != SlotMachine.MachineType.BlazingSevens && 
			MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows != 5)
		{
			float magicNumber = 1.6666666f;
			if( MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.DoubleDiamond )
				magicNumber = 1.24f;
			
			reelDisplayConfig.symbolAspectRatio    = 1f / ((float)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows / (float)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels * magicNumber);
		}
	}

	/// <summary>
	/// Generate the reel symbols from the reel data.
	/// The reelDisplayConfig defines the prefabs and config of each symbol, while the MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.reels define the symbols in each reel.
	/// </summary>
	void CreateReels()
	{
		SetupReelScaleOverrides ();
		
		//create grid object
		if (!reelsGrid)
		{
			GameObject reelsGridObject = NGUITools.AddChild(symbolsPanel.gameObject);
			reelsGridObject.name = "Reels (UIGrid)";
			reelsGrid = reelsGridObject.AddComponent<UIGrid>();
			
			// by default the grid will be the size of the game window
			// drawer need to initalize their own grid
			reelsGrid.cellWidth = GetReelsGridWidth();
			reelsGrid.cellHeight = 1.5f;
			reelsGrid.center = UIGrid.Center.Horizontal;
			reelsGrid.sorted = true;					
		}
			
		
		//clear it out in case the grid object is a child object of somebody else
		while (reelsGrid.transform.childCount > 0)
		{
			NGUITools.Destroy(reelsGrid.transform.GetChild(0));
		}
		
		//reset reelsGrid array
		reels = new Reel[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels];
		
		//create ReelGUI objects and add them to array
		for (int i = 0; i < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels; i++)
		{
			GameObject reelGUIObject = NGUITools.AddChild(reelsGrid.gameObject, reelDisplayPrefab.gameObject);	
			Reel reelDisplay = reelGUIObject.GetComponent<Reel>();
					
			if (reelDisplay == null) 
				D.LogClientError("Did not get Reel", gameObject);

			reelGUIObject.name = "reel" + i.ToString();
			reels[i] = reelDisplay;
			reels[i].reelNumber = i;
			reels[i].Init();
		}
		
		//arrange the grid based on proper width and height
		reelsGrid.Reposition(true);
	}
	#endregion
	
	#region reel overrides

	void SetupReelScaleOverrides()
	{
		// if symbol size != standard 140px, resize symbols and adjust spacing
		if (LevelManager.CurrentLevel.symbolResolution != reelDisplayConfig.baseSymbolResolution)
		{
			reelDisplayConfig.symbolScale = (float)reelDisplayConfig.baseSymbolResolution / (float)LevelManager.CurrentLevel.symbolResolution;
			reelDisplayConfig.motionBlurScale *= reelDisplayConfig.symbolScale;
		}

		if( MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.BlazingSevens || MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FortunateWheel)
		{
			if(SlotsApp.getGame () != TestSlots.GlobalGameNames.GameNames.Heaven)
			{
				reelDisplayConfig.symbolSpacing = reelDisplayConfig.symbolSpacing*1.5f;
				reelDisplayConfig.motionBlurMaxWidth = reelDisplayConfig.motionBlurMaxWidth*1.5f;
			}
			else
			{
				// heaven has rescue symbol which is doubled up and o ne set is just negative text so it appears like 
				// dash which looks weird
				reelDisplayConfig.symbolScale *= 0.64f;
				reelDisplayConfig.motionBlurScale *= 0.5f;
			}
		}
	}
	#endregion

	#region players input slot callbacks
	/// <summary>
	/// Player is signaling to start the spin or some kind of event has signaled a spin.
	/// </summary>
	public void SpinButtonPressed()
	{
		if (spinState == SpinState.Idle)
		{
			slotsEngine.PlayerPressSpinButton();
		}
		else if (spinState == SpinState.Windup)
		{
			// queue stop when the reels get the chance to check
			stopQueued = true;
		}
		else if (spinState == SpinState.Spin || spinState == SpinState.EndOfSpin)
		{
			StopButtonPressed();
		}
		else if (spinState == SpinState.Nudging)
		{
			// do nothing
		}
	}
	/// <summary>
	/// Player suggests to the reels to stop when they are able, some reels will be able to speed themselves up.
	/// </summary>
	public void StopButtonPressed()
	{
		if (spinCancelled) return;

		spinCancelled = true;
		StopSpinSound();
		
		for (int i = 0; i < slotsEngine.machine.numberOfReels; i++)
		{
			reels[i].Stop();
		}
	}
	#endregion

	#region loading reels and special effect
	public void ClearUIForRespin()
	{
		if(slotsEngine.machine.type == SlotMachine.MachineType.Starburst)
		{
			expandingWildHandler.HideAll();
		}
	}
	
	
	/// <summary>
	/// Loads a reelDisplayConfig object that is used to overwrite level-specific settings
	/// </summary>
	public void LoadReelDisplayConfig()
	{
		ReelDisplayConfig reelDisplayConfigTmp = ReelDisplayConfig.GetReelDisplayConfig();
		if (reelDisplayConfigTmp != null)
		{
			reelDisplayConfig = Instantiate(ReelDisplayConfig.GetReelDisplayConfig()) as ReelDisplayConfig;
		}
	}
	#endregion

	#region event handlers
	/// <summary>
	/// Handles event listener of the SlotEngine begining a spin
	/// </summary>
	/// <param name="notifications">Notification parameters.</param>
	public void OnSlotsEngine_SpinStarted(Notification notifications)
	{
		// 04/06/14 - levelDesign has potions where Mysteries will appear next to each other so they would overlap
		// we need to change the spin to wait for the popup to close
		if(slotsEngine.machine.type == SlotMachine.MachineType.MysteryStacks)
		{
			MysterySymbolSpinners.startSpinning(actuallyDoSpinStart);
		}
		else
		{
			// if we're not a mystery, just start it immediately.
			actuallyDoSpinStart();
		}
	}

	/**
	 * Actually does the stuff that used to be in the notification. Necessary for MysteryStacks Only.
	 **/
	private void actuallyDoSpinStart()
	{
		ChangeSpinState(SpinState.Windup);
		spinCancelled = false;		
		
		ClearPreviousWinAnims();
		LockSymbols(false); // locked symbols have the same sound as flash so we need to lock symbols without playing sound		
		RefreshLockedTopSymbols();
		DoWindUpSpecialAnimations();
		
		SetSpinDirections();
		
		// Make sure freeSpinUI is updated for Tumbler machines so that it doesnt spill over to the next freespin spin
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
			MonoSingleton<FreeSpinUI>.Instance.UpdateFreeSpinsRemaining();

		reelsSpinning = 0;
		reelsWindingUp = 0;

		int nudgeReels = 0;
		float scrollDurationBase = 0.4f;

		CheckExpandingWildsAnim();
		
		HideExpandingRows();
		
		for (int i = 0; i < slotsEngine.machine.numberOfReels; i++)
		{
			reels[i].beforeAllReelsSpin();
			if (!slotsEngine.machine.reelsLocked[i])
			{
				if (isTumbler)
				{
					// tumble in normal and bonus and respin, second check
					// is to catch special events which do not call a normal spin like streak reel can
					// when a streak is active (for full reel streaks).
					if (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL ||
						slotsEngine.machine.spinType == SlotMachine.SpinType.BONUS ||
						slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN)
					{
						if(spinState != SpinState.Spin)
							ChangeSpinState(SpinState.Spin);
						reels[i].Tumble();
						continue;	
					}
				}
				
				if (slotsEngine.machine.nudging)
				{
					nudgeReels++;
					float extraDuration = 0;
					if( womanDeluxeMachine != null && womanDeluxeMachine.isAnyReelExpanding )
						extraDuration = 2.0f;
					
					reels[i].Scroll(slotsEngine.machine.reelNudgeSteps[i], scrollDurationBase + extraDuration, true);
					StartCoroutine(HighlightNudgeSymbols(extraDuration));
					ChangeSpinState(SpinState.Nudging);
				}
				else
				{
					reels[i].Spin();
					reelsWindingUp++;
				}
			}
		}
		
		PlaySpinSound();
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinStarted");		
	}
	/// <summary>
	/// Do special animations in the winding up of the reels
	/// Potentially seen in the casino machine.
	/// </summary>
	public void DoWindUpSpecialAnimations()
	{
		CasinoDeluxeSlotMachine casinoMachine = slotsEngine.machine as CasinoDeluxeSlotMachine;
		if (casinoMachine != null)
		{
			
			if (casinoMachine.winningStreak > 1)
			{
				int reelPos = slotsEngine.machine.numberOfReels - casinoMachine.winningStreak;
				
				for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
				{
					SwapSymbol(reelPos, pos, SlotMachine.SYMBOL_WILD, true);
				}
			
				reelFX.Play<ReelFX.ReelFXTypeStreakParticleBurst>(reelPos);
			
				MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.reels.stackStreak, "UI", false);
			}
		}
	}
	
	/// <summary>
	/// The reels automatically go from this state via animation events.
	/// </summary>
	public void OnReelsFinishedWindUp()
	{		
		reelsWindingUp--;
		if (reelsWindingUp <= 0)
		{	// This indicates we are in steady state spinning regs (opposed to starting or stopping?)
			ChangeSpinState(SpinState.Spin);
		}
	}
	
	/// <summary>
	/// Call this to indicate that the reels are decelerating to a proper stopped schedule.
	/// In a normal spin this is generally triggered after the pass of enough time on the spinning state.
	/// </summary>
	public void OnReelsStopping()
	{
		if (spinState == SpinState.Spin)
			ChangeSpinState(SpinState.EndOfSpin);
	}

	/// <summary>
	/// All the reels have completely stopped
	/// </summary>
	void AllReelsHaveStopped()
	{
		FadeOutReelSound();
		stopQueued = false;
		slotsEngine.ReelsStopped();
		// stop the longer spin continuous sound thats played if the above SlotsEngine.ReelsStopper sent
		// a message to the slot machine that there were any upcoming bonuses.
		MonoSingleton<SlotsSounds>.Instance.reels.StopSpinLongerLoop();
	}

	/// <summary>
	/// Respond to an Engine event signalling that the core spin sequence is complete.
	/// Potentially the next action is to finalize any win animations or go into a freespin or bonus minigame 
	/// or a followup respin.
	/// </summary>
	public void OnSlotsEngine_Postspin(Notification notification)
	{
		StartCoroutine(PostspinAnims());
	}
	
	IEnumerator PostspinAnims()
	{
		#region minigame bonus
		/// minigame
		if (slotsEngine.machine.minigameFeatureTriggered)
		{
			List<SymbolCoordinates> minigameCoordinates = new List<SymbolCoordinates>();

			for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
				{
					if (slotsEngine.machine.GetSymbol(reel, pos) == SlotMachine.SYMBOL_MINIGAME)
					{
						minigameCoordinates.Add(new SymbolCoordinates(reel, pos));
					}
				}
			}
			MonoSingleton<ReelWinCycler>.Instance.AddWinProperty(minigameCoordinates, Color.white);

			slotsEngine.SetState(SlotsEngine.State.MINIGAME);
			MonoSingleton<GameControlUI>.Instance.PlayMiniGame(0);

			yield return null;
			// the window that starts it may wait in the queue behind another one
			while (!Game.playing_miniGame)
			{
				yield return null;
			}
			
			while (Game.playing_miniGame)
			{
				yield return null;
			}
			slotsEngine.ClearState(SlotsEngine.State.MINIGAME);
			yield return new WaitForSeconds(0.5f);
		}
		#endregion

		#region freespin bonus
		// freespin should do its anim even if its a respin, because the engine preempts the respin
		// with the freespin (e.g. marvelous withk multipliers)
		// freespin anim
		if (slotsEngine.machine.freespinFeatureTriggered)
		{
			List<SymbolCoordinates> freeSpinCoordinates = new List<SymbolCoordinates>();

			for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
				{
					if (slotsEngine.machine.GetSymbol(reel, pos) == SlotMachine.SYMBOL_FREESPIN)
					{
						freeSpinCoordinates.Add(new SymbolCoordinates(reel, pos));
					}
				}
			}
			MonoSingleton<ReelWinCycler>.Instance.AddWinProperty(freeSpinCoordinates, Color.cyan, true);
			yield return new WaitForSeconds(0.75f);			
		}
		
		if (MonoSingleton<FreeSpinUI>.Instance.hasPrizeSelection && slotsEngine.machine.freespinFeatureTriggered)
		{
			MonoSingleton<FreeSpinUI>.Instance.ShowChoosePrize();
			while (MonoSingleton<FreeSpinUI>.Instance.isChoosingPrize)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
		}
		#endregion

		#region chicken
		if (slotsEngine.machine.type == SlotMachine.MachineType.Chicken)
		{
			ChickenSlotMachine chickenMachine = slotsEngine.machine as ChickenSlotMachine;
			if (chickenMachine.bonusPrizeTriggered)
			{
				MonoSingleton<FreeSpinUI>.Instance.ShowChoosePrize();
				while (MonoSingleton<FreeSpinUI>.Instance.isChoosingPrize)
				{
					yield return null;
				}
				
				if (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL ||
					slotsEngine.machine.spinType == SlotMachine.SpinType.BONUS)
				{
					MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
				}
			}
		}
		#endregion

		#region starburst
		if (slotsEngine.machine.type == SlotMachine.MachineType.Starburst)
		{
			//expanding screen check
			StarburstSlotMachine starburstSlotMachine = slotsEngine.machine as StarburstSlotMachine;
		
			if (starburstSlotMachine != null)
			{
				bool isExpanding = false;
				for (int reel = 0; reel < starburstSlotMachine.numberOfReels; reel++)
				{
					if (starburstSlotMachine.reelsExpandingAndLocking[reel])
					{
						expandingWildHandler.ExpandSymbol(reel, starburstSlotMachine.rowToExpandFrom[reel]);
						isExpanding = true;
					}
				}
				
				if (isExpanding)
				{
					MonoSingleton<GameControlUI>.Instance.HideSpinControls();
					yield return new WaitForSeconds(1.1f);	// should be < anim duration
					for (int reel = 0; reel < starburstSlotMachine.numberOfReels; reel++)
					{
						if (starburstSlotMachine.reelsExpandingAndLocking[reel])
						{
							reels[reel].UpdateNextSymbolStripSprites();
						}
					}
				}
				else
				{
					if (starburstSlotMachine.spinType == SlotMachine.SpinType.RESPIN)
					{
						MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
					}
				}
			}
		}
		#endregion
		#region birthdayparty
		if (slotsEngine.machine.freespinFeatureTriggered &&
			slotsEngine.machine.type == SlotMachine.MachineType.BirthdayParty)
		{
			BirthdaySlotMachine birthdayPartyMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as BirthdaySlotMachine;
			MonoSingleton<FreeSpinUI>.Instance.ShowBirthdayPartyChoice();
			while (MonoSingleton<FreeSpinUI>.Instance.birthdayPartyChoice.gameObject.activeSelf)
			{				
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
		}
		#endregion

		#region werewolf + pits
		if (slotsEngine.machine.type == SlotMachine.MachineType.Werewolf ||
			slotsEngine.machine.type == SlotMachine.MachineType.Werewolf2)
		{
			WerewolfSlotMachine werewolfMachine = slotsEngine.machine as WerewolfSlotMachine;
			if (!werewolfMachine.hotStreak && slotsEngine.betSelectionLocked)
			{
				NGUITools.SetActive(MonoSingleton<GameControlUI>.Instance.maxBetButton.gameObject, false);
			}
			if (werewolfMachine.hotStreak && slotsEngine.betSelectionLocked)
			{				
				MonoSingleton<GameControlUI>.Instance.HideSpinControls();
				reelFX.Play<ReelFX.ReelFXTypeFlamingReelBorder>(0);
			}
			else if (!werewolfMachine.hotStreak && !slotsEngine.betSelectionLocked && slotsEngine.machine.spinType != SlotMachine.SpinType.BONUS)
			{
				MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
				if (slotsEngine.machine.NextToken () == SlotMachine.SpinType.NORMAL)
				{
					NGUITools.SetActive(MonoSingleton<GameControlUI>.Instance.maxBetButton.gameObject, true);
				}
				reelFX.Stop<ReelFX.ReelFXTypeFlamingReelBorder>();
			}
		}
		
		if (slotsEngine.machine.type == SlotMachine.MachineType.Pits)
		{
			PitsSlotMachine pitMachine = slotsEngine.machine as PitsSlotMachine;
			if (pitMachine.hotStreak && slotsEngine.betSelectionLocked)
			{
				reelFX.Play<ReelFX.ReelFXTypeFlamingReelBorder>(0);
			}
			// 11/26/2012 - hit the end of the hot streak or freespin
			if(slotsEngine.machine.NextToken() == SlotMachine.SpinType.NORMAL && slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN)
			{
				reelFX.Stop<ReelFX.ReelFXTypeFlamingReelBorder>();
				MonoSingleton<FreeSpinUI>.Instance.EndFreeSpin();
			}
			
			// 12/03/2012 expanding dash
			if(!(slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN ||
				slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN))
			{
				expandingRowHandler.ExpandDashSymbol();
			}
		}	
		#endregion

		#region woman deluxe
		// 12/05/2012 - woman deluxe (for freespins, where the winning symbols shift 1 reel to be replaced)n
		if (slotsEngine.machine.type == SlotMachine.MachineType.WomanDeluxe && slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			for (int reel = 1; reel < womanDeluxeMachine.numberOfReels; reel += 2)
			{
				reels[reel].UpdateNextSymbolStripSprites();
			}	
		}		
		#endregion
		PostspinComplete();				
	}
	
	/// <summary>
	/// tell the engine we've completed the minigames and fancy animation,
	/// potentially moving on to finish up the spin and prizes.
	/// </summary>
	public void PostspinComplete()
	{
		slotsEngine.PostspinFinished();
	}
	
	
	/// <summary>
	/// Respond to an Engine event signalling game play on this spin is fully finished, including effects.
	/// Process any wins, highlighting and indicate if another free spin is starting.
	/// </summary>
	public IEnumerator OnSlotsEngine_SpinEnded(Notification notification)
	{		
		bool delayWinPost = false;

		slotsEngine.AddOverlay();
		yield return new WaitForEndOfFrame ();
		

		//clear prehighlighting state and hide win boxes
		MonoSingleton<WinBoxes>.Instance.HideAll(false);
		isPreHighlighting = false;
		MonoSingleton<LastWinLabel>.Instance.UpdateLastWin(slotsEngine.machine.finalCreditPayout);

		/*
		 * Special Node for PITs/DD/Walleroo
		 * 
		 * Because the reels spin slower and the reels stop, then the snare match effect has to
		 * move the symbols, its better to not have the highlight earlier.
		 * Also since the next row's symbols may expand over the winning line, its better to not
		 * have the highlgiht on until the expanding row handler is done with its animation
		 */ 		
		if (slotsEngine.machine.type != SlotMachine.MachineType.Pits)
			yield return new WaitForSeconds(UnityEngine.Random.Range(afterSpinBeforeHighlightsWaitMin, afterSpinBeforeHighlightsWaitMax));
		else
		{
			// 2013-02-07: This is hacky because of the W8 version which is not using 
			// the new design of buildings just the animations, we need to simulate
			// the pre-planned animations. This is why the snaremach check comes first in 'if'
			
			// if not a respin or not a freespin, wait for expanding bonus row animation to play...
			if(slotsEngine.machine.spinType != SlotMachine.SpinType.RESPIN &&
				slotsEngine.machine.spinType != SlotMachine.SpinType.FREESPIN)
				yield return new WaitForSeconds(1.0f);
			else
				yield return new WaitForSeconds(0.3f);
		}

		//Highlight the winning lines or greater-bets winning symbols
		HighlightWinningLines();
		
		//Lock any symbols that have to be locked down
		LockSymbols(true);
		MonoSingleton<WinBoxes>.Instance.ClearLocks();
		MonoSingleton<WinBoxes>.Instance.SynchronizeEffects();
		
		
		// 12/16/2012: Fixed-wheel Timing fix; This is a hack but the new design we're going forward with is wheel stops
		// each time then the result of the wheel hit is shown. Before any update we'll still only back-calcute the minigametype
		// before we spin, only moment the numbers from the server come back is after we've selected a wheel so we need this delay
		// so the next screen is ready as it pops up to show what we won
		if(fortunateWheelmachine != null && slotsEngine.machine.minigameHitCreditValue > 0)
		{
			yield return new WaitForSeconds(1.2f);
		}

		//Wait for all highlights and win animations to be complete before updating credits and letting the player spin again.
		if (slotsEngine.machine.finalCreditPayout > 0)
		{
			if(!ButtonAutoSpin.Instance.autoSpinActive
				&& slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL
				&& slotsEngine.machine.NextToken () == SlotMachine.SpinType.NORMAL)
			{
				delayWinPost = true;
				StartCoroutine(yieldWinPost());
			}
			else
			{
				WinPost ();
			}

			//break for a second before the credit gets added on.
			yield return new WaitForSeconds(UnityEngine.Random.Range(afterHighlightWaitMin, afterHighlightWaitMax));
			
			PlayWinEffects();
	
		}

		//end freespin
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN && 
			slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN &&
			slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN)
		{
			MonoSingleton<FreeSpinUI>.Instance.EndFreeSpin();
			spinStyle = LevelManager.CurrentLevel.spinStyle;
			
		}

		//update freespin UI
		if (slotsEngine.machine.freespinFeatureTriggered)
		{
			MonoSingleton<FreeSpinUI>.Instance.ShowFreeSpinWindow();
			if (spinStyle == SpinStyle.Staggered)
				spinStyle = SpinStyle.Classic;
			else
				spinStyle = SpinStyle.Staggered;
		}

		#region starburst
		if( slotsEngine.machine.type == SlotMachine.MachineType.Starburst)
		{
			if( (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN ||
				slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN) &&
				(slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN &&
				slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN))
			{
				expandingWildHandler.HideAllEnergyBG();
			}
		}
		#endregion
		
		// wait a bit for the last win to update.
		// 2015-07-16 - hack to fix short wins in base races not updating correctly do to the
		// the new winpost changes so it matches show_low_mult_win_animations in GameControlUI.onCollectPressed
		yield return new WaitForSeconds(delayWinPost && slotsEngine.machine.finalCreditPayout > 0 ? 0.3f + winDelay : 0.3f);
		
		if (spinState == SpinState.EndOfSpin || spinState == SpinState.Nudging)
			ChangeSpinState(SpinState.Idle);			
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinEnded");
		
		MonoSingleton<SlotsSounds>.Instance.ResetSoundSequences();

		// added for free spin and respin dispays.
		// This is in place so u can see the full screen before moving popup to the underlying queue
		// this way the "won 0" or the "good luck" long effects are in full screen which looks better
		if (slotsEngine.machine.finalCreditPayout > 0)
		{
			if(slotsEngine.machine.NextToken() == SlotMachine.SpinType.RESPIN ||
				slotsEngine.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
			{
				
				slotsEngine.AddOverlay();
				yield return new WaitForSeconds(2.0f);
				slotsEngine.RemoveOverlay();
				
				
			}
		}

		ShowWinMessages();
		slotsEngine.RemoveOverlay();
	}
	
	IEnumerator yieldWinPost()
	{
		yield return new WaitForSeconds(winDelay);
		WinPost();	
	}
	
	void WinPost()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "OnPlayerWin");
		
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			MonoSingleton<FreeSpinUI>.Instance.UpdateFreeSpinsText();
		}
	}
	/// <summary>
	/// Increments or decrements the number of reels that are still spinning.
	/// This is typically used to manage sounds.
	/// </summary>
	public void ReelChangedSpinningState(bool isAnimating)
	{
		if (isAnimating)
			reelsSpinning++;
		else
			reelsSpinning = Math.Max(reelsSpinning - 1, 0);
		
		if (reelsSpinning == slotsEngine.machine.numberOfReels)
			isPreHighlighting = true;
		
		if (reelsSpinning <= 0)
			AllReelsHaveStopped();
	}
	
	/// <summary>
	/// Controls the current spinning animation state of the reels
	/// </summary>
	/// <param name="toSpinState">State.</param>
	void ChangeSpinState(SpinState toSpinState)
	{
		spinState = toSpinState;
			
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinStateChanged");
	}
	#endregion
	#region Wins handling and effects
	/// <summary>
	/// Cleanups any existing highlighter sprites left over from the previous spin
	/// </summary>
	public void ClearPreviousWinAnims()
	{
		MonoSingleton<ReelWinCycler>.Instance.HideWinnings();
	}
	#endregion
	
	#region misc public methods
	/// <summary>
	/// Get the raw position of a specified symbol. Highlighters and symbols themselves are positioned with relative widgets 
	/// so we need the offset, so anything gotten from this function should not be made a direct child of the widget.
	/// </summary>
	/// <param name="reel">The reel the symbol is in.</param>
	/// <param name="row">The row the symbol is in.</param>
	/// <param name="extendLineDistance">For lines, we need an extended length when there is a line off the reel (for 3-5 reel symbols only)</param>
	public Vector3 GetSymbolPosition(int reel, int row, float extendLineDistance = 2f)
	{
		Vector3 extendOffset = new Vector3(extendLineDistance, 0, 0);
		Vector3 lineAdjustment = Vector3.zero;
		if (reel < 0) // left side
		{
			reel = 0;
			lineAdjustment = extendOffset * -1;
		}
		else if (reel >= slotsEngine.machine.numberOfReels) // right side
		{
			reel = (int)slotsEngine.machine.numberOfReels - 1;
			lineAdjustment = extendOffset;
		}
		
		return reels[reel].GetSymbolPosition(row) + lineAdjustment;
	}

	/// <summary>
	/// Gets a symbol object from the reel. Intended for use in highlighting with effect (putting the ReelSymbol under the highlighter object)
	/// </summary>
	/// <returns>The symbol object.</returns>
	/// <param name="reel">Reel position.</param>
	/// <param name="row">Symbol position.</param>
	public ReelSymbol GetSymbolObject(int reel, int row)
	{
		return reels[reel].GetSymbolObject(row);		
	}
	
	public Vector3 GetReelAnchorPoint(int reel, UIAnchor.Side side)
	{
		return reels[reel].GetAnchorPoint(side);
	}
	
	public int GetReelsSpinning()
	{
		return reelsSpinning;
	}
	
	public SpinState GetSpinState()
	{
		return spinState;
	}

	public void SwapSymbol(int reel, int row, string symbol, bool animated)
	{
		reels[reel].GetSymbolStrip(true).SwapSymbol(row, symbol, animated);
	}
	
	public void Fade(bool state, float duration)
	{
		// alpha the panel to ensure the behind-reel effects are still hidden
		if (reelsBGPanel)
		{
			TweenAlpha.Begin(reelsBGPanel.gameObject, duration, state ? 1f : 0f);
		}
		
		NGUITools.SetActiveSelf(highlightersPanel.gameObject, state);
		MonoSingleton<LinesManager>.Instance.linesRoot.gameObject.SetActive(state);
		NGUITools.SetActiveSelf(MonoSingleton<WinBoxes>.Instance.darkenBG.gameObject, state);

		// alpha all the reels as well, this does double-alpha toggling now ( panel and sprites ) revisit this for cleanliness
		
		foreach (Reel reel in reels)
		{
			foreach(Reel2DSymbolsStrip strip in reel.reel2DSymbolStrips)
				TweenAlpha.Begin(MonoSingleton<ReelsManager>.Instance.symbolsPanel.gameObject, duration, state ? 1f : 0f);
		}
	}
	
	public int GetPositionOfSymbolInReel(int reel, string symbolName)
	{
		for (int i = 0; i < slotsEngine.machine.numberOfRows; i++)
		{
			if (slotsEngine.machine.GetSymbol(reel, i) == symbolName)
				return i;
		}
		return 0;
	}

	public float GetReelsGridWidth()
	{
		/**
		 * We need a hacky assumption in here for the heaven version of BS as they
		 * use reels twice as big as the rest of the players who use reels 2x.
		 * so we can't assume its always going to be this width for reelDisplayConfig.gridColumnWidth*(1/2)
		 * 
		 * if we want to change that again, then well have to move the 1.62 to the reelDisplayConfig too
		 * 
		 * */
		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.BlazingSevens &&
			SlotsApp.getGame () != TestSlots.GlobalGameNames.GameNames.Heaven)
		{
			return 0.81f; // TestSlots/game/BlazingSevens in prefab is 1.62 wide, so we half that for 0.81
		}

		return reelDisplayConfig.gridColumnWidth;
	}
	#endregion
	
	#region Private Methods

	/// <summary>
	/// reset the order of the spin patterns for each new spin
	/// </summary>
	void ResetCurrentSpinPattern()
	{
		currentPattern = -1;
	}
	
	/// <summary>
	/// Select the next spin pattern from the queue of predetermined spin patterns, and use it forthe next spin.
	/// </summary>
	void SetSpinDirections()
	{
		currentPattern++;
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			if (currentPattern >= spinDirectionsFreespin.Length)
				currentPattern = 0;
			
			for (int reelNum = 0; reelNum < slotsEngine.machine.numberOfReels; reelNum++)
			{
				reels[reelNum].SetSpinDirection(spinDirectionsFreespin[currentPattern].pattern[reelNum]);
			}
			
		}
		else
		{
			if (currentPattern >= spinDirectionsNormal.Length)
				currentPattern = 0;

			for (int reelNum = 0; reelNum < slotsEngine.machine.numberOfReels; reelNum++)
			{
				int spinDirection = spinDirectionsNormal[currentPattern].pattern[reelNum];
				reels[reelNum].SetSpinDirection(spinDirection);
			}
		}		
	}

	/// <summary>
	/// Tiny util function to determine whether a number val is odd or not.
	/// </summary>
	bool IsOdd( int val )
	{
		return !((val&1) == 0);
	}

	/// <summary>
	/// Finds and highlights any lines in the machine flagged in winningLines
	/// Also triggers Greater Bets wins.
	/// </summary>
	void HighlightWinningLines()
	{
		MonoSingleton<ReelWinCycler>.Instance.ShowWinnings();

		if (!slotsEngine.machine.waysPay)
		{
			DoStandardLineWinEffects();
		}
		else
		{
			DoWaysPayWinEffecs();
		}

		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugShowAllSymbols)
		{
			List<SymbolCoordinates> coordinates = new List<SymbolCoordinates>();
			
			for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
				{
					coordinates.Add(new SymbolCoordinates(reel, pos));
				}
			}
			MonoSingleton<ReelWinCycler>.Instance.AddWinProperty(coordinates, Color.cyan);
		}
	}

	void DoStandardLineWinEffects()
	{
		for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
		{
			List<SymbolCoordinates> reelCoordinates = new List<SymbolCoordinates>();

			for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
			{
				if (slotsEngine.machine.scatterWinningSymbols[reel, pos])
				{
					MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, pos, 0, Color.white, true, -1, true, false);
					reelCoordinates.Add(new SymbolCoordinates(reel, pos));
				}
			}

			if (slotsEngine.machine.freespinFeatureTriggered) // DF-1022: If freespin, win text must be white instead of green because its not a good win
			{
				MonoSingleton<ReelWinCycler>.Instance.AddWinProperty(reelCoordinates, Color.white);
			}
		}
		
		if (slotsEngine.machine.jackpotHit)
		{
			List<SymbolCoordinates> jackpotCoordinates = new List<SymbolCoordinates>();
			for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
				{
					if (slotsEngine.machine.GetSymbol(reel, pos) == SlotMachine.SYMBOL_JACKPOT)
					{
						jackpotCoordinates.Add(new SymbolCoordinates(reel, pos));
					}
				}
			}
			MonoSingleton<ReelWinCycler>.Instance.AddWinProperty(jackpotCoordinates, Color.black);
		}

		#region goldendragon
		
		if (goldenDragonMachine != null && slotsEngine.machine.minigameCreditValue > 0)
		{
			// The mystery symbol gets double what the other ones gets
			decimal shownMinigamePayoutAmount = slotsEngine.machine.minigameCreditValue / 2;
			string finalWinText = MetricSystem.ConvertCurrencyToMetric(shownMinigamePayoutAmount, 2, 0, 2);
						
			decimal currentPlayPrice = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection);
			decimal multiplierAmount = slotsEngine.machine.minigameCreditValue / currentPlayPrice;

			GoldenDragonMultiplierMessage.setupEffect(multiplierAmount);
			List<SymbolCoordinates> minigameCoordinates = new List<SymbolCoordinates>();
			minigameCoordinates.Add(new SymbolCoordinates(0, goldenDragonMachine.featurePrizeRowFirstReel));
			minigameCoordinates.Add(new SymbolCoordinates(slotsEngine.machine.numberOfReels - 1, goldenDragonMachine.featurePrizeRowLastReel));
			MonoSingleton<ReelWinCycler>.Instance.AddWinProperty(minigameCoordinates, Color.red, GoldenDragonMultiplierMessage.showVFX , null, true, finalWinText);
			if (LevelManager.CurrentLevel.soundSet && LevelManager.CurrentLevel.soundSet.specialFeatureWin)
			{
				MonoSingleton<SlotsSounds>.Instance.PlaySound(LevelManager.CurrentLevel.soundSet.specialFeatureWin, "UI");			
			}
		}
		#endregion
		
		#region fortunate wheel
		if (fortunateWheelmachine != null && slotsEngine.machine.minigameHitCreditValue > 0)
		{
			string finalWinText = MetricSystem.ConvertCurrencyToMetric(slotsEngine.machine.minigameHitCreditValue, 3, 0, 1, 10);
			List<SymbolCoordinates> minigameCoordinates = new List<SymbolCoordinates>();
			minigameCoordinates.Add(new SymbolCoordinates(slotsEngine.machine.numberOfReels - 1, fortunateWheelmachine.wheelRow)); 
			MonoSingleton<ReelWinCycler>.Instance.AddWinProperty(minigameCoordinates, Color.magenta, false, finalWinText);
		}
		#endregion
	
		#region ThunderBuffalo
		if( slotsEngine.machine.type == SlotMachine.MachineType.ThunderBuffalo &&
			slotsEngine.machine.creditWinningsMult > 1)
		{
			for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
				{
					// if it's a wild symbol and it's not a win variation, highlight it if it wasn already lit.
					if(slotsEngine.machine.IsWild(slotsEngine.machine.GetSymbol(reel, pos)))
					{
						if(!slotsEngine.machine.slotWinningSymbols[reel, pos])
							MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, pos, 0, Color.clear, true, -1, true, false);

						MonoSingleton<WinBoxes>.Instance.SetTopSymbolAlwaysActive(reel, pos, true);
					}
				}
			}
		}
		#endregion
	}
	
	void DoWaysPayWinEffecs()
	{
		if (slotsEngine.machine.finalCreditPayout > 0)
		{
			StartCoroutine(BlinkSymbolSet(0, 2f));
		}
	}

	IEnumerator BlinkSymbolSet(int set, float delay)
	{
		int index = set;
		bool skipDelay = true;
		// for now we're hardcoding to just 2, so revert to 
		if (set >= slotsEngine.machine.waysWinningSymbols.Count)
			index = 0;

		// all the symbol sets are in a 2D array, so of each one we need to iterate through and highlight
		for (int reel = 0; reel < slotsEngine.machine.waysWinningSymbols[index].GetLength(0); reel++)
		{
			for (int pos = 0; pos < slotsEngine.machine.waysWinningSymbols[index].GetLength(1); pos++)
			{
				if (slotsEngine.machine.waysWinningSymbols[index][reel,pos])
				{
					skipDelay = false;
					GetSymbolObject(reel, pos).BlinkSymbol();	
				}
			}
		}
		
		yield return new WaitForSeconds(skipDelay ? 0 : delay);
		yield return StartCoroutine(BlinkSymbolSet(index+1, delay));
	}
	
	public void StopAllBlinks()
	{
		StopAllCoroutines();
		for (int set = 0; set < slotsEngine.machine.waysWinningSymbols.Count; set++)
		{
			for (int reel = 0; reel < slotsEngine.machine.waysWinningSymbols[set].GetLength(0); reel++)
			{
				for (int pos = 0; pos < slotsEngine.machine.waysWinningSymbols[set].GetLength(1); pos++)
				{
					GetSymbolObject(reel, pos).StopBlinkingSymbols();
				}
			}
		}
	}
	
	void CheckDalneVexDailyGoal()
	{
		DailyGoalsManager.sendEvent(GoalType.Get, 3);
	}

	public string GetLocalizedFeatureNameForMW()
	{
		return Localization.instance.Get("dalnevex", "DalneVex");
	}

	public string GetLocalizedFeatureWinForMW()
	{
		return Localization.instance.Get("multiplierDalneVexType", "DALNEVEX!");
	}

	public decimal GetInitialAmountForMW()
	{
		return payoutForMW;
	}

	public void HandleMultiplierClosed(Hashtable data)
	{
		MultiplierWheelManager.UnbindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, HandleMultiplierClosed, HandleMultiplierSpun, ShowCollectionDisplay);
	}

	public void HandleMultiplierSpun(Hashtable data)
	{
		decimal newAmount = (decimal)data["newreward"];
		App.Player.AddCredits(newAmount - payoutForMW);
		MonoSingleton<LastWinLabel>.Instance.UpdateLastWin(newAmount);
		Game.DubZilch.last_awarded_amount = newAmount;
	}

	public bool ShowCollectionDisplay()
	{
		return true;
	}
	
	void PlayWinEffects()
	{		
		decimal biggestSlotWin = slotsEngine.machine.finalCreditPayout;
		decimal playPrice = slotsEngine.machine.currentPlayPrice;

		// save the win *before* the dalnevex NFQ check because if you get a dalnevex and enter a dalnevex NFQ your next
		// two spins are max bet and it gives the false sense your new win amount is regular because its artifically inflated.
		if(biggestSlotWin > DalneVexCollectionsManager.getLastSavedDalneVex(LevelManager.currentLevelName))
			DalneVexCollectionsManager.saveWin(LevelManager.currentLevelName, biggestSlotWin);

		//Dalnevex allowed on any machine that has spin type modifiers ( SPINS LEFT INDICATOR , VERY GOOD LUCK )
		if (slotsEngine.machine.dalneVex)
		{
			CheckDalneVexDailyGoal();
			
			if (!MonoSingleton<SlotsSounds>.Instance.wins.dalneVexCountUp)
				MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.dalneVexSound, "UI");
			
			OtherWindowsManager.Instance.ShowWindow(dalneVexEffect.gameObject);

			payoutForMW = biggestSlotWin;
			
			MultiplierWheelManager.BindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, HandleMultiplierClosed, HandleMultiplierSpun, ShowCollectionDisplay);
			MultiplierWheelManager.ShowMultiplierWheel();	

			// must dismiss other queens popup
			if(QueensFavorManager.Instance != null)
			{
				QueensFavorManager.Instance.HideHelpPopup();
			}
			
			// Pits should not be contoobuting clubpoints
			if( FeatureLocker.FeatureExists("CLUBS") &&
				slotsEngine.machine.spinType != SlotMachine.SpinType.FREESPIN &&
				slotsEngine.machine.spinType != SlotMachine.SpinType.BONUS &&
				FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
			{
				ClubManager.contribute(ClubManager.ClubPointsEarned_DalneVex, ContributionCondition.DALNEVEX, true);
			}
			
			AchievementsManager.UnlockAchievement( AchievementsManager.SLOTS_DALNEVEX );// unlock big achievement
		}
		else
		{
			if (biggestSlotWin >= 2 * playPrice)
			{
				MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.midWinSound, "UI");
			}
			else if (slotsEngine.machine.finalCreditPayout >= playPrice)
			{
				MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.smallWinSound, "UI");
			}
			else
			{
				MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.tinyWinSound, "UI");
			}
		}

		// only show it the pop up gets added if the win explicitly states to do it for good luck/ spins left animation
		if (!slotsEngine.machine.dalneVex && slotsEngine.machine.fullWinningLines.Count > 0 &&
			slotsEngine.machine.type != SlotMachine.MachineType.FortunateWheel && slotsEngine.machine.type != SlotMachine.MachineType.BlazingSevens)
		{
			OtherWindowsManager.Instance.ShowWindow(fiveOfAKind.gameObject);
		}

		if (!slotsEngine.machine.dalneVex)
		{				
			if (slotsEngine.machine.type == SlotMachine.MachineType.Starburst)
			{
				// a lil delay so it doesn't look like we're freespinning before the freespin ends.
				Invoke("PlayCoinStackAnimation",0.65f);
			}
			else
			{
				PlayCoinStackAnimation();
			}
		}
		else if (dalneVexEffect.showCoinStack)
		{
			PlayCoinStackAnimation();
		}
	}
	
	IEnumerator HighlightNudgeSymbols( float extraDelay )
	{
		if(extraDelay>0.01)
			yield return new WaitForSeconds( extraDelay );

		#region highlight wilds
		if (slotsEngine.machine.type == SlotMachine.MachineType.SuperWoman ||
			slotsEngine.machine.type == SlotMachine.MachineType.WomanDeluxe)
		{
			for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
				{
					// if wild, highlight for the nudge
				    if(slotsEngine.machine.IsWild(slotsEngine.machine.GetSymbol(reel, pos)))
					{
						// add a win box, don't show a highlight, show the top effect line, just to draw attention to it.
						MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, pos, 0, Color.clear, true, -1, true, false);
					}
				}
			}
		}
		#endregion

		MonoSingleton<WinBoxes>.Instance.Undarken();
		
		// nudge 
		for (int i = 0; i < slotsEngine.machine.numberOfReels; i++)
		{	
			if (slotsEngine.machine.reelNudgeSteps[i] != 0)
			{
				reelFX.Play<ReelFX.ReelFXTypeNudge>(i);
			}
		}		
	}
	
	void PlayCoinStackAnimation()
	{		
		if( slotsEngine.machine.type == SlotMachine.MachineType.ThunderBuffalo && 
			slotsEngine.machine.minigameHitCreditValue > 0)
			return;
		
		// Coin stack
		decimal multiplierValue = slotsEngine.machine.finalCreditPayout / slotsEngine.machine.currentPlayPrice;
		decimal stackValue = Math.Min(Math.Max( multiplierValue / 6, 0.25m), 1) * slotsEngine.machine.finalCreditPayout;
		if (MonoSingleton<GameControlUI>.Instance.coinStacks)
		{
			if (slotsEngine.machine.dalneVex)
			{
				MonoSingleton<GameControlUI>.Instance.coinStacks.PlayStackAnimation(stackValue);
			}
			else if (MonoSingleton<GameControlUI>.Instance.showCoinStacks != GameControlUI.InGameCoinStacksOption.BigWinsOnly)
			{
				MonoSingleton<GameControlUI>.Instance.coinStacks.PlayStackAnimation(stackValue);
			}
		}
	}
	#endregion

	/// <summary>
	/// Show messages relating to the credit wins of the spin.
	/// </summary>
	void ShowWinMessages()
	{
		if (!MonoSingleton<GameControlUI>.Instance.winMessageStack)
			return;

		StartCoroutine(ShowWinMessagesDelayed());
	}

	IEnumerator ShowWinMessagesDelayed()
	{
		yield return new WaitForSeconds(.05f);

		int linesWon = 0;
		for (int i = 0; i < slotsEngine.machine.numberOfLines; i++)
		{
			if (slotsEngine.machine.lineCreditValues[i] > 0)
				linesWon++;
		}
		
		if (linesWon > 1)
		{
			MonoSingleton<GameControlUI>.Instance.winMessageStack.AddWinMessage(linesWon + " " + Localization.Localize("lines"));
		}

		if (slotsEngine.machine.creditWinningsMult > 1 && slotsEngine.machine.finalCreditPayout > 0)
		{
			decimal preMultReward = slotsEngine.machine.finalCreditPayout / slotsEngine.machine.creditWinningsMult;
			MonoSingleton<GameControlUI>.Instance.winMessageStack.AddWinMessage("[aaaaaa]"+preMultReward.ToString ("n0")+"[-][f26522] X " + slotsEngine.machine.creditWinningsMult.ToString() + "[-][aaaaaa] = [-]" + slotsEngine.machine.finalCreditPayout.ToString("n0"));	
		}
	}
	
	/// <summary>
	/// Checks to determine if there are expanding wild anim's actived and if so plays it
	/// </summary>
	void CheckExpandingWildsAnim()
	{
		if(slotsEngine.machine.type == SlotMachine.MachineType.Starburst)
		{
			// we don't want the energy BG for respin/freespin to bleedover to the next spin  human or bot			
			if(slotsEngine.machine.spinType != SlotMachine.SpinType.FREESPIN &&
				slotsEngine.machine.spinType != SlotMachine.SpinType.RESPIN)
			{
				expandingWildHandler.HideAll();
			}
			
			// if we had a freespin bothc expire at the same time (hot streak ended) then hide all anyway.
			if(slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN && slotsEngine.machine.freespinFeatureTriggered)
			{
				expandingWildHandler.HideAll();
			}
			
			// 2013-02-28: Because of how we handle the backcalculation of the head/tail, we cannot show them yet in any prespinning
			// animations, we need to use the powered volts that are added at the end of the spin.
		}
		
		if (slotsEngine.machine.type == SlotMachine.MachineType.WomanDeluxe)
		{
			if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
			{
				for (int i = 1; i < womanDeluxeMachine.numberOfReels; i += 2)
				{
					if (womanDeluxeMachine.reelsExpanding[i])
					{
						expandingWildHandler.ExpandSymbol(i, womanDeluxeMachine.rowToExpandFrom[i]);
					}
				}
			}

			// check to see if we hid before if the current spin machine doesn't have any expanding reels
			if (!womanDeluxeMachine.isAnyReelExpanding)
			{
				expandingWildHandler.HideAll();
			}
		}
	}
	
	public void CheckExpandingRow(int column)
	{
		if (slotsEngine.machine.type != SlotMachine.MachineType.Pits)
		{
			return;
		}
		
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN ||
			slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN)
		{
			return;
		}
		
		expandingRowHandler.ExpandBadSymbol(column);
		
	}
	
	void HideExpandingRows()
	{
		if (slotsEngine.machine.type != SlotMachine.MachineType.Pits)
		{
			return;
		}
		expandingRowHandler.HideAll();
	}
	
	/// <summary>
	/// Locks any symbols that should be locked
	/// Locks have an additive effect over the winning symbols or greater bet effect
	/// </summary>
	void LockSymbols(bool playEffect = true)
	{
		int currentLocks = 0;
		for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
		{
			for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
			{
				if (slotsEngine.machine.symbolsLocked[reel, pos])
				{
					MonoSingleton<WinBoxes>.Instance.LockSymbol(reel, pos, true, true, !playEffect);
					currentLocks++;
				}
			}
		}
		
		// Play sound effect if we have more locks than before
		if (currentLocks > lockedSymbolsCount)
		{
			PlayLockedSymbolSound();
		}
		
		lockedSymbolsCount = currentLocks;
	}
	
	/// <summary>
	/// Refreshes the top locked symbols (when a new symbol has been expanded onto)
	/// </summary>
	void RefreshLockedTopSymbols()
	{
		for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
		{
			for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
			{
				if (slotsEngine.machine.symbolsLocked[reel, pos])
				{
					WinBoxHighlighter winBoxHighlighter = MonoSingleton<WinBoxes>.Instance.GetWinBoxHighlighter(reel, pos);
					winBoxHighlighter.SwapTopSprite(slotsEngine.machine.GetSymbol(reel, pos));
				}
			}
		}	
	}
	
	void UnlockSymbols()
	{
		for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
		{
			for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
			{
				if (!slotsEngine.machine.symbolsLocked[reel, pos])
				{
					MonoSingleton<WinBoxes>.Instance.LockSymbol(reel, pos, false, false, false);
				}
			}
		}
	}
	

	
	/// <summary>
	/// play a custom sound (when user has pressed spin)
	/// </summary>
	void PlaySpinSound()
	{
		if (LevelManager.CurrentLevel.soundSet && LevelManager.CurrentLevel.soundSet.spinButtonSound)
			SoundManager.PlaySFX(LevelManager.CurrentLevel.soundSet.spinButtonSound);

		if (MonoSingleton<ReelsManager>.Instance.spinStyle == ReelsManager.SpinStyle.Tumbler)
			return;
		
		if (slotsEngine.machine.nudging)
		{
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.reels.nudge, "UI");
			
			return;
		}
		
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN && LevelManager.CurrentLevel.soundSet && LevelManager.CurrentLevel.soundSet.respin)
		{
			MonoSingleton<SlotsSounds>.Instance.PlaySound(LevelManager.CurrentLevel.soundSet.respin, "UI");
			
			return;
		}

		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN && SoundManager.GetCurrentSong() != null)
		{
			// no sound in freespin if we have custom song playing
			return;
		}
		
		if (spinLoopsSounds.Length > 0)
		{
			currentSpinLoopSoundIndex++;
			if (currentSpinLoopSoundIndex >= spinLoopsSounds.Length)
				currentSpinLoopSoundIndex = 0;
			
      audio.clip = spinLoopsSounds[currentSpinLoopSoundIndex];
			audio.volume = spinLoopVolume;
			audio.Play();
		}
	}
	
	void StopSpinSound()
	{
		audio.Stop();
	}
	
	void FadeOutReelSound()
	{
		StartCoroutine(FadingOutReelSound());
	}
	
	IEnumerator FadingOutReelSound()
	{
		float originalVol = audio.volume;
		float timeElapsed = 0;
		while (timeElapsed < spinLoopsfadeOutTime)
		{
			timeElapsed += Time.deltaTime;
			audio.volume = originalVol * (1 - (timeElapsed / spinLoopsfadeOutTime));
			yield return null;
		}
		audio.Stop();			
	}
	
	void PlayLockedSymbolSound()
	{
		if (LevelManager.CurrentLevel.soundSet && LevelManager.CurrentLevel.soundSet.symbolLocked)
		{
			MonoSingleton<SlotsSounds>.Instance.PlaySound(LevelManager.CurrentLevel.soundSet.symbolLocked, "UI");
		}
	}

	/// <summary>
	/// Invoke the sound to play when the symbols begin flashing
	/// </summary>
	public void PlaySymbolFlashingSound()
	{
		if (!flashingSoundPlayed)
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.flashingWinSound, "UI");
		
		flashingSoundPlayed = true;
		Invoke("ResetFlashingSymbolSound", 0.1f);
	}
	
	void ResetFlashingSymbolSound() { flashingSoundPlayed = false; }

	/// <summary>
	/// Prep the reel sound objects (including true spinNoise loops) using the soundset
	/// <param name="soundSet">Sound set.</param>
	/// This should be a utility function for the entire reel sound set, and
	/// the machine implementors should use this as a basis for setting up reel sounds for their machine
	/// </summary>
	void LoadCustomReelSounds(MachineSoundSet soundSet)
	{
		if (soundSet == null)
			return;

		spinLoopsSounds = new AudioClip[soundSet.spinningSounds.Length];
		for (int i = 0; i < soundSet.spinningSounds.Length; i++)
		{
			if (soundSet.spinningSounds[i] != null)
			{
				spinLoopsSounds[i] = soundSet.spinningSounds[i];
			}
			else
				D.LogClientError("did not find soundSet["+i+"]", null);
			
		}

	}
	
	#region debugdisplay
	/// <summary>
	/// Debug display
	/// </summary>
	void OnGUI()
	{
		if (debugReelDisplay)
		{
			GUI.skin = debugUI;
			
			float dispWidth = 130;
			
			if (slotsEngine.machine.finalCreditPayout > 0 && reelsSpinning == 0)
			{
				GUI.color = new Color(1, 1, 0.4f);
				GUI.Box(new Rect(Screen.width/2 - dispWidth/2, Screen.height - 70, dispWidth, 30), "WON: " + slotsEngine.machine.finalCreditPayout + "\n");
			}
			
			string barStr = string.Empty;
			
			switch (spinState)
			{
			case SpinState.Idle:
				GUI.color = new Color(0.85f, 0.85f, 1);
				barStr = "|";
				break;
			case SpinState.Windup:
				GUI.color = new Color(0.15f, 1, 1);
				barStr = "███";
				break;
			case SpinState.Spin:
				GUI.color = new Color(0.15f, 1, 0.15f);
				barStr = "███████";
				break;
			case SpinState.EndOfSpin:
				GUI.color = new Color(1, 1, 0.5f);
				barStr = "███████████";
				break;
			}
			
			string barStr2 = slotsEngine.machine.spinType.ToString();
			
			GUI.Box(new Rect(Screen.width/2 - dispWidth/2, 80, dispWidth, 160), spinState.ToString() + "\n" + barStr + "\n" + (reelsSpinning > 0 ? reelsSpinning.ToString() : string.Empty) + "\n" + barStr2);
		}
	}
	#endregion	
}
