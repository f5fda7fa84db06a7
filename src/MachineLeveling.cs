/*
 * Keeps a level and XP record for each machine, rebuilt from player properties in load and written
 * back in save. addMachineXP adds throttled XP and only flags a check; the next OnSpinEnded
 * notification runs checkMachineLevelUp, which rolls surplus XP into as many levels as it covers,
 * saves and refreshes the UI. Each record derives its XP requirement and bonus from its level
 * through a table chosen by the running game, and the summed bonuses plus a periodic bonus make up
 * getTotalBonus. UI updates animate through a coroutine when this object is active and apply at
 * once otherwise.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;


/// <summary>
/// Slot machine leveling functionality.
/// </summary>

public class MachineLeveling : MonoBehaviour 
{
	public const string id = "MachineLeveling";

	public static int DEFAULT_LEVEL = 1;
	public static int DEFAULT_XP = 0;

	/// <summary>
	/// Per-machine record in which econLevel follows level one step at a time; econXPNeeded is a
	/// running total of per-level increments, so in the romance table level 3 needs 500 + 500 + 750
	/// = 1750.
	/// </summary>
	public class MachineLevelInfo
	{
		public string name { get; private set; }
		public int level { get; private set; }
		/// <summary>
		/// Unlike the other members this is a plain field, written directly by MachineLeveling;
		/// SetLevel never changes it.
		/// </summary>
		public int xp = 0; 	
		
		public int econLevel { get; private set; }
		public int econXPNeeded { get; private set; }
		public int econBonus { get; private set; }

		public MachineLevelInfo(string name)
		{
			this.name = name;
			this.level = 1;
			this.xp = 0;
			InitEconInfo();
			// With all econ values at zero, this steps econLevel up to 1, so a new record starts
			// with level 1's requirement and bonus.
			SetEconLevel();
		}
		
		public void SetLevel(int lev)
		{
			this.level = lev;
			SetEconLevel();
		}
		public void InitEconInfo()
		{
			econLevel = 0;
			econXPNeeded = 0;
			econBonus = 0;
		}
		public void SetEconLevel()
		{
			// Steps only go upward, so a lower level restarts from zero and replays every step:
			// going from 10 to 9 recomputes nine increments.
			if (econLevel > level)
			{
				InitEconInfo();
			}
			// A level of zero or below leaves all three econ values at zero, and an unchanged
			// level does nothing.
			while (econLevel < level)
			{
				IncEconLevel();
			}
		}

		public void IncEconLevel()
		{
			// The game is read on every step, so the table used depends on which game is running
			// when the level is set.
			if (SlotsApp.getGame () == GlobalGameNames.GameNames.FAVORITES || SlotsApp.getGame () == GlobalGameNames.GameNames.FAVORITES_BONUS)
			{
				IncEconLevelForFavorites();
			}
			else
			{
				IncEconLevelForRomance();
			}
		}
		/// <summary>
		/// Romance table: level 1 gives 500 needed and 40 bonus, and level 2 adds 500 and 5, giving
		/// 1000 and 45.
		/// </summary>
		private void IncEconLevelForRomance()
		{
			econLevel++;
			if (econLevel <= 2)
			{
				econXPNeeded += 500;
			}
			else if (econLevel <= 3)
			{
				econXPNeeded += 750;
			}
			else if (econLevel <= 9)
			{
				econXPNeeded += 1000;
			}
			else if (econLevel <= 24)
			{
				econXPNeeded += 2000;
			}
			else if (econLevel <= 49)
			{
				econXPNeeded += 4000;
			}
			else if (econLevel <= 74)
			{
				econXPNeeded += 6000;
			}
			else if (econLevel <= 99)
			{
				econXPNeeded += 8000;
			}
			else
			{
				econXPNeeded += 10000;
			}
			
			if (econLevel <= 1)
			{
				econBonus += 40;
			}
			else if (econLevel <= 50)
			{
				econBonus += 5;
			}
			else if (econLevel <= 91)
			{
				// Here the increment grows with level: level 51 adds 6 and level 91 adds 46.
				econBonus += econLevel - 45;
			}
			else if (econLevel <= 96)
			{
				econBonus += 99;
			}
			else
			{
				econBonus += 100;
			}
		}

		/// <summary>
		/// The requirement accumulates just as in the other table, but the bonus is recomputed
		/// outright as five per level above the first, so level 4 gives 15.
		/// </summary>
		private void IncEconLevelForFavorites()
		{
			econLevel++;
			
			if (econLevel <= 2)
			{
				econXPNeeded += 750;
			}
			else if (econLevel <= 3)
			{
				econXPNeeded += 1000;
			}
			else if (econLevel <= 9)
			{
				econXPNeeded += 1500;
			}
			else if (econLevel <= 19)
			{
				econXPNeeded += 3000;
			}
			else if (econLevel <= 49)
			{
				econXPNeeded += 5000;
			}
			else if (econLevel <= 74)
			{
				econXPNeeded += 10000;
			}
			else if (econLevel <= 99)
			{
				econXPNeeded += 15000;
			}
			else
			{
				econXPNeeded += 25000;
			}
			
			econBonus = (econLevel - 1) * 5;
		}

	}
	/// <summary>
	/// Keyed by level name; most lookups index directly and throw KeyNotFoundException for a name
	/// that load did not add, while getMachineXPpercentage and updateLevelLabel first fall back to
	/// Game.levelName.
	/// </summary>
	public Dictionary<string, MachineLevelInfo> levelInfos = new Dictionary<string, MachineLevelInfo>();
	
	/// <summary>
	/// Set by addMachineXP and cleared after a check, so level-ups are resolved only when a spin
	/// ends.
	/// </summary>
	bool checkForLevelUp = false;  
	
	public UILabel machineLevelLabel;
	public UILabel machineExpLabel;
	public UISlider machineExpSlider;
	public SliderParticleEffect machineSliderEffect;
	public MachineLevelingInfoTip machineLevelUpWindow;
	public Transform LevelUpMiniDisplay;

	/// <summary>
	/// The XP value the slider shows; starting just below zero makes it differ from every stored
	/// xp, zero included, so the animation loop runs at least once.
	/// </summary>
	private float displayExp = -1 / 100f;	//-0.01%

	private string _currentMachine = string.Empty;
	/// <summary>
	/// The getter logs an error and falls back to Game.levelName when no machine has been set yet.
	/// </summary>
	private string currentMachine 
	{ 
		get
		{
			if(string.IsNullOrEmpty(_currentMachine))
			{
				Debug.LogError("Trying to use currentMachine value before it has been set. Defaulting currentMachine to " + Game.levelName + " (Game.levelName).");
				_currentMachine = Game.levelName;
			}
			return _currentMachine;
		}
		set
		{
			_currentMachine = value; 
		}
	}

	public Transform levelUpGlow;
	public int totalBonusCreditsShow = 0;
		
	public static bool hackedBonusCollect { get; set; }
	public static int hackedBonusAmount { get; set; }

	/// <summary>
	/// OnEnable runs before Start on the first activation, so this flag keeps OnEnable and
	/// OnDataReady idle until Start has run.
	/// </summary>
	bool hasStarted = false;

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerImportResponded");
	}

	private void Start()
	{
		hasStarted = true;

		displayExp = -1 / 100f;	//-0.01%
		
		if (levelUpGlow)
		{
			NGUITools.SetActive(levelUpGlow.gameObject, false);
		}
		InstantiatorManager.RegisterInstance(id, this);
	}
	
	private void OnEnable()
	{
		if(!hasStarted)
		{
			return;
		}
		if(machineLevelLabel && machineExpLabel && machineExpSlider)
		{
			updateExperienceUIQuick(machineLevelLabel, machineExpLabel, machineExpSlider, Game.levelName);
		}
	}

	private void OnDataReady()
	{
		if(!hasStarted)
		{
			return;
		}
		// load rebuilds every record from player properties and save writes them straight back
		// before the labels show the fresh values.
		load();
		save();
		if(machineLevelLabel && machineExpLabel && machineExpSlider)
		{
			updateExperienceUIQuick(machineLevelLabel, machineExpLabel, machineExpSlider, Game.levelName);
		}
	}

	private void OnServerImportResponded()
	{
		OnDataReady();
	}
	
	//A temporary hack to allow devs to increase machine level and xp for testing
	private void Update()
	{
		if (Application.isEditor)
		{
			if (Input.GetKey(KeyCode.M))
			{
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
				{
					resetMachineXP(currentMachine);
				}
				else
				{
					// Grants half the current requirement, at least 50, and addMachineXP may cap
					// it further.
					addMachineXP(currentMachine, Mathf.Max(levelInfos[currentMachine].econXPNeeded / 2, 50));
				}
			}
		}
	}
	
	public void load()
	{
		if(LevelManager.Instance == null)
		{
			return;
		}
		
		if(App.Player == null)
		{
			return;
		}
		// Clearing first drops machines no longer listed, and a duplicate level name in the list
		// makes Add throw.
		levelInfos.Clear();
		
		foreach (LevelDefinition info in LevelManager.Instance.levels)
		{
			MachineLevelInfo m = new MachineLevelInfo(info.levelName);
			levelInfos.Add(m.name, m);

			// SetLevel recomputes the econ values before xp is assigned; xp is not touched by
			// SetLevel.
			m.SetLevel(App.Player.Properties.GetMachineScoreLevel(m.name));
			m.xp = App.Player.Properties.GetMachineScoreXP(m.name);
		}
	}
	
	public void save()
	{
		if(LevelManager.Instance == null)
		{
			Debug.LogError("LevelManager.Instance is null when trying to save MachineLevels");
			return;
		}

		if(App.Player == null)
		{
			Debug.LogError("DataHandler is null or Player is null, likely due to a native crash.");
			return;
		}

		foreach (string currentLevelName in levelInfos.Keys)
		{
			App.Player.Properties.SetMachineScore(currentLevelName, levelInfos[currentLevelName].level, levelInfos[currentLevelName].xp);
		}
		// Save it locally, to be synced with the server later.
		App.Player.SaveState();
	}

	public int getMachineLevel(string machineName)
	{
		return levelInfos[machineName].level;
	}

	public float getMachineXPpercentage(string machineName)
	{
		if (string.IsNullOrEmpty(machineName))
		{
			Debug.LogWarning(
				"For some reason passed-in machine name (likely MachineLeveling.currentMachine) is empty when trying to call getMachineXPpercentage. "
				+ "Defaulting to " + Game.levelName + " (Game.levelName) to try to help out. Probably ok, but not great.");
			machineName = Game.levelName;
		}

		if (!levelInfos.ContainsKey(machineName))
		{
			Debug.LogWarning(this + " does not contain key " + machineName + " (machineName). Not going to break, but this is a problem. Going to use " + Game.levelName + " (Game.levelName) instead.");
			machineName = Game.levelName;
		}

		// Percent of the current requirement: 250 xp against 1000 needed gives 25.
		return ((float)(levelInfos[machineName].xp) / (float)levelInfos[machineName].econXPNeeded) * 100f;
	}
	
	public int getExtraBonus(string machineName)
	{
		return levelInfos[machineName].econBonus;
	}

	/// <summary>
	/// Repeats the per-level bonus tables for any level without needing a record; outside
	/// favorites, lev 3 gives 40 + 5 + 5 = 50.
	/// </summary>
	public int getExtraBonusAtLev(int lev)
	{
		int bonus = 0;
		if (SlotsApp.getGame () == GlobalGameNames.GameNames.FAVORITES || SlotsApp.getGame () == GlobalGameNames.GameNames.FAVORITES_BONUS)
		{
			bonus = (lev - 1) * 5;
		}
		else
		{
			for (int i=1; i<=lev; i++)
			{
				if (i <= 1)
				{
					bonus += 40;
				}
				else if (i <= 50)
				{
					bonus += 5;
				}
				else if (i <= 91)
				{
					bonus += i - 45;
				}
				else if (i <= 96)
				{
					bonus += 99;
				}
				else
				{
					bonus += 100;
				}
			}
		}
		return bonus;
	}
	
	public int getTotalExtraBonus()
	{
		if (LevelManager.Instance == null)
		{
			return 0;
		}

		int totalBonus = 0;
		foreach (string name in levelInfos.Keys)
		{
			totalBonus += levelInfos[name].econBonus;
		}
		return totalBonus;
	}

	public int getTotalBonus()
	{
		// When hackedBonusCollect is set, hackedBonusAmount is added on top of the machine and
		// periodic bonuses.
		if (hackedBonusCollect)
		{
			return getTotalExtraBonus() + Economy.periodicCreditBonus + hackedBonusAmount;
		}
		return getTotalExtraBonus() + Economy.periodicCreditBonus;
	}

	public void addMachineXP(string machineName, int amount)
	{
		// A single grant is capped at econXPNeeded times Economy.machineXPThrottle, truncated to
		// int; with 1000 needed and a throttle of 0.5, a grant of 800 becomes 500.
		amount = Mathf.Min(amount, (int)(levelInfos[machineName].econXPNeeded * Economy.machineXPThrottle));//In case cheating, in increasing XP, is used, do not allow one to increase XP above throttling
		levelInfos[machineName].xp += amount;
		updateUI(machineName);
		currentMachine = machineName;
		// Only XP is added here; the level check waits for OnSpinEnded.
		checkForLevelUp = true;
	}

	private void resetMachineXP(string machineName)
	{
		levelInfos[machineName].xp = 0;
		updateUI(machineName);
		currentMachine = machineName;
		checkForLevelUp = false;
	}
	
	public void resetAllMachines()
	{
		// Borrowed from the load function for getting rid of the Keyerror
		foreach (LevelDefinition info in LevelManager.Instance.levels)
		{
			// Indexes levelInfos by every level definition, so load must have added a record for
			// each of them.
			levelInfos[info.levelName].SetLevel(1);
			levelInfos[info.levelName].xp = 0;
			updateUI(info.levelName);
		}

		checkForLevelUp = false;
		save();
	}

	public void increaseMachineLevel()
	{
		// Raises the level of LevelManager.currentLevelName by one while keeping its xp.
		levelInfos[LevelManager.currentLevelName].SetLevel(levelInfos[LevelManager.currentLevelName].level + 1);
		updateUI(LevelManager.currentLevelName);
		currentMachine = LevelManager.currentLevelName;
		refreshLevelLabel();
		save();
	}
	public void decreaseMachineLevel()
	{
		// XP is cleared even at level 1, where the level itself cannot go lower.
		levelInfos[LevelManager.currentLevelName].xp = 0;
		if (levelInfos[LevelManager.currentLevelName].level > 1)
		{
			levelInfos[LevelManager.currentLevelName].SetLevel(levelInfos[LevelManager.currentLevelName].level - 1);
		}
		currentMachine = LevelManager.currentLevelName;
		updateUI(LevelManager.currentLevelName);
		refreshLevelLabel();
		save();
	}
	private void TrackMachineLevelUP(int machineLevel, int machineXp, string machineName)
	{
	}
	private bool levelUp = false;
	private int difference = 0;
	private int bonusBefore;
		
	private void checkMachineLevelUp(string machineName)	//This is the meat
	{
		bonusBefore = getTotalBonus ();
		levelUp = false;
		// Each pass carries the surplus into the next level and compares it with that level's
		// larger requirement: romance level 1 with 1200 xp leaves 700 at level 2 against 1000
		// needed, so the loop stops there.
		difference = levelInfos[machineName].xp - levelInfos[machineName].econXPNeeded;
		//The magic is done in the while loop below - it loops around in case you earned 100,000 XP and skip lots of levels 
		while (difference >= 0)
		{
			// Resetting displayExp makes the next animation sweep the slider up from empty for the
			// new level.
			displayExp = -1/100f;//-0.01%
			levelInfos[machineName].xp = difference;
			levelInfos[machineName].SetLevel(levelInfos[machineName].level + 1);
			difference = levelInfos[machineName].xp - levelInfos [machineName].econXPNeeded;
		    levelUp = true;
		}
		checkForLevelUp = false;

		if (levelUp)
		{
			// The store update and the display run once per check, however many levels were
			// gained.
			StoreController.UpdateStore();
			ShowLevelUpMiniDisplay();
			if (levelUpGlow)
			{
				NGUITools.SetActive(levelUpGlow.gameObject, true);
				refreshLevelLabel();//Kind of hack, but shows new level number on bonus games
			}
		}
		// Saves and refreshes even when no level was gained, so the XP from the spin is kept.
		save();
		updateUI(machineName);
	}

	public void updateMachineExp(UILabel levelLabel, UILabel expLabel, UISlider expSlider, SliderParticleEffect machineSliderEffect, string machineName)
	{
		// Coroutines cannot start on an inactive object, so an inactive one gets the instant
		// refresh instead.
		if (this.gameObject.activeSelf)
		{
			StartCoroutine(updateExperienceUI(levelLabel, expLabel, expSlider, machineSliderEffect, machineName));
		}
		else
		{
			// RefreshExperienceInstant uses the stored current machine when one is set and
			// machineName only otherwise.
			RefreshExperienceInstant(machineName);
		}
	}
	
	private IEnumerator updateExperienceUI(UILabel levelLabel, UILabel expLabel, UISlider expSlider, SliderParticleEffect machineSliderEffect, string machineName)
	{
		machineSliderEffect.StartEffect();
		// The speed equals the whole gap per second, at least 1, so the slider reaches its target
		// in about one second.
		float updateExpSpeed = Mathf.Max(Mathf.Abs(levelInfos[machineName].xp - displayExp),1);
		// Exact equality ends the loop because MoveTowards returns the target itself once it is
		// within one step.
		while (displayExp != levelInfos[machineName].xp)
		{
			displayExp = Mathf.MoveTowards(displayExp, levelInfos[machineName].xp, Time.deltaTime * updateExpSpeed);
			// ExperiencePercentToDisplay is a 0 to 1 fraction, so it is scaled to percent and
			// capped at 100.
			expLabel.text = string.Format("{0:F2}%", Mathf.Min(ExperiencePercentToDisplay(machineName) * 100, 100));
			if(levelInfos[machineName].xp > 0)
			{
				// The small floor keeps the slider visibly above empty whenever any XP is held.
				expSlider.sliderValue = Mathf.Max(ExperiencePercentToDisplay(machineName), 0.01f);
			}
			else
			{
				expSlider.sliderValue = 0;
			}
			yield return null;
		}
		machineSliderEffect.StopEffect();
	}
	public void refreshLevelLabel()
	{
		updateLevelLabel(machineLevelLabel, currentMachine);
	}

	public void RefreshExperienceInstant(string backupMachineName = "")
	{
		string machineName = string.IsNullOrEmpty(_currentMachine) ? backupMachineName : _currentMachine;
		updateLevelLabel(machineLevelLabel, machineName);

		if(machineLevelLabel && machineExpLabel && machineExpSlider)
		{
			updateExperienceUIQuick(machineLevelLabel, machineExpLabel, machineExpSlider, machineName);
		}
	}

	public void updateExperienceUIQuick(UILabel levelLabel, UILabel expLabel, UISlider expSlider, string machineName)
	{
		expLabel.text = string.Format("{0:F2}%", Mathf.Min(getMachineXPpercentage(machineName), 100));
		// Syncing displayExp here makes a later animated update start from the value now shown.
		displayExp = levelInfos[machineName].xp;
		updateLevelLabel(levelLabel, machineName);
		expSlider.sliderValue = getMachineXPpercentage(machineName)/100;
	}

	public void updateLevelLabel(UILabel levelLabel, string machineName)
	{
		if (string.IsNullOrEmpty(machineName))
		{
			Debug.LogError(
				"For some reason passed-in machine name (likely MachineLeveling.currentMachine) is empty when trying to call updateLevelLabel. "
				+ "Defaulting to " + Game.levelName + " (Game.levelName) to try to help out. Probably ok, but not great.");
			machineName = Game.levelName;
		}

		if (!levelInfos.ContainsKey(machineName))
		{
			Debug.LogError(this + " does not contain key " + machineName + " (machineName). Not going to break, but this is a problem. Going to use " + Game.levelName + " (Game.levelName) instead.");
			machineName = Game.levelName;
		}

		levelLabel.text = levelInfos[machineName].level.ToString("n0");
	}

	public void OnSpinEnded(Notification notification)
	{
		if (checkForLevelUp)
		{
			// currentMachine is the machine that last received XP through addMachineXP.
			checkMachineLevelUp(currentMachine);
		}
	}
	
	private void updateUI(string machineName)
	{
		if(machineLevelLabel && machineExpLabel && machineExpSlider && machineSliderEffect)
		{
			updateMachineExp(machineLevelLabel, machineExpLabel, machineExpSlider, machineSliderEffect, machineName);
		}
	}

	private float ExperiencePercentToDisplay(string machineName)
	{
		// Fraction of the requirement shown, clamped at zero so the starting value of -0.01 reads
		// as 0.
		return Mathf.Max(displayExp / (float)levelInfos[machineName].econXPNeeded, 0);
	}
	
	private void AnimateInfoTip()
	{
		if (this.gameObject.activeSelf)
		{
			StartCoroutine(AnimateInfoTipDelayed(1.5f));
		}
	}
	private void animateLevelLabel()
	{
	}
	private void ShowLevelUpMiniDisplay()
	{
		if (LevelUpMiniDisplay)
		{
			OtherWindowsManager.Instance.ShowWindow(LevelUpMiniDisplay.gameObject);
		}

	}
	private IEnumerator AnimateInfoTipDelayed(float delay)
	{
		yield return new WaitForSeconds(delay);
		machineLevelUpWindow.AnimateInfoTip();
	}

}
