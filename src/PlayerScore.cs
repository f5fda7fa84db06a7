using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerScore : MonoBehaviour {
  private const int MAX_COUNT_TIME = 4;   // minimum seconds to count up

/// BEGIN -- timer used to slow down level up of EXP to display it in more simple steps...
  private decimal updateExpSpeed = 2;  // initial reset time to count up, don't change it
  public decimal decimalDivider = 10;
/// END ----------------------------------------------------------------------------------

  private static PlayerScore _instance = null; // static reference to self

  private static decimal displayCredits;
  private bool displayCreditsPaused = false;  // prevent numbers from increasing after achievement

	private bool ftuxOutOfCredits = true;

  private decimal displayExp = 0;

  public bool spinOnMaxBet = false;

  public bool useDecimals = false;
  public bool forceFastExp = false;

  private bool checkForLevelUp = false;

  public static bool NewBetIsAvailable = false;
  public GameObject newBetShine = null;

	public bool usingCollectIncrease = false;

	private float timeUntilCountUpComplete;

  public static PlayerScore Instance {
    get {
      if (_instance == null) {
        _instance = (PlayerScore) FindObjectOfType(typeof(PlayerScore));
        if (_instance == null) {
          Debug.LogError("No PlayerScore present in " + Application.loadedLevelName);
        }
      }
      return _instance; 
    }
  }

	// Common code used by various scripts to determine if consolodation dialog should be presented
	public bool isLevelingUp {
		get {
			return checkForLevelUp;
		}
	}
	
	public void Awake() {
		//Queen's Favor Notification
		NotificationCenter.DefaultCenter.AddObserver(this, "OnCollectBonus");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnCollectMegaBonus");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
		NotificationCenter.DefaultCenter.AddObserver(this, "FirstCoinHasReachedDestination");
		if (!_instance) {
			_instance = this;
		}
	}

	private string localizedNextLevel = "Next Level:";
	
	public void Start() {
		ClearNewBetAvailable();
		displayExp = App.Player.experience - 0.01m;    // start the bar up a little just for animation purpose

		if (GameControlUI.Instance != null) {
			StartCoroutine (UpdateExperienceUI (0f));
		}
		localizedNextLevel = Localization.Localize("Next Level:");
		// Update the text display now that we have been initialized.
		UpdateCreditsTextNow();
	}
	
	public void Update() {
		if ( Application.isEditor && Input.GetKeyDown( KeyCode.V ) ) {
			// Stack Animations
			GameControlUI.Instance.coinStacks.PlayStackAnimation( Random.Range( 5, 50000 ) );	
		}
	}
	
	public decimal GetBetFromPercentage(decimal percent, decimal minCreds, decimal maxCreds) {
		decimal credits = System.Math.Max(System.Math.Min(App.Player.credits,maxCreds),minCreds);
		decimal realBaseMult = (decimal)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult; // This then may be 10^2 with the BetMultplier = 10
		decimal bet = (credits * percent / realBaseMult);
		int j = 0;
		while (bet >= 100) {
			bet = bet /10;
			j++;
		}		
		bet = System.Math.Truncate(bet);
		for (; j > 0; j--) {
			bet *= 10;
		}
		return bet;
	}
	

  public static void SetDisplayCredits(decimal amt) { displayCredits = amt; }


  public void AddCredits(decimal num, float updateDelay, bool tournamentMode = false, bool postNotification = true)
  {

    if (tournamentMode)
    {
      Game.tournamentPlayer.score += num;
      return;
    }
    displayCredits = App.Player.credits;
    App.Player.AddCredits(num);
		
#if !UNITY_PS3 && !UNITY_WEBPLAYER && !UNITY_XBOX360 && !UNITY_WII && !UNITY_FLASH
    if (updateDelay>0)
    {
      StartCoroutine(yieldUpdatePlayerWithCredits(num, updateDelay, postNotification));
    }
    else
#endif
    {
      UpdatePlayerWithCredits(num, postNotification);
    }

  }

#if !UNITY_PS3 && !UNITY_WEBPLAYER && !UNITY_XBOX360 && !UNITY_WII && !UNITY_FLASH
  IEnumerator yieldUpdatePlayerWithCredits(decimal num, float updateDelay, bool postNotifcation)
  {
    yield return new WaitForSeconds(updateDelay);
    UpdatePlayerWithCredits(num, postNotifcation);
  }
#endif

  void UpdatePlayerWithCredits(decimal num, bool postNotification)
  {
    if (postNotification)
    {
      NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }
    
    App.Tracker.superProperty(Events.CURRENT_CREDITS, App.Player.credits.ToString());
  }

	public void RemoveCredits (decimal num) {
    App.Player.AddCredits(-num);  
    UpdateCreditsDisplays(false, 0);

		try{
			Dictionary<string,object> props = new Dictionary<string, object>();
			props.Add("Consumable Used", "Credits");
			props.Add("Count", num.ToString());
            App.Tracker.track(Events.CREDITS_VALUE, props);
			App.Tracker.superProperty(Events.CURRENT_CREDITS, App.Player.credits.ToString());
		} catch (System.Exception e) {
			Debug.LogError("Error / Exception while tracking in PlayerScore.RemoveCredits(" + num + ")");
			Debug.LogException(e);
		}
	}
	
	public void SetCredits (decimal num) {
		App.Player.SetCredits(num);
		UpdateCreditsDisplays(false, 0);
	}
	
	public void UpdateCreditsDisplays(bool animated = true, float updateDelay = 0f) {
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		if (App.Player.credits > GameControlUI.Instance.lowCreditsThreshold) {
			GameControlUI.Instance.InvokeCloseCreditsPrompt(2f);
		}
	}

	public void UpdateCreditsTextNow() {
		UpdateCreditsDisplays(false, 0f);
	}

	public void creditsUpdatePause (bool state) {
		displayCreditsPaused = state;
	}
	
	public void creditsUpdateUnpause () {
		creditsUpdatePause (false);
	}
	
	void updateCreditsTextNow () {
	}

	// Apply the Rested bonus
	private decimal ApplyRest(decimal exp) {
		if ( Economy.rubySymbolsPerSpinPercent > 0 ) {
			restedExp = 0; 
		} 
		
		if (restedExp <= 0) {
			return exp;
		}
		
		// The portion of the exp that is Rested is scaled by the multiplier

		if (exp < restedExp) {
			restedExp -= exp;
			exp *= restedMult;
		} else {
			exp += (restedExp * (restedMult - 1));
			restedExp = 0;
		}
		return exp;
	}

	public static decimal restedExp;
	public static decimal restedMult = 2;
	
	public void SetExp(decimal num) {
		displayExp = num;
		if ( Economy.rubySymbolsPerSpinPercent <= 0 ){
      GameControlUI.Instance.expLabel.text = string.Format("{0:F2}%", Mathf.Min(Mathf.Floor(ExperiencePercent() * 10000) / 100, 100));
		} else {
			GameControlUI.Instance.expLabel.text = displayExp.ToString("n0");
		}
	}
	
	public void AddExp (decimal num) {
		// try to throttle the batches
		num = System.Math.Min (num, Economy.xpNeeded * Economy.xpThrottle);
		num = ApplyRest(num);
        if (SpecialsManager.IsActive(SpecialsManager.double_xp)) {
            num *= 2;
        }
        if (SpecialsManager.IsActive(SpecialsManager.triple_xp)) {
            num *= 3;
        }
        if (Game.double_xp_spins > 0) {
            num *= 2;
            Game.double_xp_spins--;
        }
		if(MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale8_2xXP)) {
            num *= 2;
        }
		if ( forceFastExp ) {
			// set the exp to reach near the end before we update it
			// (do this to test level ups, last seen in coin flip when the numbers are off)
			num = (Economy.xpNeeded / 2) + 1;
		} 
		App.Player.experience += num;
		decimal left = App.Player.experience - Economy.xpNeeded;

		if (left >= 0) {
			checkForLevelUp = true;
		}

		StartCoroutine (UpdateExperienceUI (0.8f));
	}

	public void CheckForLevelUp () {
		Player player = App.Player;
		decimal levelLeft = player.experience - Economy.xpNeeded;

		if (levelLeft >= 0) {
			displayExp = 0;
			player.level++;
			SlotsEngine.WaitForLevelUp = true;
			if (FeatureLocker.FeatureExists("SECRET GIFT") && player.level == Economy.nextSecretCreditBonusLevel)
			{
				ConnectionlessPopupManager.EnableWindow<SecretGiftAnimation>(128, true);
			}
			Economy.setLevel(player.level);
			player.experience = System.Math.Min (levelLeft, Economy.xpNeeded - 1 );  //leftover experience spins to new level bar

			if (player.level >= 7) {
				AchievementsManager.UnlockAchievement(AchievementsManager.SLOTS_REACH_LEVEL_7);
			}
			trackLevelUp(Economy.levelCreditBonus * (SpecialsManager.IsActive(SpecialsManager.double_levelup_reward) ? (int)2 : (int)1));
			NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelUp");

			if ( MapHandler.Instance != null ) {
				MapHandler.Instance.QueueShowMap();
			}
			GameControlUI.Instance.ShowLevelUpWindow(MapHandler.Instance == null);
			MonoSingletonSelfGenerating<SaveGameManager>.Instance.showSaveProgressAdvice();

			TryShowNewlyUnlockedMachine();

			TryShowGiftOrTeaser();

			if ( Economy.incMaxBet ) {
				BetPopupList.Instance.UpdateBetPopupChoices( false );
				Instance.SetNewBetAvailable();
			}

			player.SaveState();
			
			StartCoroutine (UpdateExperienceUI (0f));
		}
		checkForLevelUp = false;
	}
	
	/// <summary>
	/// Checks to see if a new game was unlocked, and shows it if so.
	/// </summary>
	private void TryShowNewlyUnlockedMachine() {

		if (Game.tournamentMode || Game.wasPlayingTournamentMode)
		{
			return;
		}

		string gameNameUnlocked = LevelManager.getNewlyUnlockedMachine(App.Player.level);
		if (string.IsNullOrEmpty(gameNameUnlocked))
		{
			return;
		}

		NewMachineUnlockedWindow newMachineUnlocked = ConnectionlessPopupManager.GetWindow<NewMachineUnlockedWindow>();
		if (newMachineUnlocked && newMachineUnlocked.EnabledInThisGame())
		{
			ConnectionlessPopupManager.EnableWindow<NewMachineUnlockedWindow>(OtherWindowsManager.WindowAttributes.DefaultPriorityIndex + 10, true);
			newMachineUnlocked.SetGame(gameNameUnlocked);
		}
	}

	/// <summary>
	/// Teaser for secret gift at 4, actual gift at 5
	/// Note, looks like we no longer have checks for their availability anywhere else,
	/// We're currently just relying on the logic here, so don't remove it.
	/// </summary>
	private void TryShowGiftOrTeaser()
	{
		if(FeatureLocker.FeatureExists("SECRET GIFT") && App.Player.level < 5 && SlotsApp.getGame() != GlobalGameNames.GameNames.INSTA_BINGO) 
		{
			ConnectionlessPopupManager.EnableWindow<SecretGiftTeaser>(OtherWindowsManager.WindowAttributes.DefaultPriorityIndex + 20, true);
        }
	}
	
	public int addBonusIncreaseReward()
	{
		return 0;
	}

	public int addRewardsToPlayer () {
		int bonus = Economy.levelCreditBonus;
		
		if (SpecialsManager.IsActive(SpecialsManager.double_levelup_reward)) bonus *= 2;
		
		App.Player.AddCredits(bonus);

		UnityEngine.Debug.Log("addRewardsToPlayer");
		
		UpdateCreditsDisplays(true, 2.5f);
		return bonus;
	}
	
	public void trackLevelUp(int creditsRewarded) {
		string levelString = App.Player.level.ToString();
		Dictionary<string, object> paramMap = new Dictionary<string,object>();
    	paramMap.Add("Level", levelString);
    	App.Tracker.track(Events.CURRENT_LEVEL, paramMap);
    	App.Tracker.superProperty(Events.CURRENT_LEVEL, levelString);
    	App.Tracker.peopleProperty(Events.CURRENT_LEVEL, levelString);
    	if (App.Player.level == 2) {
    		Dictionary<string, object> p = new Dictionary<string, object>();
    		p.Add("Count", "1");
    	    App.Tracker.track(Events.FTUX_COMPLETED, p);
    	}
    	
		Dictionary<string, object> levelProps = new Dictionary<string, object>();
		levelProps.Add("Amount", creditsRewarded.ToString());
    	App.Tracker.track(Events.LEVELUP_CREDITS, levelProps);
    	
		Dictionary<string, object> levelUpProps = new Dictionary<string, object>();
		levelUpProps.Add("Current Level", App.Player.level);
		App.Tracker.track(Events.LEVEL_UP, levelUpProps, true);
	}

	// Clean up the player stats on logout...	
	public void ResetToDefaultLevel()
	{
		displayExp       = 0;

		StartCoroutine( UpdateExperienceUI( 0 ) );
	
		App.Player.level = 1;
		Economy.setLevel(1);
		App.Player.SetCredits(Economy.initialCredits);
		App.Player.experience = 0;
		App.Player.TotalPurchase = 0;
		// Clean up one-run achievements
		App.Player.PLAYER_STATS.Remove("forcedScatter");
		App.Player.PLAYER_STATS.Remove("forcedMinigame");
		App.Player.PLAYER_STATS.Remove("forcedStairway");
		App.Player.PLAYER_STATS.Remove("forcedDalnevex");
		CurrencyMode.resetData();
 		if (QueensFavorManager.Instance)
 		{
 			QueensFavorManager.Instance.ResetFavor();
 		}
			
		App.Player.SaveState ();
		
		NotificationCenter.DefaultCenter.PostNotification(this,"UpdatePlayerStats");
	}

	// Reset Purchase status
	public void ResetPurchaseStatus()
	{
		App.Player.MaxItemPurchased = " ";
		App.Player.TotalPurchase = 0;
		App.Player.no_ads = 0;
		App.Player.SaveState ();
    }

    public IEnumerator UpdateExperienceUI(float delay)
    {
        yield return new WaitForSeconds(delay);

        GameControlUI.Instance.expSliderEffect.StartEffect();

        updateExpSpeed = System.Math.Max(System.Math.Abs(App.Player.experience - displayExp), 1);
        while (displayExp < App.Player.experience)
        {
            displayExp += (decimal)Time.deltaTime * updateExpSpeed;
			if ( displayExp > App.Player.experience ){
				displayExp = App.Player.experience;
			}
			if (GameControlUI.Instance.expLabel) {
				if ( Economy.rubySymbolsPerSpinPercent <= 0 ){
          GameControlUI.Instance.expLabel.text = string.Format("{0:F2}%", Mathf.Min(Mathf.Floor(ExperiencePercent() * 10000) / 100, 100));
				} else {
					GameControlUI.Instance.expLabel.text = displayExp.ToString("n0");
				}
			}
            if (GameControlUI.Instance.levelLabel) {
                GameControlUI.Instance.levelLabel.text = App.Player.level.ToString("n0");
            }
            if (GameControlUI.Instance.nextLevelLabel) {
                GameControlUI.Instance.nextLevelLabel.text = Economy.xpNeeded.ToString("n0");
            }
            if (GameControlUI.Instance.expSlider) {
                if (App.Player.experience > 0) {
					GameControlUI.Instance.expSlider.sliderValue = Mathf.Max(ExperiencePercent(), 0.01f);
                } else {
					GameControlUI.Instance.expSlider.sliderValue = 0;
                }
			}
            yield return null;
        }
		
		GameControlUI.Instance.expSlider.sliderValue = Mathf.Max(ExperiencePercent(), 0.01f);
		
        GameControlUI.Instance.expSliderEffect.StopEffect();
    }

    public void UpdatePlayerLevelText()
    {
        if (GameControlUI.Instance.levelLabel)
        {
            GameControlUI.Instance.levelLabel.text = App.Player.level.ToString("n0");
        }
        if (GameControlUI.Instance.nextLevelLabel)
        {
            GameControlUI.Instance.nextLevelLabel.text = Economy.xpNeeded.ToString("n0"); 
        }
    }

    public float ExperiencePercent()
    {
        return Mathf.Max((float)(displayExp / Economy.xpNeeded), 0);
    }

    public void OnCollectBonus(Notification notification) { 
        Debug.Log("OnCollectBonus notification");
        int reward = 0;
        object obj;
        if ((obj = notification.data) != null)
        {
            reward = (int)notification.data["amount"];
        }
        else
        {
            reward = Economy.periodicCreditBonus;
        }
        MachineLeveling ml = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, null) as MachineLeveling; 

		if ( ml != null) { 
			reward = ml.getTotalBonus();
			ml.totalBonusCreditsShow = reward;
		}
        Debug.Log("adding bonus credits " + reward);
        AddCredits(reward, 0.6f, false, false);
        restedExp +=  reward ;
             
    }

    public void OnCollectMegaBonus(Notification notification)
    {
        int reward = (int)notification.data["amount"];
        MachineLeveling ml = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, null) as MachineLeveling;

        if (ml != null)
        {
            reward = reward + ml.getTotalExtraBonus();
        }
		if (ml) {
			ml.totalBonusCreditsShow = reward;
		}
            Debug.Log("adding bonus credits " + reward);
            AddCredits(reward, 0.6f, false, true);
			restedExp += reward;
    }

	public void OnStoreClose() {
		UpdateCreditsDisplays(true, 0);
	}

	public void FirstCoinHasReachedDestination() {
		UpdateCreditsDisplays(true, 0);
	}

    public void UpdateCreditsByEvent()
    {
        UpdateCreditsDisplays(true, 0);
    }

    public void SetNewBetAvailable()
    {
        NewBetIsAvailable = true;
        if ( newBetShine ) newBetShine.renderer.enabled = true;
    }

    public void ClearNewBetAvailable()
    {
        NewBetIsAvailable = false;
        if ( newBetShine ) newBetShine.renderer.enabled = false;
    }
}
