using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Manages the slots machine instance.
/// </summary>
[ExecuteInEditMode]
public class SlotsEngine : MonoSingletonSelfGenerating<SlotsEngine>
{
	public string[] debugFixedResults = new string[]{"03", "03", "03", "03", "03"};

	private bool firstSpinEver = true;

	private State state;

	private int overlayCount = 0;

	public bool activateBonusSpinsOnNextMachine = false;

	public decimal machinePrice = 0; // only used in unity editor

	public bool debugForceMinigame = false;
	public bool debugForceFreespin = false;
	public bool debugForceScatter = false;
	public int debugForceWildCount = 0;
	public bool debugForceFixed = false;
	public bool debugForceJackpot = false;

	public bool debugShowAllSymbols = false;
	public bool debugGetBigWins = false;

	// High Volume Datapoints
	private decimal cachedCredits;
	private bool isAutoSpinning = false;

	public bool hasBibleJackpot = false;
	public bool hasKeys = false;
	private int keyLevelRequirement = 0;

	// storage of last token
	private string prefnameBetLevel;
	private string prefnameLineLevel;

	public SlotsEngine()
	{
	}

	public enum State
	{
		IDLE		= 0,
		WINDUP		= 1,
		SPINNING	= 1 << 1,
		OVERLAY		= 1 << 2,
		MINIGAME	= 1 << 3,
		REDEEMING	= 1 << 4,
		RESPIN		= 1 << 5,
		AUTOSPIN	= 1 << 6
	}

	public void SetState(State bit)
	{
		state = state | bit;
	}

	public void ClearState(State bit)
	{
		state = state & (~bit);
	}

	public bool HasState(State bit)
	{
		return (state & bit) > 0;
	}

	public bool HasOnlyState(State bit)
	{
		return (state ^ bit) == 0;
	}

	public bool IsIdle()
	{
		return state == State.IDLE;
	}

	public int GetOverlayCount()
	{
		return overlayCount;
	}

	public void AddOverlay()
	{
		overlayCount++;
		SetState(State.OVERLAY);
	}

	public void RemoveOverlay()
	{
		overlayCount--;
		if (overlayCount <= 0)
		{
			overlayCount = 0;
			ClearState(State.OVERLAY);
		}
	}

	public void ClearOverlays()
	{
		overlayCount = 0;
		ClearState(State.OVERLAY);
	}

	/// <summary>
	/// Gets the machine.  yup.
	/// </summary>
	/// <value>The current machine.</value>
	public SlotMachine machine { get; private set; }

	/// <summary>
	/// Create an instance of a machine.  This will also reset the bet level, line level, and tokens.
	/// </summary>
	/// <param name="mt">The machine type.</param>
	/// <param name="price">Optional price.  This is only valuable in the editor for testing purpose.</param>
	public void SetMachine(SlotMachine.MachineType mt, decimal price = 0)
	{
		CancelInvoke();
		betSelectionLocked = false;

		int bonusTokenCount = 0;
		decimal bonusLevel = 1;
		if (machine != null)
		{
			// save off the bonus token count, if any
			bonusTokenCount = machine.GetTokenCount(SlotMachine.SpinType.BONUS);
			bonusLevel = machine.NextTokenBetLevel();
		}

		machine = SlotMachine.CreateMachine(mt);
		machinePrice = price;

		Economy.recalcPercentageBets();

		SetBetLevelFromMode();
		state = State.IDLE;

		// this will cause the bonus spins to be carried over to the next machine
		if (activateBonusSpinsOnNextMachine)
		{
			Game.InitBonusSpins();
			activateBonusSpinsOnNextMachine = false;
		}
		// this will cause the bonus spins to be carried over to the next machine (in old MoM)
		else if (bonusTokenCount > 0)
		{
			machine.InsertToken(SlotMachine.SpinType.BONUS, bonusLevel, bonusTokenCount);
		}

		if (!Game.tournamentMode)
		{
			InitTokenStorageSystem();
		}

		ClearOverlays();
	}

	/// <summary>
	/// calling this will cancel any pending Spin() calls.. spin is scheduled when autospin is enabled, and when a free spin feature is activated.
	/// </summary>
	public void CancelAutoAndPending()
	{
		ClearState(State.AUTOSPIN);
		CancelInvoke();
	}

	/// <summary>
	/// the player can alter the bet level in between spins, but after spins, we should revert it back to what it was
	/// this is the place where it's selected, prior to reverting back at spin completion
	/// </summary>
	public decimal betLevelSelection { get; private set; }

	public bool betSelectionLocked{ get; private set; }

	public void Awake()
	{
		init();
		DontDestroyOnLoad(gameObject);
	}

	public void init()
	{
		betSelectionLocked = false;

		if (machine == null)
		{
			// a default machine is the one line wixards for 0.01 cents, which essentially doesn't exist any more.
			SetMachine(SlotMachine.MachineType.ReelsOne, 1);
		}
		if (betLevelSelection == 0)
		{
			betLevelSelection = 1;
		}
	}

	/// <summary>
	/// Activates a number bonus spins on the current machine
	/// </summary>
	/// <param name="count">Count.</param>
	public void ActivateBonusSpins(int count = 5, decimal betLevel = 0)
	{
		machine.InsertToken(SlotMachine.SpinType.BONUS, betLevel, count);
	}

	/// <summary>
	/// Press Button enables spinning and auto-spinning.  Visual ticking, card draws, etc are called from the button.
	/// </summary>
	public void PlayerPressSpinButton()
	{
		if (IsIdle() || HasOnlyState(State.AUTOSPIN))
		{
			Spin();
		}
	}

	public void PlayerToggleAutospinButton(bool on = true)
	{
		if (on)
		{
			SetState(State.AUTOSPIN);
			Spin();
		}
		else
		{
			ClearState(State.AUTOSPIN);
		}
	}

	/// <summary>
	/// Press Button enables spinning and auto-spinning.  Visual ticking, card draws, etc are called from the button.
	/// </summary>
	void Spin()
	{
		SaveSnapshot();		//Required for High Volume Datapoints

		if (HasState(State.OVERLAY) && HasState(State.AUTOSPIN | State.RESPIN))
		{
			Invoke("Spin", 1);
		}

		// Block if having a state higher than this.
		//  e.g. spinning.
		if ((state & ~(State.AUTOSPIN | State.RESPIN)) > 0)
		{
			return;
		}

		if (machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			PayForToken();
		}
		if (machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			return;
		}

		SetState(State.SPINNING);

		RunOnSpinMiscellany();

		// before running the machine, tell it what the results should be.
		machine.RunMachineReelsSpinning();

		// Just for debugging.
		// This function always runs, even if there's no fixed results.
		if (debugForceFixed)
		{
			// this only has an effect if there is a number inside the array.
			machine.DebugSetFixedSlotResults(debugFixedResults);
		}

		// in case the ruby symbol needs to be rerolled
		// this needs to happen BEFORE SetDebugOverrides()
		// in case debug needs to check for this symbol
		RunRubySystem();
		RunJackpotSystem();

		SetDebugOverrides();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_SpinStarted");
	}

	private void SaveSnapshot()
	{
		cachedCredits = App.Player.credits;
	}

	private void RunOnSpinMiscellany()
	{
		App.Player.LifetimePlays++;

		if (machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			Dictionary<string, object> properties = new Dictionary<string, object>();
			properties.Add ("Amount", 1);
			App.Tracker.track(Events.LOCATION_FREE_SPIN + " " + LevelManager.CurrentLevel.levelName, properties);
		}

		if (machine.spinType == SlotMachine.SpinType.BONUS)
		{
			Dictionary<string, object> properties = new Dictionary<string, object>();
			properties.Add ("Amount", 1);
			App.Tracker.track(Events.LOCATION_BONUS_SPIN + " " + LevelManager.CurrentLevel.levelName, properties);
		}

		if (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
		{
			App.Tracker.track(Events.PLAY_LANDSCAPE, "Amount", 1);
		}
		else 
		{
			App.Tracker.track(Events.PLAY_PORTRAIT, "Amount", 1);
		}

		try
		{
			if (!(App.Player.isNew))
				firstSpinEver = false;
			
			if (firstSpinEver == true)
			{
				Dictionary<string, object> propFTUX = new Dictionary<string, object>();
				propFTUX.Add("First Time User", firstSpinEver.ToString().ToLower());
				App.Tracker.track(Events.GAME_INITIATED_FTUX, propFTUX);
				firstSpinEver = false;
			}

		}
		catch (Exception e)
		{
			D.LogClientError("Error while FTUX tracking in ReelsManager.Spin()");
			Debug.LogException(e);
		}
			
			
		
		PlayerProperties pps = App.Player.Properties;
		pps.TotalSpins += 1;
		if (machine.NextToken() == SlotMachine.SpinType.NORMAL)
		{
			decimal oldAveragedPercent = pps.AverageNormalizedBet * pps.PaidSpins;
			decimal newPercent = machine.currentPlayPrice / (App.Player.credits + machine.currentPlayPrice);
			pps.PaidSpins += 1;
			pps.TotalSpent += machine.currentPlayPrice;
			pps.AverageNormalizedBet = (oldAveragedPercent + newPercent) / pps.PaidSpins;
		}		
		
		isAutoSpinning = HasState (State.AUTOSPIN);
	}

	private void RunRubySystem()
	{
		// Ruby exp bonus symbol
		if (Economy.rubySymbolsPerSpinPercent == 0 || machine.spinType != SlotMachine.SpinType.NORMAL || machine.lineLevelSelection < machine.numberOfLines)
		{
			return;
		}
		// -1 because of the 0-99 from getting 100
		if (RandomSet.singleInRange(0, 99) < Economy.rubySymbolsPerSpinPercent)
		{
			machine.AddGameFeatureSymbol(SlotMachine.SYMBOL_XP);
		}
	}
	private void CheckRubySystem()
	{
		if (machine.numRubySymbols > 0 && Economy.rubySymbolsPerSpinPercent > 0)
		{
			decimal xp = Math.Round(Math.Max(machine.numRubySymbols * Economy.rubyPerSymbol / betLevelSelection * machine.spinBetLevel, 1));
			PlayerScore.Instance.AddExp(xp);
		}
	}

	private void RunKeySystem()
	{
		if (!hasKeys || machine.spinType != SlotMachine.SpinType.NORMAL)
		{
			return;
		}

		// if zero, dynamically find this.
		if (keyLevelRequirement == 0)
		{
			if (FeatureLocker.Instance == null)
			{
				return;
			}

			FeatureLocker.LockedFeature feature = FeatureLocker.Instance.GetFeatureFromName("KEYS");
			if (feature == null)
			{
				return;
			}
			else
			{
				keyLevelRequirement = feature.unlockLevel;
			}
		}

		if (App.Player.level >= keyLevelRequirement)
		{
			decimal reward = Math.Min(machine.currentPlayPrice / (HighRollerManager.isEnabled ? 10 : 1), Economy.xpNeeded * Economy.xpThrottle);
			if (UnityEngine.Random.Range(0, 1000) < reward * (decimal)Economy.keyDropRate * 1000 / Economy.xpNeeded)
			{
				App.Player.Properties.keys = App.Player.Properties.keys + 1;
				MonoSingleton<GameControlUI>.Instance.ShowFreeKeyEarnedWindow();
			}

		}
	}

	/// <summary>
	/// Pays for token - either the default bet amount, or the live bet amount
	/// </summary>
	private bool PayForToken()
	{
		if (Game.tournamentMode)
		{
			int numRequired = Game.tournamentSpins - machine.GetTokenCount(SlotMachine.SpinType.TOURNAMENT);
			machine.InsertToken(SlotMachine.SpinType.TOURNAMENT, machine.currentPlayPrice, numRequired);
			return true;
		}

		if (machine.currentPlayPrice > App.Player.credits)
		{
			// try last highest bet again?
			if (!SetHighestAffordableBet())
			{
				// or we're really out of credits.
				// we started prepaying, so don't let it pay negative.
				NotificationCenter.DefaultCenter.PostNotification(this, "ShowOutOfCredits");
				return false;
			}
		}

		PlayerScore.Instance.RemoveCredits(machine.currentPlayPrice);

		// pay for the round
		machine.InsertToken(SlotMachine.SpinType.NORMAL, betLevelSelection, 1);
		MonoSingleton<GameControlUI>.Instance.bettingTipSpinTracker(betLevelSelection);

		//Meter - Star notifications
		CurrencyMode.makeCreditBet(betLevelSelection);
		
		// in case we need to load it up later.
		StoreToken();

		App.Player.SoftSave();

		Dictionary<string, object> properties = new Dictionary<string, object>();
		properties.Add ("Amount", machine.currentPlayPrice.ToString());
		App.Tracker.track(Events.SPIN_SPEND + " " + LevelManager.CurrentLevel.levelName, properties);

		Dictionary<string, object> properties2 = new Dictionary<string, object>();
		properties2.Add ("Amount", 1);
		App.Tracker.track(Events.LOCATION_SPIN + " " + LevelManager.CurrentLevel.levelName, properties2);

		decimal xpReward = machine.currentPlayPrice;
		if (HighRollerManager.isEnabled)
		{
			xpReward /= 10;
		}

		PlayerScore.Instance.AddExp(xpReward);
		
		// add xp to this machine
		MachineLeveling script = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling) as MachineLeveling;
		if (script)
		{
			script.addMachineXP(Game.levelName, (int)Math.Min(xpReward, (decimal)int.MaxValue));
		}
		
		
		return true;
	}

	private void onMachineLeveling(Component comp)
	{
		MachineLeveling script = comp as MachineLeveling;
		
		decimal xpReward = machine.currentPlayPrice;
		if (HighRollerManager.isEnabled)
		{
			xpReward /= 10;
		}
		
		if(script)
		{
			script.addMachineXP(Game.levelName, (int)Math.Min(xpReward, (decimal)int.MaxValue));
		}
	}

	private void InitTokenStorageSystem()
	{
		// create unique key
		prefnameBetLevel = machine.type.ToString() + "_" + "betLevel";
		prefnameLineLevel = machine.type.ToString() + "_" + "lineLevel";
		
		// load string values
		string betLevelString = PlayerPrefs.GetString(prefnameBetLevel, string.Empty);
		string lineLevelString = PlayerPrefs.GetString(prefnameLineLevel, string.Empty);
		
		// set back to default if empty
		if (betLevelString == string.Empty || lineLevelString == string.Empty)
		{
			return;
		}
		
		// load the token with saved values
		machine.SetLineLevel(int.Parse(lineLevelString));
		machine.InsertToken(SlotMachine.SpinType.NORMAL, decimal.Parse(betLevelString), 1);
	}

	private void StoreToken()
	{
		PlayerPrefs.SetString(prefnameBetLevel, betLevelSelection.ToString());
		PlayerPrefs.SetString(prefnameLineLevel, machine.lineLevelSelection.ToString());
	}

	private void RemoveStoredToken()
	{
		PlayerPrefs.SetString(prefnameBetLevel, string.Empty);
		PlayerPrefs.SetString(prefnameLineLevel, string.Empty);
	}

	/// <summary>
	/// Might want to make this a delegate function that publishers can override.
	/// Otherwise, this can be gutted and removed.
	/// </summary>
	void SetDebugOverrides()
	{
		if (debugForceMinigame)
		{
			machine.AddMinigameScatter();
		}
		if (debugForceFreespin)
		{
			machine.AddFreespinScatter();
		}
		if (debugForceScatter)
		{
			machine.AddScatter();
		}
		if (debugForceWildCount > 0)
		{
			machine.SetWildCount(debugForceWildCount);
		}

		if (debugShowAllSymbols)
		{
			int symCount = 0;
			List<string> currentMachineSymbols = new List<string>(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.allSymbols);

			currentMachineSymbols.Sort();
			if (currentMachineSymbols.Contains("ky") && !hasKeys)
			{
				currentMachineSymbols.Remove("ky");
			}

			if (currentMachineSymbols.Contains("pu"))
			{
				currentMachineSymbols.Remove("pu");
			}

			if (currentMachineSymbols.Contains("xp") && Economy.rubySymbolsPerSpinPercent == 0)
			{
				currentMachineSymbols.Remove("xp");
			}

			if (currentMachineSymbols.Contains("bi") && !hasBibleJackpot)
			{
				currentMachineSymbols.Remove("bi");
			}
				
			for (int r = 0; r < machine.numberOfRows; r++)
			{
				for (int c = 0; c < machine.numberOfReels; c++)
				{
					if (symCount < currentMachineSymbols.Count)
					{
						machine.SetSymbol(c, r, currentMachineSymbols[symCount]);
					}
					else
					{
						machine.SetSymbol(c, r, (symCount % 2 != 0) ? currentMachineSymbols[0] : currentMachineSymbols[1]);
					}
					symCount++;
				}
			}
		}

		if (debugForceMinigame || debugForceFreespin || debugForceScatter || debugForceWildCount > 0 || debugForceFixed)
		{
			machine.Tally();
		}		
	}

	/// <summary>
	/// Reels have all stopped spinning.  Can play winning anims now
	/// </summary>
	public void ReelsStopped()
	{
		// indicates the engine can start or check a win animation.
		machine.RunMachineReelsStopped();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_Postspin");
	}

	/// <summary>
	/// Special Symbols... hold my beer.
	/// </summary>
	public void PostspinFinished()
	{
		// only if we're only in a spinning state.
		if (HasState(State.SPINNING) == false)
		{
			return;
		}

		SetState(State.REDEEMING);
		ClearState(State.SPINNING);

		if (increaseMultiplierByVideoReward)
		{
			machine.IncreaseMultiplier(videoRewardMultiplier);
			increaseMultiplierByVideoReward = false;
			videoRewardMultiplier = 1;
		}

		machine.RunMachinePayout();

		if (machine.spinType == SlotMachine.SpinType.TOURNAMENT)
		{
			Game.tournamentPlayer.score += machine.finalCreditPayout;

			Game.playedTournamentSpin();
		}
		else if (machine.finalCreditPayout > 0)
		{
			PlayerScore.Instance.AddCredits(machine.finalCreditPayout, 0f, postNotification:(!MonoSingleton<GameControlUI>.Instance.WaitForCoinsToUpdateStats));
			if (MonoSingleton<GameControlUI>.Instance.WaitForCoinsToUpdateStats && MonoSingleton<GameControlUI>.Instance.scoreParticle != null)
			{
				MonoSingleton<GameControlUI>.Instance.scoreParticle.Play();
			}
		}

		if (BYOCTournamentManager.Instance != null)
		{
			// if the bonus token is inserted, this call should not trigger.
			BYOCTournamentManager.Instance.playRound(
				(machine.spinType == SlotMachine.SpinType.NORMAL) ? machine.currentPlayPrice : 0,
				machine.finalCreditPayout
			);
		}

		// wait until the token is paid out
		if (machine.spinType == SlotMachine.SpinType.NORMAL)
		{
			RemoveStoredToken();
		}

		App.Player.SoftSave();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_SpinEnded");

		RunKeySystem();
		CheckRubySystem();
		CheckJackpotSystem();

		RunDoubleUpSystem();

		if (machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			// check for level up.. but also bonus spin win..
			PlayerScore.Instance.CheckForLevelUp();
		}

		RunEndOfSpinMiscellany();

		ClearState(State.RESPIN);

		// if the next token is a freespin, we should go into a freespin state.
		// if not, the reel manager will catch the token on Spin() trigger
		if (machine.NextToken() == SlotMachine.SpinType.FREESPIN && machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			SetState(State.RESPIN);
		}

		// set respin flag, since auto-spin must wait until respin token is gobbled
		if (machine.NextToken() == SlotMachine.SpinType.RESPIN)
		{
			SetState(State.RESPIN);
		}

		if (HasState(State.AUTOSPIN | State.RESPIN) && machine.freespinFeatureTriggered == false)
		{
			float frequency = 0.8f;
			// nudging indicates that auto-spin is on too,
			// so they need to cancel each other
			if (machine.nudging && machine.finalCreditPayout > 0)
			{
				frequency = 1.2f;
			}

			Invoke("Spin", frequency);
		}

		ClearState(State.REDEEMING);
	}

	private void RunEndOfSpinMiscellany()
	{
		// call dailygoal tracking here, so it is following the change to the machine's currentPlayPrice
		Dictionary<string, object> parameters = new Dictionary<string, object>
		{
			{ "machine", LevelManager.CurrentLevel.levelName },
			{ "machine_diff", LevelManager.CurrentLevel.levelName },
		};
		
		DailyGoalsManager.sendEvent(GoalType.Play, 6, 1, parameters: parameters);

		// Daily challenges
		AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Bonus_Farming_Rollback);

		if(machine.spinBetLevel < AdsNonBuyerScore.Instance.CurrentBet)
		{
			AdsNonBuyerScore.Instance.CurrentBet = machine.spinBetLevel;
			AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Decreasing_Bet);
		}

		if(machine.spinBetLevel > AdsNonBuyerScore.Instance.CurrentBet)
		{
			AdsNonBuyerScore.Instance.CurrentBet = machine.spinBetLevel;
			AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Bonus_Farming_Rollback);
		}

		if(Economy.getBetCount() >= 1 && machine.spinBetLevel >= Economy.getBet(Economy.getBetCount()-1))
		{
			DailyGoalsManager.sendEvent(GoalType.Get, 10, 1);
		}

		DailyGoalsManager.sendEvent(GoalType.Get, 2, machine.currentPlayPrice);

		if(machine.sampleMG_Spins == 10)
		{
			AchievementsManager.UnlockAchievement (AchievementsManager.SLOTS_10_SPINS);
		}

		if (machine.spinType != SlotMachine.SpinType.TOURNAMENT)
		{
			Dictionary<string, object> properties = new Dictionary<string, object>();
			properties.Add ("Amount", (Math.Min(machine.finalCreditPayout, (decimal)int.MaxValue)).ToString());

			string spinEvent = (machine.spinType == SlotMachine.SpinType.FREESPIN ? Events.FREE_SPIN_WIN : Events.SPIN_WIN) + " " + LevelManager.CurrentLevel.levelName;

			App.Tracker.track (spinEvent, properties);
		}

		if(QueensFavorManager.Instance!=null && machine.spinType != SlotMachine.SpinType.TOURNAMENT)
		{
			QueensFavorManager.Instance.addWinnings(machine.finalCreditPayout, machine.NextToken() == SlotMachine.SpinType.NONE);
		}

		if (machine.finalCreditPayout > 0)
		{
			DailyGoalsManager.sendEvent(GoalType.Get, 8, machine.finalCreditPayout);
			App.Player.Properties.AddWinningToMachine(LevelManager.currentLevelName, machine.finalCreditPayout);
		}
		else
		{
			MonoSingleton<GameControlUI>.Instance.showBettingTip();

			float delay = 0;
			if(WaitForLevelUp)
				delay = 0.99f;
			
			StartCoroutine(showAds(delay));
		}

		if (machine.spinType == SlotMachine.SpinType.NORMAL &&
			!SlotsRNGGod.precogActive &&
			!machine.anyFeatureHit &&
			machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			SlotsRNGGod.advancePrecog();
		}

		if(SlotsRNGGod.precogActive)
		{
			if(machine.anyFeatureHit || machine.dalneVex)
				SlotsRNGGod.resetPrecog();
		}

		spinsRemainingForVideoAds--;

		PlayerProperties pps = App.Player.Properties;
		if (machine.freespinFeatureTriggered) 
			pps.FreespinFeatureHits += 1;
		if (machine.dalneVex) 
			pps.BigWins += 1;
		if(machine.jackpotHit)
			pps.JackpotWins+=1;
		
		if(machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			pps.FreespinWon += machine.finalCreditPayout;
		}
		if (machine.spinType == SlotMachine.SpinType.RESPIN)
		{
			// Werewolf's respins are the same as a freespin
			if (machine.type == SlotMachine.MachineType.Werewolf || machine.type == SlotMachine.MachineType.Werewolf2)
			{
				pps.FreespinWon += machine.finalCreditPayout;
			}
		}
		
		pps.TotalWon += machine.finalCreditPayout;

		TrackSpinComplete ();
	}

	private void TrackSpinComplete() 
	{
		var properties = new Dictionary<string, object>
		{
			{ "machine", Game.levelName },
			{ "machine_type", machine.type.ToString() },
			{ "balance_before_spin", cachedCredits },
			{ "bet", machine.currentPlayPrice },
		};

		MachineLeveling script = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, null) as MachineLeveling;
		if (script != null)
		{
			properties.Add ("machine_level", script.getMachineLevel (Game.levelName));
		}

		properties.Add("amount_won", machine.finalCreditPayout);
		properties.Add ("overall_rtp", machine.currentPlayPrice > 0 ? machine.finalCreditPayout / machine.currentPlayPrice : 0);
		properties.Add ("normalized_bet", cachedCredits > 0 ? machine.currentPlayPrice / cachedCredits : 0);
		properties.Add ("auto_spin", isAutoSpinning);

		properties.Add ("dalnevex", machine.dalneVex);
		properties.Add ("Feature Hit", machine.freespinFeatureTriggered);
		properties.Add ("Jackpot Win", machine.jackpotHit);
		properties.Add ("freespin_indicator", machine.spinType != SlotMachine.SpinType.NORMAL);
		properties.Add ("High Roller", HighRollerManager.isEnabled);
		properties.Add ("Time Stamp", DateTime.UtcNow.ToString());
		properties.Add ("Free Preview Mode", MachineNewTemporaryUnlock.isNewTemporaryUnlocked(Game.levelName).ToString());
		properties.Add ("VIP Early Access", MachineVIPEarlyUnlock.isVIPEarlyUnlocked(Game.levelName).ToString());

		App.Tracker.track ("Spin Complete", properties, includeCrossAppState:true);
	}

	public static bool
		WaitForLevelUp
	{
		get;
		set;
	}

	/// <summary>
	/// Gives a delay to allow visuals for the winnings to finish before the pop up appears
	/// </summary>
	/// <returns>The ads.</returns>
	private IEnumerator showAds(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(AdsWrapper.HackVideoAds || (showVideoAdPopup() && AdsWrapper.VideoRewardsAvailable()))
		{
			AdsWrapper.ShowVideoPopup = false;
			AdsWrapper.RewardedVideosCallback = videoReward;
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(128, true);
		}
		else
		{
			// try to show ads, if it cant show one it will just do nothing
			AdsWrapper.ShowIngameInterstitial();
		}
	}

	static bool increaseMultiplierByVideoReward = false;
	static decimal videoRewardMultiplier = 1;
	private void videoReward()
	{
		increaseMultiplierByVideoReward = true;
		videoRewardMultiplier = 2;
		
		if(!AdsWrapper.FTUXWatchingVideoApplied)
			AdsWrapper.ReadyToGuaranteeAWin = true;
		if(AdsWrapper.HackVideoAds)
		{
			// try to load the video as much in advance as possible so it will be available when the player wants it
			// if it is already loaded nothing happens
			AppLovinWrapper.LoadNextVideo();
		}
	}

	static int spinsRemainingForVideoAds = 10;// don't count spins that we guarantee to lose ($1:10) or we aren't able to guaranteeAWin (free coins or 2015:eoy:free dragon extra coins)
	const int LevelForFirstPrompt = 6;
	private bool showVideoAdPopup()
	{

		bool tooEarlyFTUX = (SlotsRNGGod.recentPurchaseSpins == 0 && SlotsRNGGod.earlySessionSpins == 0) &&
			         (App.Player.level > SlotsRNGGod.maxFTUXLevel) && AdsWrapper.ShowVideoPopup;
		bool tooLowLevel = SlotsApp.getGame() == GlobalGameNames.GameNames.Sizzling_777 ? (App.Player.level >= 8) : (App.Player.level >= LevelForFirstPrompt);
		bool endOfChain = machine.NextToken() <= SlotMachine.SpinType.NORMAL;

		return tooEarlyFTUX && spinsRemainingForVideoAds <= 0 && tooLowLevel && endOfChain;
	}

	private void RunJackpotSystem()
	{
		machine.jackpotHit = false;

		if (!Game.progressiveJackPot || hasBibleJackpot)
		{
			return;
		}

		if (SlotMachine.EasyJackpotHack)
		{
			machine.AddJackpotSymbols(machine.numberOfReels);
			return;
		}

		// do not roll for jackpots during free spins
		if (machine.spinType != SlotMachine.SpinType.NORMAL)
			return;

		// turn off jackpots completely for lower bet levels
		if (Economy.getJackpotMultiplierForBetLevel(machine.spinBetLevel) == 0)
			return;

		int randomValue = RandomSet.singleInRange(0, 10000000);
		if (debugForceJackpot)
		{
			randomValue = 10000000;
		}

		// reels shouldn't be zero, unless they're using the prize wheel
		int reels = machine.numberOfReels;

		int timedsaleBonus = TimedSalesHandler.Instance.IsTimedSaleActive(SaleType.TimedSale7_2xChanceToWinJackpot) ? 1 : 0;

		if (randomValue >= 10000000-timedsaleBonus)
		{
			machine.AddJackpotSymbols(reels);
		}
		else if (randomValue > 9999000)
		{
			machine.AddJackpotSymbols(reels-1);
		}
		else if (randomValue > 9970000)
		{
			machine.AddJackpotSymbols(reels-2);
		}
		else if (randomValue > 9900000)
		{
			machine.AddJackpotSymbols(Math.Max(reels-3, 1));
		}
		else if (randomValue > 9000000)
		{
			machine.AddJackpotSymbols(Math.Max(reels-4, 1));
		}
	}

	private void CheckJackpotSystem()
	{
		if (SlotMachine.EasyJackpotHack || (machine.jackpotHit && Game.progressiveJackPot && (machine.spinType == SlotMachine.SpinType.NORMAL || machine.spinType == SlotMachine.SpinType.RESPIN || machine.spinType == SlotMachine.SpinType.FREESPIN)))
		{
			if (Game.jackpot == null)
			{
				// create fake if none
				ProgressiveJackpot jp = JackPots.GetJackpotFromLevelName(LevelManager.CurrentLevel.levelName);
				if (jp == null)
				{
					jp = new ProgressiveJackpot(0);
				}

				Game.jackpot = jp;
				Game.jackpot.DataReady();
			}

			// the prize effect has to be synced with the music too
			// the game always pauses the music while this particular window is on screen
			ConnectionlessPopupManager.EnableWindow<JackPotWinEffect>(128, true);
			
			PlayerScore.Instance.AddCredits(Game.jackpot.TotalValue, 0f, postNotification:false);

			Game.jackpot.ClaimJackpot();
		}
	}

	private void RunDoubleUpSystem()
	{
		if (machine.spinType == SlotMachine.SpinType.NORMAL)
		{
			Game.DubZilch.last_awarded_amount = machine.finalCreditPayout;
		}
		else if (machine.spinType == SlotMachine.SpinType.RESPIN || machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			Game.DubZilch.last_awarded_amount += machine.finalCreditPayout;
		}
		else
		{
			Game.DubZilch.last_awarded_amount = 0;
		}
	}

	public void SetBetLevel(decimal lev)
	{
		if (betSelectionLocked)
		{
			return;
		}

		AdsNonBuyerScore.Instance.CurrentBet = this.betLevelSelection;
		betLevelSelection = lev;

		if (MonoSingleton<GameControlUI>.Instance != null)
		{
			MonoSingleton<GameControlUI>.Instance.bettingTipCheck(lev);
		}

		// this won't exist in every game
		if (MonoSingleton<TotalBetLabel>.Instance != null)
		{
			MonoSingleton<TotalBetLabel>.Instance.UpdateTotalBet ();
		}

		// this isn't used in all games
		if (BetPopupList.Instance != null)
		{
			BetPopupList.Instance.SetText();
		}

		if (MonoSingleton<LinesButton>.Instance != null)
		{
			MonoSingleton<LinesButton>.Instance.UpdateLinesLabel();
		}
	}

	public void SetMaxBetLevel()
	{
		Economy.recalcPercentageBets();
		SetBetLevel(Economy.getBet(Economy.getBetCount() - 1));
	}

	public bool SetHighestAffordableBet()
	{
		if (betSelectionLocked)		//prevents BetLocking from getting stuck.
		{
			return false;
		}
		Economy.recalcPercentageBets();

		int counter = Economy.getBetCount() - 1;
		while (machine.PlayPriceForBetLevel(Economy.getBet(counter)) > App.Player.credits)
		{
			counter--;
			if (counter < 0) return false;
		}
		SetBetLevel(Economy.getBet(counter));
		return true;
	}

	public void DoubleBetLevel()
	{
		SetBetLevel(Math.Min(betLevelSelection * 2, Economy.getBet(Economy.getBetCount() - 1)));
	}

	public void IncrementBet()
	{
		Economy.recalcPercentageBets();

		for(int i = 0; i < Economy.getBetCount(); i ++)
		{
			decimal temp = Economy.getBet(i);

			if(temp > betLevelSelection)
			{
				SetBetLevel(temp);
				return;
			}
		}
		SetBetLevel(Economy.getBet(0));
	}

	public void DecrementBet()
	{
		Economy.recalcPercentageBets();

		for(int i = Economy.getBetCount() - 1; i >= 0; i --)
		{
			decimal temp = Economy.getBet(i);

			if(temp < betLevelSelection)
			{
				SetBetLevel(temp);
				return;
			}
		}
		SetBetLevel(Economy.getBet(Economy.getBetCount() - 1));
	}

	public void SetBetLevelFromMode()
	{
		if (SlotsApp.GetUmbrellaGame () == UmbrellaGames.GameNames.Serenity) 
		{
			SetPercentBetLevel (0.1m);			// Always set it to 10%
		} 
		else if (SlotsApp.GetUmbrellaGame () == UmbrellaGames.GameNames.SwingTime) 
		{
			SetPercentBetLevel (0.05m);		// Always set it to 5%

			// For these patrons, use previous bet if indeed less than at least 4 bet size below max
			if (betLevelSelection > Economy.getBet (Economy.getBetCount () - 4)) 
			{
				SetBetLevel (Economy.getBet (Economy.getBetCount () - 4));
			}
		} 
		else 
		{
			decimal newBetLevel;

			decimal betMode = CurrencyMode.getCreditBetMode();
			decimal fallbackBet;
			decimal maxBet;

			fallbackBet = betMode;
			maxBet = fallbackBet;
			if (Economy.getBetCount () < 1)
				return;

			// some games use live percentages, where the last bet level can't be reached on smaller credit amounts
			// for testing machines under 100 credits, use the old bet limits
			if (!Economy.usingPercentageBets) {
				maxBet = Math.Min (maxBet, Economy.getBet (Economy.getBetCount () - 1));
			}

			// Need to start at the high end of bet values
			// In order to avoid negative values, use the first bet as the default
			for (int i = Economy.getBetCount () - 1; i >= 0; i--) {
				decimal tempBet = Economy.getBet (i);
				if (tempBet > betMode) {
					maxBet = tempBet;
				}
			}


			newBetLevel = maxBet;

			SetBetLevel (newBetLevel);
		}
	}

	public void SetPercentBetLevel(decimal percent)
	{
		decimal checkMaxBet = App.Player.credits * percent;		// percentage of total credit player have
		decimal tmpBetLevel = Economy.getBet (0);				// Minimum possible bet
		for (int i = 0; i < Economy.getBetCount () && machine.PlayPriceForBetLevel(Economy.getBet(i)) <= checkMaxBet; i++) 
		{
			tmpBetLevel = Economy.getBet (i);					// Use last bet level under checkMaxBet
		}
		SetBetLevel (tmpBetLevel);
	}

	// the player is able to make bet changes in between spins, but should lock it during the spin
	// so the macine knows the right bet amount
	public void LockBetSelection()
	{
		betSelectionLocked = true;
	}

	public void UnlockBetSelection()
	{
		betSelectionLocked = false;
	}

	/// <summary>
	/// Debug function to run a row of spins and output results to the console
	/// </summary>
	public void SampleSpins(int count)
	{
		SetState(State.SPINNING);

		while (count > 0 || machine.NextToken() != SlotMachine.SpinType.NONE)
		{
			if (machine.NextToken() == SlotMachine.SpinType.NONE)
			{
				machine.InsertToken(SlotMachine.SpinType.NORMAL, betLevelSelection, 1);
				count--;
			}

			machine.RunMachineReelsSpinning();
			machine.RunMachineReelsStopped();

			// if an overlay hit, default to matching just to add strain to the cpu
			if (machine.minigameFeatureTriggered)
			{
				switch (LevelManager.CurrentLevel.miniGame)
				{
				case LevelManager.MiniGame.None:
					break;
				case LevelManager.MiniGame.Catch:
					machine.minigameCreditValue = CatchManager.sampleGame();
					break;
				case LevelManager.MiniGame.Hunt:
					machine.minigameCreditValue = HuntManager.sampleGame();
					break;
				case LevelManager.MiniGame.Luck:
					machine.minigameCreditValue = PressLuckManager.sampleGame();
					break;
				case LevelManager.MiniGame.Match:
					machine.minigameCreditValue = MatchManager.sampleGame();
					break;
				case LevelManager.MiniGame.Tap:
					machine.minigameCreditValue = TapManager.sampleGame();
					break;
				case LevelManager.MiniGame.Wheel:
					machine.minigameCreditValue = WheelManager.sampleGame();
					break;
				default:
					machine.minigameCreditValue = MatchManager.sampleGame();
					break;
				}
			}

			machine.RunMachinePayout();
		}

		machine.PrintSampling();

		ClearState(State.SPINNING);
	}

	public GameEvent currentGameEvent { get; private set; }

	public void ActivateGameEvent (GameEvent ge)
	{
		if (currentGameEvent != null || ge == null)
		{
			return;
		}

		currentGameEvent = ge;
	}

	public void DeactivateGameEvent()
	{
		currentGameEvent = null;
	}

	private string hardCurrencyId = "Tickets";
	private string spinCurrencyId = "Play Credits";
	private string scoreCurrencyId = "Winnings";
	private string dalnevexCurrencyId = "Big Wins ";
	private Dictionary<string, decimal> gameEventDeltas = new Dictionary<string, decimal>();

	public decimal GetGameEventHardCurrency()
	{
		if (currentGameEvent == null)
		{
			return 0;
		}
		return currentGameEvent.softCurrencies[hardCurrencyId];
	}

	public decimal GetGameEventSpinCurrency()
	{
		if (currentGameEvent == null)
		{
			return 0;
		}
		return currentGameEvent.softCurrencies[spinCurrencyId];
	}

	public decimal GetGameEventScore()
	{
		if (currentGameEvent == null)
		{
			return 0;
		}

		if (currentGameEvent.type == GameEvent.Type.WinningsTarget)
		{
			return currentGameEvent.softCurrencies[scoreCurrencyId];
		}
		else if (currentGameEvent.type == GameEvent.Type.BigWins)
		{
			return currentGameEvent.softCurrencies[dalnevexCurrencyId + currentGameEvent.rewards[0].name];
		}
		else
		{
			return 0;
		}
	}

	public void PlayerPressEventSpinButton()
	{
		if (IsIdle() || HasOnlyState(State.AUTOSPIN))
		{
			EventSpin();
		}
	}

	/// <summary>
	/// Press Button enables spinning and auto-spinning.  Visual ticking, card draws, etc are called from the button.
	/// </summary>
	void EventSpin()
	{
		if (currentGameEvent == null)
		{
			return;
		}

		if (HasState(State.OVERLAY) && HasState(State.AUTOSPIN | State.RESPIN))
		{
			Invoke("EventSpin", 1);
		}

		// Block if having a state higher than this.
		//  e.g. spinning.
		if ((state & ~(State.AUTOSPIN | State.RESPIN)) > 0)
		{
			return;
		}

		if (machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			EventPayForToken();
		}
		if (machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			return;
		}

		SetState(State.SPINNING);
		machine.RunMachineReelsSpinning();

		SetDebugOverrides();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_EventSpinStarted");
	}

	/// <summary>
	/// Pays for token - either the default bet amount, or the live bet amount
	/// </summary>
	private bool EventPayForToken()
	{
		if (currentGameEvent == null)
		{
			return false;
		}

		if (currentGameEvent.softCurrencies[spinCurrencyId] < betLevelSelection)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "ShowOutOfEventCredits");
			return false;
		}

		gameEventDeltas.Add(spinCurrencyId, -betLevelSelection);

		machine.InsertToken(SlotMachine.SpinType.NORMAL, Math.Truncate(betLevelSelection * currentGameEvent.getBet() / machine.betBaseMult), 1);

		return true;
	}

	/// <summary>
	/// Reels have all stopped spinning.  Can play winning anims now
	/// </summary>
	public void EventReelsStopped()
	{
		machine.RunMachineReelsStopped();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_EventPostspin");
	}

	/// <summary>
	/// Special Symbols... hold my beer.
	/// </summary>
	public void EventPostspinFinished()
	{
		// only if we're only in a spinning state.
		if (HasState(State.SPINNING) == false)
		{
			return;
		}

		SetState(State.REDEEMING);
		ClearState(State.SPINNING);

		machine.RunMachinePayout();

		if (machine.finalCreditPayout > 0)
		{
			if (currentGameEvent.type == GameEvent.Type.WinningsTarget)
			{
				gameEventDeltas.Add(scoreCurrencyId, machine.finalCreditPayout);
			}
			else if (currentGameEvent.type == GameEvent.Type.BigWins)
			{
				for (int i = currentGameEvent.rewards.Count - 1; i >= 0; i--)
				{
					if (currentGameEvent.rewards[i].completion == GameEventReward.Completion.InProgress &&
						machine.finalCreditPayout >= currentGameEvent.rewards[i].extraParam)
					{
						gameEventDeltas.Add(dalnevexCurrencyId + currentGameEvent.rewards[i].name, 1);
						break;
					}
				}
			}
		}

		currentGameEvent.playRound(gameEventDeltas);
		gameEventDeltas.Clear();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_EventSpinEnded");

		ClearState(State.RESPIN);

		// if the next token is a freespin, we should go into a freespin state.
		// if not, the reel manager will catch the token on Spin() trigger
		if (machine.NextToken() == SlotMachine.SpinType.FREESPIN && machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			SetState(State.RESPIN);
		}

		// set respin flag, since auto-spin must wait until respin token is gobbled
		if (machine.NextToken() == SlotMachine.SpinType.RESPIN)
		{
			SetState(State.RESPIN);
		}

		if (HasState(State.AUTOSPIN | State.RESPIN) && machine.freespinFeatureTriggered == false)
		{
			Invoke("EventSpin", 0.8f);
		}

		ClearState(State.REDEEMING);
	}
}
