/*
 * Runs a spin-limited bonus meter: each credited win fills a level target, and every target
 * reached raises the player level and adds a credit reward for the session. addWinnings drives the
 * state and queues slider stops, and Update animates the slider toward those stops one at a time.
 * When the spin budget runs out, a cycle that gained levels shows the reward window on the next
 * spin-ended notification. A cycle with no gain lowers future targets and starts over. Progress is
 * stored in PlayerPrefs, and the level and reward targets are rebuilt from the player level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class QueensFavorManager : MonoBehaviour
{
	/// <summary>
	/// Constant keys looked up through GetLocalizationKey; each must exist in both dictionaries
	/// below.
	/// </summary>
	public const string Title_Line_01 = "Title_Line_01";
	public const string Title_Line_02 = "Title_Line_02";
	public const string Timed_Sale_Text = "Timed_Sale_Text";

	private const int featureSpinCount = 50;

	public bool debugMsgs = false;

	private static QueensFavorManager _instance;

	public static QueensFavorManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<QueensFavorManager>() as QueensFavorManager;
				
				if (_instance == null)
					return null;
			}
		
			return _instance;
		}
	}
	
	public static bool IsHousePrize
	{
		get
		{
			return SlotsApp.getGame() != GlobalGameNames.GameNames.QueensFavor;
		}
	}
	
	public static Dictionary<string, string> housePrizeKeys = new Dictionary<string, string>()
	{
		{Title_Line_01, "2x_house"},
		{Title_Line_02, "h_prize"},
		{Timed_Sale_Text, "time_sale_9_hp"},
	};
	
	public static Dictionary<string, string> queensFavorKeys = new Dictionary<string, string>()
	{
		{Title_Line_01, "2x_queenss"},
		{Title_Line_02, "favor"},
		{Timed_Sale_Text, "time_sale_9"},
	};
	
	/// <summary>
	/// Picks the house-prize or queen's-favor table by the current game; an unknown key logs an
	/// error and returns "missing".
	/// </summary>
	public static string GetLocalizationKey(string constKey)
	{
		Dictionary<string, string> dict;
		
		if (IsHousePrize)
		{
			dict = QueensFavorManager.housePrizeKeys;
		}
		else
		{
			dict = QueensFavorManager.queensFavorKeys;
		}
		
		if (!dict.ContainsKey(constKey))
		{
			Debug.LogError("Could not find Queens Favor / House Prize localization key for constant key: " + constKey + ". Are you using a const key defined in QueensFavorManager's dictionaries?");
			return "missing";
		}
		
		return dict[constKey];
	}

	/// <summary>
	/// Slider animation state: Update interpolates from animationStartValue toward the head of
	/// sliderValuesQueue over SLIDER_UPDATE_TIME seconds of wall-clock time.
	/// </summary>
	private float animationStartValue; 
	private DateTime animationStartTime;
	private bool animatingSlider = false;
	private static float SLIDER_UPDATE_TIME = 1f;
	private List<float> sliderValuesQueue = new List<float>();
	
	/// <summary>
	/// Level shown on the label; it trails playerLevel until the queued slider animations reach
	/// each full bar.
	/// </summary>
	private int sliderLevel = 1;
	
	private int dataLevel = 0;	// number of levels dealt with, NOT a description of the Queen's Favor!
	/// <summary>
	/// Target for the current level: winningOrigin eased by continuousFail, never below 1.
	/// </summary>
	private decimal winningsNeeded = 0;
	/// <summary>
	/// Cumulative sum of per-level increments up to dataLevel, built by incrementDataLevel.
	/// </summary>
	private decimal winningOrigin = 0;
	private decimal levelCreditReward = 0;
	
	/// <summary>
	/// Count of consecutive cycles that ended with no level gained; reset to 0 by a cycle that
	/// gains levels and rewards.
	/// </summary>
	private int continuousFail = 0;
	
	//queens favor data
	private int playerLevel = 0;
	/// <summary>
	/// Level at the start of the current cycle; gaining levels above it is what earns the reward
	/// screen.
	/// </summary>
	private int startingLevel = 0;
	private int spinsLeft = 0;
	private decimal winnings = 0;
	/// <summary>
	/// Static, so every instance shares one session total; it is persisted as "QF_session_rewards".
	/// </summary>
	public static decimal rewardsThisSession = 0;
	/// <summary>
	/// Set when the cycle ends with a reward, so the window waits for the next OnSpinEnded.
	/// </summary>
	private bool willShowReward = false;
	
	private decimal totalWedgeMultiplier = 1;

	/// <summary>
	/// Combined factor shown on the reward window: 2 while the timed sale is active, times the
	/// wheel multiplier, e.g. 2 × 3 = 6.
	/// </summary>
	private decimal TotalMultiplier
	{
		get {
			decimal ret = 1m;
			if (MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale9_2xQueensFavorWinning))
			{
				ret *= 2;
			}
			ret *= totalWedgeMultiplier;
			return ret;
		}
	}
	
	//references
	public UILabel winningsLabel;
	public UILabel levelLabel;
	public UILabel spinsLeftLabel;
	public GameObject icoUnlock;
	
	public UISlider QFSlider;
	public SliderParticleEffect sliderEffect;
	public QueensFavorHelp Help;
	public QueensFavorUnlockInfo UnlockInfo;
	private QueensFavorReward mReward;
	/// <summary>
	/// Fetched lazily from the popup manager and cached after the first non-null result.
	/// </summary>
	public QueensFavorReward Reward
	{
		get
		{
			if(mReward == null)
			{
				mReward = ConnectionlessPopupManager.GetWindow<QueensFavorReward>();
			}
			return mReward;
		}
	}

	/// <summary>
	/// Saved data must load before setDataLevelToPlayerLevel, which needs playerLevel and
	/// continuousFail. An early return leaves the notification observers unregistered.
	/// </summary>
	void Start ()
	{	
		if (hideOnFirstPlayInLobby())
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}
			
		initFeatureData();
		loadPlayerData();
	
		setDataLevelToPlayerLevel();
		sliderLevel = playerLevel;
		updateQFUI(true);
		
		sliderEffect.StopEffect();
		
		showIntroInGameScene();
		
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDisplayUIElement");
	}

	void OnFreeSpinsStart(Notification notification)
	{
		HideHelpPopup();
	}
	
	void OnDisplayUIElement(Notification notification)
	{
		// Any UI element other than the reward window closes the help popup.
		if(notification.sender != Reward)
		{
			HideHelpPopup();
		}
	}
	
	/// <summary>
	/// Unbinds the same callbacks that ShowMultiplierWheel bound, then queues the reward window.
	/// </summary>
	void QFHP_ShowReward(Hashtable data = null)
	{
		MultiplierWheelManager.UnbindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, QFHP_ShowReward, SetCurrentReward);
		HideHelpPopup();
		HideUnlockInfo();
		AbstractWindowsManager.Instance.AddToQueue(Reward.gameObject);
	}
	
	private void SetCurrentReward(Hashtable data)
	{
		// The session total never drops below its current value, whatever reward the wheel
		// reports.
		decimal winResult = Math.Max((decimal)data["newreward"], rewardsThisSession);
		decimal multResult = Math.Max(MultiplierWheelManager.LastMultiplierValue, 1);
		// Wheel results compound: a stored 2 and a wheel value of 3 give 6. Values below 1 count
		// as 1.
		totalWedgeMultiplier = Math.Max(totalWedgeMultiplier, 1) * multResult;
		rewardsThisSession = winResult;
		Reward.UpdateRewardLabels(TotalMultiplier);
	}

	void OnSpinEnded(Notification notification)
	{
		if (willShowReward)
		{
			willShowReward = false;
			QFHP_ShowReward(null);
		}
	}
	
	public string GetLocalizedFeatureNameForMW()
	{
		return QueensFavorManager.IsHousePrize ? Localization.instance.Get("house_prize_title", "House Prize") : Localization.instance.Get("queens_favor_title", "Queen's Favor");
	}
	
	public string GetLocalizedFeatureWinForMW()
	{
		return QueensFavorManager.IsHousePrize ? Localization.instance.Get("multiplierHousePrizeWinType", "HOUSE PRIZE!") : Localization.instance.Get("multiplierQueensFavorWinType", "QUEEN'S FAVOR!");
	}
	
	/// <summary>
	/// The wheel starts from the session total, doubled when the "mod_2x_house_prize" modifier is
	/// active.
	/// </summary>
	public decimal GetInitialAmountForMW()
	{
		if (GameplayModifiers.Instance.IsModifierActive("mod_2x_house_prize"))
		{
			return rewardsThisSession * 2;
		}		
		return rewardsThisSession;
	}
	
	public void ShowMultiplierWheel()
	{
		MultiplierWheelManager.BindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, QFHP_ShowReward, SetCurrentReward);
		MultiplierWheelManager.ShowMultiplierWheel();
	}

	private void initFeatureData()
	{
		dataLevel = 0;
		winningOrigin = 0;
		levelCreditReward = 0;
	}
	
	private void loadPlayerData()
	{
		// Levels start at 1, and a stored spin count of 0 loads as 1, so a resumed cycle always
		// has a spin left.
		playerLevel = Math.Max(App.Player.Properties.queensFavorLevel, 1);
		winnings = decimal.Parse(PlayerPrefs.GetString("QF_winnings", "0"));
		spinsLeft = Math.Max(PlayerPrefs.GetInt("QF_spins_left", featureSpinCount), 1);
		startingLevel = PlayerPrefs.GetInt("QF_starting_level", 1);
		rewardsThisSession = decimal.Parse(PlayerPrefs.GetString("QF_session_rewards", "0"));
		continuousFail = PlayerPrefs.GetInt("QF_coninuous_fail", 0);
	}
	
	public void ResetFavor()
	{
		winnings = 0;
		spinsLeft = featureSpinCount;
		startingLevel = 1;
		rewardsThisSession = 0;
		// Setting playerLevel to 1 makes setDataLevelToPlayerLevel see dataLevel above it and
		// rebuild the targets from zero; continuousFail is kept.
		sliderLevel = playerLevel = App.Player.Properties.queensFavorLevel = 1;
		App.Player.SaveState();	// must write this data to PlayerPrefs here
		savePlayerData();
		setDataLevelToPlayerLevel();
		totalWedgeMultiplier = 1;
		updateQFUI(true);
	}

	private bool hideOnFirstPlayInLobby()
	{
		// Hides the meter in the loading scene until the intro has been shown once in a game
		// scene.
		if (Game.currentScene == Game.GameScenes.other && !PlayerPrefs.HasKey("QueensFavorIntroduced"))
		{
			return true;
		}
		else {
			return false;
		}
	}
	
	private void showIntroInGameScene()
	{
		if (Game.currentScene == Game.GameScenes.game && !PlayerPrefs.HasKey("QueensFavorIntroduced"))
		{		
			ShowHelpPopup();
			PlayerPrefs.SetInt("QueensFavorIntroduced", 1);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Adds half the current target, truncated, without using a spin; it can complete a level
	/// through addWinnings.
	/// </summary>
	public void Gain50PercentProgress()
	{
		addWinnings(Math.Truncate(winningsNeeded / 2), false); 
	}
	
	public void Charge75PercentSpins()
	{
		// Leaves a quarter of the spins, e.g. 50 → 12, and at least 1. That keeps the cycle from
		// ending, so the zero-amount call only saves and refreshes the labels.
		spinsLeft = Math.Max(spinsLeft/4, 1);
		addWinnings(0, false); 
	}

	private void savePlayerData()
	{
		PlayerPrefs.SetString("QF_winnings", winnings.ToString());
		PlayerPrefs.SetInt("QF_spins_left", spinsLeft);
		PlayerPrefs.SetInt("QF_starting_level", startingLevel);
		PlayerPrefs.SetString("QF_session_rewards", rewardsThisSession.ToString());
		PlayerPrefs.SetInt("QF_coninuous_fail", continuousFail);
	}
	
	/// <summary>
	/// Resets the accumulation when the stored level is ahead of playerLevel, then adds one
	/// increment per level until they match.
	/// </summary>
	private void setDataLevelToPlayerLevel()
	{
		if (dataLevel > playerLevel)
		{
			initFeatureData();
		}
		
		// Per-game multiplier on every level increment; the default is 1000.
		decimal scale = 1000;
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.CasinoPartyHouse)
		{
			scale = 1;
		}
		
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.Respin777)
		{
			scale = 1;
		}
		
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.Si777)
		{
			scale = 2000;
		}
		
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.Atlantis && SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.JOY)
		{
			scale = 10000;
		}
		
		
		while (dataLevel < playerLevel)
		{
			incrementDataLevel(scale);
		}
		
		adjustWinningAndReward();
	}
	
	/// <summary>
	/// Adds the tiered increment for the new level. With scale 1000, levels 1–5 add 1,000,000 each,
	/// so level 5 totals 5,000,000 and level 6 adds 2,500,000 more for 7,500,000.
	/// </summary>
	private void incrementDataLevel(decimal scale)
	{
		dataLevel ++;
		
		if (dataLevel <= 5)
		{
			winningOrigin += 1000 * scale;
		}
		else if (dataLevel <= 7)
		{
			winningOrigin += 2500 * scale;
		}
		else if (dataLevel <= 15)
		{
			winningOrigin += 5000 * scale;
		}
		else if (dataLevel <= 20)
		{
			winningOrigin += 10000 * scale;
		}
		else if (dataLevel <= 30)
		{
			winningOrigin += 25000 * scale;
		}
		else if (dataLevel <= 43)
		{
			winningOrigin += 50000 * scale;
		}
		else if (dataLevel <= 250)
		{
			winningOrigin += 100000 * scale;
		}
		else
		{
			winningOrigin += 1000000 * scale;
		}	
	}
	
	private void adjustWinningAndReward()
	{
		// Integer division halves the excess failures: 7 failures give (7−3)/2 = 2, so the factor
		// is 0.95² = 0.9025. 4 failures give 0, so there is no easing.
		winningsNeeded = winningOrigin * (decimal)Math.Pow(.95, Math.Max(continuousFail-3, 0)/2);	// lower the winning requirements for unlucky players
		winningsNeeded = Math.Max(winningsNeeded, 1);
		
		System.Random rand = new System.Random();
		// A fresh random share is drawn on every call. At a target of 1,000,000 and a roll of 0.5
		// the share is 4.7%, so the reward is 47,000.
		levelCreditReward = (decimal)(rand.NextDouble() * 0.004 + 0.045) * winningsNeeded;	// reward credits are set between 4.5% and 4.9% of base winningsNeeded
		
		levelCreditReward = RoundNDigit(levelCreditReward, 4);
		
		if (debugMsgs == true)
		{
			Debug.LogError ("dataLevel set to: " + dataLevel + "; winnings needed: " + winningsNeeded + "; levelCreditReward: " + levelCreditReward);
		}
	}
		
	// l is top limit
	private decimal RoundNDigit(decimal d, int nDigit)
	{	
		// Keeps about four leading digits: 123456 becomes 12345.6 and then 1234.56 with scale 100,
		// so it returns 1235 × 100 = 123500. Values under 10000 just round to a whole number,
		// using decimal's round-half-to-even.
		decimal l = 1;
		for (int i = 0; i < nDigit; i ++)
			l *= 10;
		
		if (d < l)
			return Math.Round(d);
		
		decimal scale = 1;
		while (d >= l)
		{
			d /= 10;
			scale *= 10;
		}
		
		return Math.Round(d) * scale;
	}
	
	/// <summary>
	/// Starts a new cycle at the current level. Called after continuousFail changes, so the eased
	/// target applies at once.
	/// </summary>
	public void restartSpinCycle()
	{		
		spinsLeft = featureSpinCount;
		adjustWinningAndReward();
		winnings = 0;
		rewardsThisSession = 0;
		
		// Queues an empty bar so the slider animates back to zero instead of jumping.
		sliderValuesQueue.Add(0f);
		
		startingLevel = playerLevel;
		savePlayerData();
		totalWedgeMultiplier = 1;
		updateQFUI(true);
	}
	
	public void ShowHelpPopup() 
	{
		Help.Show();
	}

	public void HideHelpPopup() 
	{
		Help.Close();
	}
	
	public void ShowUnlockInfo() 
	{
		UnlockInfo.Show();
	}

	public void HideUnlockInfo() 
	{
		UnlockInfo.Close();
	}

	/// <summary>
	/// Every call with chargeSpin uses one spin, even when the amount is 0; spinsLeft never goes
	/// below 0.
	/// </summary>
	public void addWinnings(decimal amount, bool chargeSpin = true)
	{
		if (chargeSpin) {
			spinsLeft = Math.Max(spinsLeft-1, 0);
		}
		
		if (amount != 0)
		{
			winnings += amount;
			
			// A large win can finish several levels. Each pass subtracts the current target and
			// then rebuilds it for the next level, so the leftover is tested against the new,
			// larger target.
			while (winnings >= winningsNeeded)		// debit winning balance from queens favor until it's below the needed value, add cash, increase level
			{
				// Each completed level queues a stop of at least 1, capped at 100, which Update
				// takes as a level-up on the bar.
				sliderValuesQueue.Add(Mathf.Min((float)(winnings / winningsNeeded), 100f));
				winnings -= winningsNeeded;
							
				decimal rewardedMoney = levelCreditReward;
				
				if (MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale9_2xQueensFavorWinning))
				{
					rewardedMoney *= 2;
				}
				
				rewardsThisSession += rewardedMoney;
				
				App.Player.Properties.IncreaseQueensFavorLevel();
				playerLevel ++;
				setDataLevelToPlayerLevel();
			}
				
			// Final stop is the leftover fraction of the new target.
			sliderValuesQueue.Add((float)(winnings / winningsNeeded));
		}
	
		// The cycle pays out only if it gained levels and collected rewards; otherwise it counts a
		// failure and restarts.
		if (spinsLeft <= 0)
		{
			if (playerLevel > startingLevel && rewardsThisSession > 0)
			{
				willShowReward = true;
				continuousFail = 0;
			
				Reward.UpdateLevelLabels (playerLevel, startingLevel);
			}
			else
			{	
				willShowReward = false;
				continuousFail ++;
				// restartSpinCycle saves on its own, so returning here skips the second save and
				// UI update.
				restartSpinCycle();
				return;				// don't save player data from this point
			}
		}
		
		savePlayerData();
		updateQFUI();
	}
	
	/// <summary>
	/// With the flag set it also redraws the target, level, reward labels and slider from the
	/// current winningsNeeded.
	/// </summary>
	public void updateQFUI(bool updateWinningTarget = false)		// updateWinningTarget should only be set true when dataLevel is set
	{		
		if (updateWinningTarget)
		{
			decimal roundedWinnings = RoundNDigit(winningsNeeded, 4);
			winningsLabel.text = "$" + MetricSystem.ConvertCurrencyToMetric(roundedWinnings, 2, 0, 1, 10);
			levelLabel.text = playerLevel.ToString();
				
			Reward.UpdateRewardLabels (TotalMultiplier);
			QFSlider.sliderValue = (float)(winnings / winningsNeeded);
		}
		
		spinsLeftLabel.text = spinsLeft.ToString();
		
		icoUnlock.SetActive(playerLevel > startingLevel);
	}

	
	void Update()
	{
		// Starts animating only when idle and a stop is queued, so stops play in the order they
		// were queued.
		if(!animatingSlider)
		{
			if(sliderValuesQueue.Count > 0) 
			{
				animatingSlider = true;
				animationStartTime = System.DateTime.Now;
				animationStartValue = QFSlider.sliderValue;
				if (debugMsgs == true)
				{
					Debug.Log("Start Value: " + animationStartValue + ", End Value: " + sliderValuesQueue[0]);
				}
				sliderEffect.StartEffect();
			}
		}
		else 
		{
			var elapsed = (float)(System.DateTime.Now - animationStartTime).TotalSeconds;
			if(elapsed < SLIDER_UPDATE_TIME) 
			{
				// Linear blend: from 0.2 toward 0.8, halfway through the second the slider shows
				// 0.5.
				QFSlider.sliderValue = (elapsed / SLIDER_UPDATE_TIME) * (sliderValuesQueue[0] - animationStartValue) + animationStartValue;
			}
			else 
			{
				QFSlider.sliderValue = sliderValuesQueue[0];
				sliderValuesQueue.RemoveAt(0);
				animatingSlider = false;
				// A bar that settles exactly full counts as a level-up. The bar resets to 0 and
				// the labels move to the next level.
				if(QFSlider.sliderValue == 1f)
				{
					// The unlock info pops up only on the first level-up from level 1.
					if(sliderLevel == 1)
					{
						UnlockInfo.Show();
					}
					QFSlider.sliderValue = 0f;
					sliderLevel ++;
					winningsLabel.text = "$" + MetricSystem.ConvertCurrencyToMetric(winningsNeeded, 2, 0, 1, 10);
					levelLabel.text = sliderLevel.ToString();
				}
				
				sliderEffect.StopEffect();
			}
		}
	}
}
