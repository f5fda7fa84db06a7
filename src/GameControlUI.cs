/*
 * Runs the slot game's in-scene UI as a singleton. Awake registers it with NotificationCenter for
 * spin, minigame, data and credit events, and OnDestroy removes the same registrations. Menu and
 * machine-leveling setup runs in either Awake or Start, as initMenuWhen selects, and that is the
 * only place slotsEngine is assigned, so every handler reading slotsEngine.machine depends on it
 * having run. In the game scene, Start caches the spin-control tweens and bonus-spin hide objects
 * that the show/hide methods loop over. A minigame is triggered, delayed through Invoke timers and
 * completed through shared flags, and low-credit prompts are throttled by a spin countdown shared
 * by OnSpinEnded and ShowLowCreditsPrompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameControlUI : MonoSingleton<GameControlUI>
{
	public enum StartOrAwake
	{
		Awake,
		Start
	}

	public enum TimeSpeed
	{
		normal,
		fast,
		slow
	}

	public enum InGameCoinStacksOption { AllWins, BigWinsOnly }

	/// <summary>
	/// Used both as the additive scene name loaded by PlayMiniGameDelayed and as the music track
	/// name; Start rebuilds it from the current level in the game scene, and PlayMiniGame(string)
	/// overwrites it.
	/// </summary>
	private string miniGameLevelName = "MiniGame_Stairway";

	/// <summary>
	/// Chooses whether InitMachineLeveling, the SlotsEngine lookup and InitMenu run in Awake or in
	/// Start; exactly one of the two runs them.
	/// </summary>
	public StartOrAwake initMenuWhen = StartOrAwake.Awake;

	/// <summary>
	/// Assigned only in the Awake or Start branch matching initMenuWhen.
	/// </summary>
	private SlotsEngine slotsEngine;

	[HideInInspector]
	public MenuGrid menuGrid;

	/// <summary>
	/// Filled by Start only in the game scene; the Hide/Show control methods iterate it, so they
	/// need Start to have run there first.
	/// </summary>
	private HideSpinControlsTween[] hideSpinControlsTweens;

	public UIButton powerSpinButton;
	public UIButton maxBetButton;

	/// <summary>
	/// Set by PlayMiniGame and consumed by OnMiniGameComplete, which awards the minigame credits
	/// once and clears it.
	/// </summary>
	public bool playingMinigameOutsideSpin = false;

	private CarouselRecycler carouselRecycler;


	[SerializeField]
	private decimal lowCreditsNormalThreshold = 0;

	/// <summary>
	/// Decremented at every spin end and set to 10 whenever the low-credits prompt is shown; the
	/// prompt stays suppressed while this is above zero. It can go below zero, which still allows
	/// showing.
	/// </summary>
	private int lowCreditsSquelchSpins = 0;

	public GameObject lowCreditsSlideDownPrompt;

	public GameObject notCreditsMaxBetPrompt;
	/// <summary>
	/// Once true, ShowNotCreditsMaxBetPrompt will not show the prompt again; the code here never
	/// sets it back to false.
	/// </summary>
	public bool notCreditsMaxBetPromptAppeared = false;

	public GeneralCoinStackManager coinStacks;
	/// <summary>
	/// WaitForCoinsToUpdateStats reports true only for AllWins.
	/// </summary>
	public InGameCoinStacksOption showCoinStacks;

	public ParticleSystem scoreParticle;

	/// <summary>
	/// Start replaces any inspector value with every HideDuringBonusSpins found in the scene.
	/// </summary>
	public HideDuringBonusSpins[] hideDuringBonusSpins;

	/// <summary>
	/// Awake overwrites levelLabel, expLabel, expSlider, expSliderEffect and nextLevelLabel with
	/// the PlayerExperienceBar's references when one exists.
	/// </summary>
	public UILabel levelLabel;
	public UILabel expLabel;
	public UISlider expSlider;
	public SliderParticleEffect expSliderEffect;
	public UILabel nextLevelLabel;
	public ParticleSystem particleBetExp;
	public ParticleSystem particleBetExpPortrait;
	public GameObject effectObjectBetExp;

	public UILabel freeKeysLabel;
	public ParticleSystem freeKeysParticle;
	public UITweener freeKeysHighlight;
	public UIPanel freeKeyEarnedWindow;

	public UIPanel[] mainMenuUIPanels;
	public UITweener ReelsFrameFreeSpin;

	public UIJackpot uiJackPot;
	public UIJackpot uiJackPotFiveStars;
	public JackpotMultiplierManager jpmMngr;

	 public GameObject bPartyBonusScreenPrefab;
	private GameObject bPartyBonusScreenGO;


	public GameObject[] deactivateDuringMiniGame;

	/// <summary>
	/// Holds the result of PlayByName; OnMiniGameComplete uses it to choose between stopping the
	/// minigame music and re-showing spin controls.
	/// </summary>
	bool playingMinigameMusic;

	public Camera cameraBackground;
	public GameObject bonusSpinCount;
	public UILabel bonusSpinsRemainingLabel;

	public GameObject freeSpin2XLabel;

	/// <summary>
	/// True for 0.6 seconds after the reels initialize; during that window
	/// updateJackpotMultiplierPopup does nothing.
	/// </summary>
	bool firstEntryToGame;

	private bool betInit;
	/// <summary>
	/// Lets SetMaxBet send the max-bet tracking event at most once per instance, and only for new
	/// players.
	/// </summary>
	private bool firstMaxBetEver = true;
    private bool firstBetChangeEver = true;
	private bool firstStairwayEver = true;

	public WinMessage winMessageUI;
	public WinMessageStack winMessageStack;
	public GameObject errorWindow;

	public GameObject doubleUpButton;

	/// <summary>
	/// Backs isPreviousStage; SetupLegacyMenuSystems passes it to the stage handler once and then
	/// clears it.
	/// </summary>
	private bool previous = false;

	/// <summary>
	/// Counts spins made at or below the low-bet amount; a higher bet selection resets it, and
	/// showBettingTip needs it to reach 10.
	/// </summary>
	private int lowBetCount = 0;
	/// <summary>
	/// Static, so it outlives this component and limits the tip to one showing per session.
	/// </summary>
	public static bool bettingTipShownThisSession = false;

	// Testing out new layout UI - replacement for top bar
	public GameObject tournamentUI;

	private decimal minigameCachedBet = 1;

	private PlayerExperienceBar playerExpBar;
	private TimeSpeed timeSpeed = TimeSpeed.normal;
	/// <summary>
	/// ShowMultiplier records the machine's current winnings multiplier here; HideMultiplier sets
	/// it to 0.
	/// </summary>
	private decimal lastMultiplier = 1;

	/// <summary>
	/// With percentage bets, the threshold is recomputed on every read as the larger of the current
	/// play price and five times the play price of the lowest bet. Otherwise it is computed once
	/// and cached: min(max(credit bet mode, lowest bet) × betBaseMult × 10, highest bet × 0.5).
	/// Example: lowest bet 100, credit bet mode 50, betBaseMult 1, highest bet 5000 gives min(1000,
	/// 2500) = 1000. If that result is 0, it is recomputed on the next read.
	/// </summary>
	public decimal lowCreditsThreshold
	{
		get
		{
			// Return 0 while app is still initializing and bet levels are not yet loaded
			if (Economy.getBetCount() < 1)
				return 0;

			if (Economy.usingPercentageBets)
				return Math.Max(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice, MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(Economy.getBet(0)) * 5);

			// Reaching here needs at least one bet level, so getBet(0) and getBet(count - 1) are
			// valid.
			if (lowCreditsNormalThreshold == 0)
				lowCreditsNormalThreshold = Math.Min(Math.Max(CurrencyMode.getCreditBetMode(), Economy.getBet(0)) * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult * 10, Economy.getBet(Economy.getBetCount() - 1) * (decimal)0.5);

			return lowCreditsNormalThreshold;
		}
	}

	public bool isPreviousStage
	{
		get
		{
			return this.previous;
		}
		set
		{
			this.previous = value;
		}
	}

	// Add to progressive coin wait time
	public bool WaitForCoinsToUpdateStats
	{
		get
		{
			return showCoinStacks == InGameCoinStacksOption.AllWins ? true : false;
		}
	}

	#region Unity
	/// <summary>
	/// OnDestroy removes these same ten notification names, so any change here must be mirrored
	/// there.
	/// </summary>
	public void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver( this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMiniGameComplete");
		NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnReelsInitialized");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPlayerCreditsCountingUp");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerSync");
		NotificationCenter.DefaultCenter.AddObserver(this, "ShowOutOfCredits");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMachinesCreated");

		// The scene sanity checks only log, and they run only inside the editor.
		if (Application.isEditor)
		{
			CheckGameUISetup();
		}

		// A stored value of 0 mutes all audio at startup; a missing key leaves the volume
		// unchanged.
		if (PlayerPrefs.HasKey("AudioPlaybackEnabled") && PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0)
		{
			AudioListener.volume = 0f;
		}

		if (lowCreditsSlideDownPrompt
			&& !lowCreditsSlideDownPrompt.activeSelf)
		{
			D.LogClientError("Low-Credits Top-Up Slide-Down is inactive on Awake(), this will cause NotificationCenter collection was modified errors. ", lowCreditsSlideDownPrompt.gameObject);
		}

		// Check for moved PlayerExpBar settings
		playerExpBar = FindObjectOfType<PlayerExperienceBar>();
		// When no PlayerExperienceBar exists, playerExpBar stays null and ShowLevelUpNow falls
		// back to the popup window.
		if (playerExpBar)
		{
			levelLabel = playerExpBar.levelLabel;
			expLabel = playerExpBar.percentLabel;
			expSlider = playerExpBar.slider;
			expSliderEffect = playerExpBar.sliderEffect;
			nextLevelLabel = playerExpBar.expUntilNextLevelLabel;
		}

		// Make sure we have required objects in scene
		if (TransitionUILoader.Instance == null)
		{
			Debug.LogError("Transition UI not loaded");
		}
		if (SlotsSoundsLoader.Instance == null)
		{
			Debug.LogError("SlotsSounds not created");
		}

		if (initMenuWhen == StartOrAwake.Awake)
		{
			InitMachineLeveling();
			slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
			InitMenu();
		}

		// OnCarouselRegister drops this subscription once the "default" carousel arrives, and
		// OnDestroy drops it otherwise.
		CarouselRecycler.RegisterForCarousel += OnCarouselRegister;
	}

	private void OnDestroy()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnMiniGameComplete");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "UpdatePlayerStats");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnReelsInitialized");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnPlayerCreditsCountingUp");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnServerSync");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "ShowOutOfCredits");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnMachinesCreated");

		CarouselRecycler.RegisterForCarousel -= OnCarouselRegister;
	}

	private void OnCarouselRegister(CarouselRecycler carouselInstance)
	{
		// Registrations from other carousel IDs are ignored, and the subscription stays until
		// "default" registers.
		if (carouselInstance.carouselID == "default")
		{
			CarouselRecycler.RegisterForCarousel -= OnCarouselRegister;
			carouselRecycler = carouselInstance;
		}
	}

	/// <summary>
	/// Runs only in the main menu. It prefers MachineStateManager to build the buttons and falls
	/// back to the legacy grid and stage handler when that singleton is absent.
	/// </summary>
	private void InitMenu()
	{ 
		if (Game.currentScene == Game.GameScenes.mainMenu)
		{
			MonoSingletonSelfGenerating<LoadTimer>.Instance.StartTimer("Creating Menu Items (Carousel/Grid)", true);

			if (MonoSingleton<MachineStateManager>.Instance)
			{
				MonoSingleton<MachineStateManager>.Instance.InitializeAndGenerateButtons();
			}
			else
			{
				SetupLegacyMenuSystems();
			}

			MonoSingletonSelfGenerating<LoadTimer>.Instance.StopTimer("Creating Menu Items (Carousel/Grid)");
		}
	}

	private void InitMachineLeveling()
	{
        // The returned object and any component later passed to onMachineLeveling are loaded the
        // same way; the cast skips anything that is not a MachineLeveling.
        System.Object found = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling);
		MachineLeveling mlCast = found as MachineLeveling;
		if (mlCast)
		{
			mlCast.load();
		}
	}
	private void onMachineLeveling(UnityEngine.Component comp)
	{
		MachineLeveling mlCast = comp as MachineLeveling;
		if (mlCast)
		{
			mlCast.load();
		}
    }

	public void Start()
	{
		if (initMenuWhen == StartOrAwake.Start)
		{
			InitMachineLeveling();
			slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
			InitMenu();
		}

		if (Game.currentScene == Game.GameScenes.mainMenu)
		{
			NewsFlash.DataReady();
		}
		// SETTINGS IN SLOTS
		else if (Game.currentScene == Game.GameScenes.game)
		{
			// If the button is not wired in the inspector, it is looked up by the "MaxBet" tag;
			// failing both only logs an error.
			if (!maxBetButton)
			{
				GameObject maxBetObject = GameObject.FindGameObjectWithTag("MaxBet");
				if (maxBetObject)
				{
					maxBetButton = maxBetObject.GetComponent<UIButton>();
				}
				if (!maxBetButton)
				{
					D.LogClientError("Max Bet Button not tagged or not plugged into GameControlUI", null);
				}
			}

			betInit = false;

			hideSpinControlsTweens = FindObjectsOfType<HideSpinControlsTween>();
			hideDuringBonusSpins = FindObjectsOfType<HideDuringBonusSpins>();

			Invoke("checkHideCountInTime", 3.0f);

			ToggleDoubleUpButton(false);

			// Tints the background camera to one third of the current level's background color.
			if (cameraBackground) cameraBackground.backgroundColor = LevelManager.CurrentLevel.background * 0.33f;

			// Entering the game with bonus tokens already held switches straight into bonus-spin
			// mode.
			if (slotsEngine.machine.GetTokenCount(SlotMachine.SpinType.BONUS) > 0)
			{
				BonusSpinMode(true);
			}
			UpdateBonusSpinsText();

			HideSpinXLabels(false);

			// Builds the scene and music name from the level's minigame value, replacing the
			// default.
			miniGameLevelName = "MiniGame_" + LevelManager.CurrentLevel.miniGame.ToString();

			// An inspector-assigned coin stack manager is kept; otherwise the first one in the
			// scene is used.
			if (!coinStacks)
				coinStacks = FindObjectOfType<GeneralCoinStackManager>();
		}


	} // End Start()

	private void checkHideCountInTime()
	{
	}

	/// <summary>
	/// Builds a debug string listing each hide-during-bonus object's name with a trailing ", ",
	/// followed by the array length.
	/// </summary>
	private string doListDebugBonusHideList()
	{
		string newstring = string.Empty;

		foreach (HideDuringBonusSpins g in hideDuringBonusSpins)
		{
			newstring += g.gameObject.name + ", ";
		}
		string finalstring = "GameControlUI Awake, hide during Bonus Spins List: " + newstring + " " + hideDuringBonusSpins.Length;
		return finalstring;
	}

    /// <summary>
    /// Only the carousel captured by OnCarouselRegister is initialized; nothing happens if it has
    /// not registered yet.
    /// </summary>
    public void OnMachinesCreated()
    {
        // Kinda ugly but such as the way it was when there was only a  "default" carousel before multi carousels were introduced.
        if (carouselRecycler != null)
        {
            carouselRecycler.InitStartingObjects();
        }
    }

	/// <summary>
	/// Old grid/stagehandler pair that used to control the reels on the far sides of the screen for button hints.
	/// </summary>
	public void SetupLegacyMenuSystems()
	{
		menuGrid = FindObjectOfType<MenuGrid>();

		// THIS IS THE OLD STAGE HANDLER SYSTEM
		if (MonoSingleton<StageHandler>.Instance != null)
		{
			MonoSingleton<StageHandler>.Instance.InitializeMenu();
			int stageIndex = MonoSingleton<StageHandler>.Instance.GetStageIndexFromLevel(App.Player.level); // stageHandler requires a 0-default index!
			MonoSingleton<StageHandler>.Instance.ShowStage(stageIndex, false);
			// The previous-stage flag is applied to this one menu build and then reset.
			MonoSingleton<StageHandler>.Instance.UpdateMenuItems(previous);
			if (previous)
			{
				previous = false;
			}
		}
	}

	/// <summary>
	/// Notification that reels are done initializing, show first tutorial message here.
	/// (ObserverCallback)
	/// </summary>
	public void OnReelsInitialized()
	{
		firstEntryToGame = true;
		// Opens a short window in which the jackpot multiplier popup is suppressed;
		// disableEntryToGame closes it.
		Invoke("disableEntryToGame", 0.6f);
	}

	private void disableEntryToGame()
	{
		firstEntryToGame = false;
	}


	/// <summary>
	/// Finds the JackPot components and then sets the progress and management hooks.
	/// </summary>
	private void InitializeJackPot()
	{
		if (uiJackPot != null)
		{
		  uiJackPot.jackPot = Game.jackpot;
		  uiJackPot.ControlActiveState();
		}
		if (uiJackPotFiveStars != null)
		{
		  uiJackPotFiveStars.jackPot = Game.jackpot;
		  uiJackPotFiveStars.ControlActiveState();
		}
	}

	public void disableJackpotMultiplierPopup()
	{
		NGUITools.SetActive(jpmMngr.gameObject, false);
	}

	public void updateJackpotMultiplierPopup()
	{
		// Shows the popup only outside the entry window, only for that one game, and only when the
		// manager and jackpot exist. The pending hide is cancelled and rescheduled, so repeated
		// calls keep it visible 1.5 seconds past the latest call.
		if (firstEntryToGame == false)
		{
		  if (SlotsApp.getGame() == GlobalGameNames.GameNames.UP_N_ADDICT && jpmMngr != null && Game.jackpot != null)
		  {
		    NGUITools.SetActive(jpmMngr.gameObject, true);
		    jpmMngr.scaleTween.Reset();
		    jpmMngr.scaleTween.Play(true);
		    jpmMngr.updateUI();    
		    CancelInvoke("disableJackpotMultiplierPopup");
		    Invoke("disableJackpotMultiplierPopup", 1.5f);
		  }               
		}
	}

	public void ShowPowerUpActivate()
	{
		if (ButtonAutoSpin.Instance)
		{
			ButtonAutoSpin.Instance.CancelAutoSpin();
		}
	}

	/// <summary>
	/// Show the LevelUp window and deal with Games/Books of Ra awards
	/// </summary>
	public void ShowLevelUpWindow(bool showActualWindow = true)
	{
		// Passing false does nothing at all.
		if (showActualWindow)
		{
			ShowLevelUpNow();
		}
	}

	/// <summary>
	/// Uses the frictionless bar effect when an experience bar was found in Awake and the popup
	/// otherwise. The level-5 gift is skipped whenever the "SECRET GIFT" feature exists.
	/// </summary>
	private void ShowLevelUpNow()
	{
		if (playerExpBar == null)
		{
			ConnectionlessPopupManager.EnableWindow<LevelupPopup>(1, true);
		}
		else
		{
			playerExpBar.levelupFrictionless.TurnOn();
		}

		if (FeatureLocker.FeatureExists("SECRET GIFT"))
		{
			return;
		}

		if(App.Player.level == 5)
		{
			ConnectionlessPopupManager.EnableWindow<Level5GiftAward>(128, true);
		}
	}

	public void ShowFreeKeyEarnedWindow()
	{
		ConnectionlessPopupManager.EnableWindow<KeyEarnedWindow>(128, true);
	}

	public void FinishSpinResults()
	{
		ShowSpinControls();
		TweenReelFrames(true);
	}

	public void HideSpinXLabels(bool isActive)
	{
		if (FreeSpinUI.Instance != null)
		{
			FreeSpinUI.Instance.Spin2xLabelSetActive(false);
			FreeSpinUI.Instance.Spin3xLabelSetActive(false);
		}
	}

	/// <summary>
	/// true plays the frame tween forward and false plays it in reverse; ShowMultiplier uses false,
	/// while HideMultiplier and FinishSpinResults use true.
	/// </summary>
	public void TweenReelFrames(bool playDirection)
	{
		if (ReelsFrameFreeSpin != null)
		{
			ReelsFrameFreeSpin.Play(playDirection);
		}
	}

	#region HIDE/SHOW control

	public void HideAllControls()
	{
		HideSpinControls();
		HideTopBar();
	}

	public void ShowAllControls()
	{
		ShowSpinControls();
		ShowTopBar();
	}

	public void HideSpinControls()
	{
		foreach (HideSpinControlsTween hideTween in hideSpinControlsTweens)
			hideTween.Show(false, HideSpinControlsTween.ControlsType.SpinControls);
	}

	public void ShowSpinControls()
	{
		foreach (HideSpinControlsTween hideTween in hideSpinControlsTweens)
			hideTween.Show(true, HideSpinControlsTween.ControlsType.SpinControls);
	}

	public void HideTopBar()
	{
		foreach (HideSpinControlsTween hideTween in hideSpinControlsTweens)
			hideTween.Show(false, HideSpinControlsTween.ControlsType.TopStatusBar);

		// Only hiding the top bar posts this notification; ShowTopBar posts nothing.
		NotificationCenter.DefaultCenter.PostNotification(this, "OnDisplayUIElement");
	}

	public void ShowTopBar()
	{
		foreach (HideSpinControlsTween hideTween in hideSpinControlsTweens)
			hideTween.Show(true, HideSpinControlsTween.ControlsType.TopStatusBar);
	}

	#endregion HIDE/SHOW control
	//---------------------------------------------------------------
	public void BonusSpinMode(bool state)
	{
		// Not sure why these are present in one scene,but not the other.
		if (bonusSpinCount == null)
		{
			D.LogClientError("bonusSpinCount is null in GameControlUI", gameObject);
			// Without the counter object, nothing else is toggled.
			return;
		}

		foreach (HideDuringBonusSpins hide in hideDuringBonusSpins)
			NGUITools.SetActive(hide.gameObject, !state );

		ToggleDoubleUpButton(false);

		NGUITools.SetActive(bonusSpinCount, state);
		UpdateBonusSpinsText();
	}

	public void UpdateBonusSpinsText()
	{
		if (bonusSpinsRemainingLabel)
		{
			bonusSpinsRemainingLabel.text = slotsEngine.machine.GetTokenCount(SlotMachine.SpinType.BONUS).ToString();
		}
	}

	//---------------------------------------------------------------

	public void OnDoubleBetPress()
	{
		slotsEngine.DoubleBetLevel();
	}

	public void OnMaxBetPress()
	{
		SetMaxBet();
	}

	/// <summary>
	/// Lines are set to the maximum first, then the bet level is raised, to the maximum or to the
	/// highest the player can afford. For an existing player the first-max-bet flag is simply
	/// cleared without tracking. The max-bet shortfall prompt is checked afterwards.
	/// </summary>
	public void SetMaxBet( bool setHighestAffordable = false ) {
		slotsEngine.machine.SetLineLevel(slotsEngine.machine.numberOfLines);

		if (setHighestAffordable)
		{
			slotsEngine.SetHighestAffordableBet();
		}
		else
		{
			slotsEngine.SetMaxBetLevel();
		}

		ReelWinCycler.Instance.HideWinnings();

		if (!App.Player.isNew)
		{
			firstMaxBetEver = false;
		}
		else
		{
			if (firstMaxBetEver)
			{
				Dictionary<string, object> trackingData = new Dictionary<string, object>();
				trackingData.Add("Count", "1");
				App.Tracker.track(Events.MAX_BET_FTUX, trackingData, false);
				firstMaxBetEver = false;
			}
		}

		ShowNotCreditsMaxBetPrompt();
	}

	public void OnHighestAffordableBetPress()
	{
		SetMaxBet(true);
	}

	public void ShowMultiplier()
	{
		if (slotsEngine.machine.creditWinningsMult != lastMultiplier)
		{
			lastMultiplier = slotsEngine.machine.creditWinningsMult;
		}
		TweenReelFrames(false);
	}

	public void HideMultiplier()
	{
		lastMultiplier = 0;
		TweenReelFrames(true);
	}

	public void OnButtonGetMorePressed()
	{
		GeneralPurchaseWindow window = FindObjectOfType(typeof(GeneralPurchaseWindow)) as GeneralPurchaseWindow;
	}
	#endregion unity

	#region spin & minigame functions
	//---------------------------------------------------------------/
	// When spin STARTs, do some UI stuff
	//---------------------------------------------------------------/
	public void OnSpinStarted(Notification notification)
	{
		// The bet-experience effect plays only for normal spins: the portrait particle when one is
		// assigned and the layout is portrait, otherwise the landscape particle and effect object.
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL)
		{
			if (particleBetExpPortrait != null && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait)
			{
				particleBetExpPortrait.Play();
			}
			else
			{
				if (particleBetExp)
				{
					particleBetExp.Play();
				}

				if (effectObjectBetExp)
				{
					NGUITools.SetActive(effectObjectBetExp, true);
				}
			}
		}

		UpdateBonusSpinsText();

		ToggleDoubleUpButton(false);

		// Guards getBet(count - 1) against an empty bet list.
		if (Economy.getBetCount() < 1)
			return;

		// Unlocks the max-bet achievement only when the spin used the top bet level on all lines.
		if (slotsEngine.machine.spinBetLevel >= Economy.getBet(Economy.getBetCount() - 1) && slotsEngine.machine.spinLineLevel == slotsEngine.machine.numberOfLines)
		{
			AchievementsManager.UnlockAchievement(AchievementsManager.SLOTS_MAX_BET);
		}
	}

	//---------------------------------------------------------------/
	// When SPIN IS FINISHED, do some UI stuff
	//---------------------------------------------------------------/
	public IEnumerator OnSpinEnded(Notification notification)
	{
		// Bonus mode ends once a bonus spin finishes with no bonus tokens left.
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.BONUS &&
			slotsEngine.machine.GetTokenCount(SlotMachine.SpinType.BONUS) <= 0)
		{
			BonusSpinMode(false);
		}

		// Check low credits
		lowCreditsSquelchSpins--;

		// Low credits and the double-up button are considered only when the next token is NORMAL
		// or ranks below it in the SpinType enum.
		if (slotsEngine.machine.NextToken() <= SlotMachine.SpinType.NORMAL)
		{
			CheckLowCredits();
		}

		if (Game.DubZilch.last_awarded_amount > 0 && slotsEngine.machine.NextToken() <= SlotMachine.SpinType.NORMAL)
		{
			ToggleDoubleUpButton(true);
		}

		return null;
	}

	//---------------------------------------------------------------/
	// When MINIGAME IS OVER, do some UI stuff to hide/show UI elements
	//---------------------------------------------------------------/
	public void OnMiniGameComplete(Notification notification)
	{
		// Credits for a minigame started outside a spin are added here, once, and the flag is
		// cleared.
		if (playingMinigameOutsideSpin)
		{
			PlayerScore.Instance.AddCredits(slotsEngine.machine.minigameCreditValue, 1.3f, false, true);
			playingMinigameOutsideSpin = false;
		}

		Game.playing_miniGame = false;

		// If minigame music played, it is stopped and free-spin music starts when free spins are
		// next. Spin controls come back only when no music played and no free spin is current or
		// next.
		if (playingMinigameMusic)
		{
			SlotsSounds.Instance.music.Stop();
			if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.FREESPIN && LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.soundSet != null)
			{
				SoundManager.Play(LevelManager.CurrentLevel.soundSet.freeSpinsMusic);
			}
		}
		// Only show spin controls if no Free Spins about to time warp us
		else if (slotsEngine.machine.spinType != SlotMachine.SpinType.FREESPIN && slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN)
			ShowSpinControls();

		ResumeMainGame();

		// Bonus-spin mode is re-entered when bonus spins come next, after the main game elements
		// have been reactivated.
		if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.BONUS)
			BonusSpinMode(true);
	}

	/// <summary>
	/// Handles the stationary reels to mini game breakout.
	/// Only way to play a minigame outside of a spin.
	/// </summary>
	/// <param name="specificMiniGameName">The specified minigame.</param>
	public void PlayMiniGame(string specificMiniGameName)
	{
		// The name must be set before the call, since the delayed load and the music read this
		// field.
		miniGameLevelName = specificMiniGameName;
		PlayMiniGame(0, true);
	}


	//---------------------------------------------------------------/
	// When PLAY BONUS BUTTON PRESSED, do some UI stuff
	//---------------------------------------------------------------/
	public void PlayMiniGame(decimal minigamebet = 0, bool playingWithoutSpin = false)
	{
		// The bet argument is not used here; only the outside-spin flag is recorded before the
		// tracking event and the wait window.
		playingMinigameOutsideSpin = playingWithoutSpin;
		Dictionary<string, object> trackingData = new Dictionary<string,object>();
		trackingData.Add("Amount", 1);
		App.Tracker.track(Events.LOCATION_MINIGAME + " " + LevelManager.CurrentLevel.levelName, trackingData, false);

		ConnectionlessPopupManager.EnableWindow<WaitForMiniGameComplete>(128, true);
	}

	public void OnMiniGameWasTriggered()
	{
		// The playing flag stops a second trigger from rescheduling anything until
		// OnMiniGameComplete clears it. Pending timers are cancelled first, then the sound plays
		// at 0.33 s, the music at 1.33 s unless free spins are next, and the scene loads at 2 s.
		if (!Game.playing_miniGame)
		{
			Game.playing_miniGame = true;
			DailyGoalsManager.sendEvent(GoalType.Play, 7, 1M);
        
			HideSpinControls();
			CancelInvoke("PlayMiniGameDelayed");
			CancelInvoke("PlayMiniGameSound");
			CancelInvoke("PlayMiniGameMusic");
			Invoke("PlayMiniGameDelayed", 2.0f);
			Invoke("PlayMiniGameSound", 0.33f);

			if (slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN)
				Invoke("PlayMiniGameMusic", 1.33f);

		}
	}

	private void PlayMiniGameSound()
	{
		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.stairwayStartSound);
	}

	private void PlayMiniGameMusic()
	{
		// Records whether the track actually started, which later decides how OnMiniGameComplete
		// restores audio and controls.
		playingMinigameMusic = SlotsSounds.Instance.music.PlayByName(miniGameLevelName);
	}

	/// <summary>
	/// Loads the minigame scene on top of the current one, so this scene's objects stay alive.
	/// </summary>
	public void PlayMiniGameDelayed()
	{
		// at this point going to StairWay Additive
		Application.LoadLevelAdditive(miniGameLevelName);
	}

	public string GetMiniGame()
	{
		return miniGameLevelName;
	}

	#endregion spin & minigame functions
	//---------------------------------------------------------------/
	// When notification DataReady is sent, update UI
	//---------------------------------------------------------------/
	public void OnDataReady(Notification notification)
	{
		// The experience is applied before the bar update starts, so the bar reflects the new
		// value.
		PlayerScore.Instance.SetExp( App.Player.experience );
		//UI XP Bar
		StartCoroutine( PlayerScore.Instance.UpdateExperienceUI( 0f ) );

		int level = App.Player.level;

		// Current level
		levelLabel.text = level.ToString();

		// XP to next level
		if (nextLevelLabel)
		{
			nextLevelLabel.text = Economy.xpNeeded.ToString("n0");
			
		}

		// Check to see if level advanced elsewhere in game (only when in the game!)
		if (Game.currentScene == Game.GameScenes.game)
		{
			PlayerScore.Instance.CheckForLevelUp();
		}

		InitializeJackPot();
	}

	private void CheckLowCredits()
	{
		// Low credits means the last payout was less than one play price and the balance is at or
		// below lowCreditsThreshold. With an OOC flow the prompt always shows; without one, a
		// pending consolation award defers it; otherwise it shows. When credits are not low, the
		// prompt is hidden.
		if (
			// Less than one pay
			slotsEngine.machine.finalCreditPayout < slotsEngine.machine.currentPlayPrice &&

			// Credits are low
			App.Player.credits <= lowCreditsThreshold
			)
		{
			if (null != OOCFlow.Instance)
			{
				ShowLowCreditsPrompt();
			}
			else if(ConsolationAward.GetReadyToGrantLowCreditAward())
			{
				//low credit prompt will be deferred for CA has been added
				return;
			}
			else
			{
				ShowLowCreditsPrompt();
			}
		}
		else
		{
			ShowLowCreditsPrompt(false);
		}
	}

	/// <summary>
	/// Shows the Out of Credits [pop-up].
	/// </summary>
	public void ShowOutOfCredits(Notification notification = null)
	{
		if (null != OOCFlow.Instance)
		{
			OOCFlow.Show();
		}
		else
		{
			ConnectionlessPopupManager.EnableWindow<OutOfCreditsMessage>(128);
		}
	}

	public void HideMainMenuUI()
	{
		// Each panel fades to transparent over 0.5 s after a 1 s delay; ShowMainMenuUI fades back
		// to opaque with no delay.
		for (int i = 0; i < mainMenuUIPanels.Length; i++)
		{
			TweenAlpha alpha = TweenAlpha.Begin(mainMenuUIPanels[i].gameObject, 0.5f, 0);
			alpha.delay = 1f;
		}

		FullScreenManager.FireFullScreen();
	}

	public void ShowMainMenuUI()
	{
		for (int i = 0; i < mainMenuUIPanels.Length; i++)
		{
			TweenAlpha alpha = TweenAlpha.Begin(mainMenuUIPanels[i].gameObject, 0.5f, 1);
			alpha.delay = 0f;
		}
	}
	#region bettingtip

	/// <summary>
	/// The low-bet amount is the third bet level when more than two exist, and the lowest
	/// otherwise. Example: bets 100, 200, 500, 1000 give 500, so selecting 1000 resets the count
	/// while spins at 500 or below add to it.
	/// </summary>
	public void bettingTipCheck(decimal selection)
	{
		decimal minBetAmount = (Economy.getBetCount() > 2) ? Economy.getBet(2) : Economy.getBet(0);

		if (selection > minBetAmount)
		{
			lowBetCount = 0;
		}
	}

	public void bettingTipSpinTracker(decimal betValue)
	{
		decimal minBetAmount = (Economy.getBetCount() > 2) ? Economy.getBet(2) : Economy.getBet(0);

		if (betValue <= minBetAmount)
		{
			lowBetCount++;
		}
	}

	/// <summary>
	/// Queues the max-bet tutorial at most once per session, after 10 low-bet spins, except in the
	/// excluded game.
	/// </summary>
	public void showBettingTip()
	{
		if (!bettingTipShownThisSession && lowBetCount >= 10 && SlotsApp.getGame() != GlobalGameNames.GameNames.VIMPIRE_VIXENS)
		{
			MonoSingleton<UITutorialManager>.Instance.QueWindow(UITutorialManager.E_TYPE.MAXBET);
			bettingTipShownThisSession = true;
		}
	}
	#endregion bettingtip

	public void OnQuitGamePressed()
	{
		Application.Quit();
	}

	/// <summary>
	/// SuspendMainGame and ResumeMainGame toggle the same list; null entries are skipped.
	/// </summary>
	public void SuspendMainGame()
	{
		foreach (GameObject mainGameElement in deactivateDuringMiniGame)
		{
			if (mainGameElement != null)
			{
				NGUITools.SetActiveSelf(mainGameElement, false);
			}
		}
	}

	public void ResumeMainGame()
	{
		foreach (GameObject mainGameElement in deactivateDuringMiniGame)
		{
			if (mainGameElement != null)
			{
				NGUITools.SetActiveSelf(mainGameElement, true);
			}
		}
	}

	public void InvokeCloseCreditsPrompt(float waitSeconds)
	{
		// Cancelling first restarts the timer, so only the latest wait applies.
		CancelInvoke("CloseLowCreditsPrompt");
		Invoke("CloseLowCreditsPrompt", waitSeconds);
	}

	private void CloseLowCreditsPrompt()
	{
		ShowLowCreditsPrompt(false);
	}

	/// <summary>
	/// Has an effect only when the prompt exists and the player's level is above 7. A request to
	/// show becomes a hide while the squelch count is above zero, and a successful show restarts
	/// the 10-spin squelch. Hiding never touches the count.
	/// </summary>
	public void ShowLowCreditsPrompt(bool show = true)
	{
		if (lowCreditsSlideDownPrompt != null && App.Player.level > 7)
		{
			// Show
			if (show)
			{
				// If in squelch period, don't show at this time
				if (lowCreditsSquelchSpins > 0)
				{
					show = false;
				}
				else
				{
					lowCreditsSquelchSpins = 10;
				}
			}
			
			NGUITools.SetActive(lowCreditsSlideDownPrompt, show);
		}
	}

	/// <summary>
	/// Returns true only when this call newly shows the prompt, which happens the first time
	/// credits fall below the play price of the highest bet level. Every other call hides the
	/// prompt if it is showing.
	/// </summary>
	public bool ShowNotCreditsMaxBetPrompt()
	{
		if (notCreditsMaxBetPrompt != null)
		{
			if (!notCreditsMaxBetPromptAppeared && App.Player.credits < slotsEngine.machine.PlayPriceForBetLevel(Economy.getBet(Economy.getBetCount() - 1)))
			{
				notCreditsMaxBetPromptAppeared = true;

				NGUITools.SetActive(notCreditsMaxBetPrompt, true);
				return true;
			}
			else
			{
				if (notCreditsMaxBetPrompt.activeSelf)
				{
					NGUITools.SetActive(notCreditsMaxBetPrompt, false);
				}
			}
		}

		return false;
	}

	public void ShowErrorWindow()
	{
		if (errorWindow != null)
		{
			NGUITools.SetActive(errorWindow, true);
		}
	}



	public void OnPlayerCreditsCountingUp()
	{
	}

	public void ToggleDoubleUpButton(bool show)
	{
		// The button is left untouched unless the "DOUBLE UP" feature both exists and is unlocked.
		if (!FeatureLocker.FeatureExists("DOUBLE UP") || !FeatureLocker.IsFeatureUnlocked("DOUBLE UP", 1))
		{
			return;
		}

		if (doubleUpButton)
		{
			NGUITools.SetActiveSelf(doubleUpButton, show);
		}
	}

	private void OnServerSync(Notification notification)
	{
	}

	private void CheckGameUISetup()
	{
		GameObject[] objs;
		GameObject[] player_count = GameObject.FindGameObjectsWithTag("PlayerCreditsStatView");

		objs = GameObject.FindGameObjectsWithTag("MainCamera");
		// Exactly one object tagged MainCamera is expected; zero or several are logged, and each
		// duplicate is logged with its hierarchy path.
		if (objs.Length == 0)
		{
			D.LogClientError("No camera tagged 'MainCamera' in scene? There should be at least one.", null);
		}
		else if (objs.Length > 1)
		{
			D.LogClientError("" + objs.Length + " GameObjects tagged 'MainCamera'. There should only be one in the scene.", null);
			for (int i = 0; i < objs.Length; i++)
			{
				D.LogClientError("'MainCamera' #" + (i + 1) + ": " + NGUITools.GetHierarchy(objs[i].gameObject), null);
			}
		}

		if (LevelManager.Instance == null)
		{
			D.LogClientError("No level manager", null);
		}
	}

	public void ToggleGiftIndicator(bool b)
	{
		if(SecretGiftIndicator.Instance)
		{
			NGUITools.SetActive(SecretGiftIndicator.Instance.gameObject, b);
		}
	}
}
