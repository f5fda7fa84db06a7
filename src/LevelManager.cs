/*
 * Holds the slot machine level definitions and the static current and last level, and moves the
 * game into the chosen machine's scene. RebuildLevelsList restores the full serialized list from a
 * static cache and records download-only machines. It then fills the name-keyed easyMachines
 * lookup and cuts levels down to those shown in the lobby, enabled and version-compatible.
 * SetCurrentLevel pushes the chosen level's jackpot, price and machine type into Game and the
 * SlotsEngine and loads its atlases; StartTransitionToLevel then fades the screen and loads the
 * game scene after a delay. Static helpers answer release, expiry and unlock questions from level
 * dates without changing the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : PersistentGameObject
{
	[Tooltip("The filename of game scene")]
	public string sceneToLoad = "SlotsGame"; // The filename of game scene
	
	// How many days before a future 'coming soon' machine is shown
	[Tooltip("How many days before a future 'coming soon' machine is shown. Default: 21")]
	public int daysBeforeReleaseIsShown = 21; 

	/// <summary>
	/// While this is -1, allLevelsCount reports levels.Length instead.
	/// </summary>
	private int _allLevelsCount = -1;
	
	/// <summary>
	/// Name-to-definition lookup of lobby-visible levels; RebuildLevelsList only adds to it and
	/// keeps the first definition seen for a name.
	/// </summary>
	private Dictionary<string, LevelDefinition> easyMachines = new Dictionary<string, LevelDefinition>();
	/// <summary>
	/// Download-only machine names mapped to their bundle version, each name added once.
	/// </summary>
	private Dictionary<string, int> machinesToDownload = new Dictionary<string, int>();

	/// <summary>
	/// Every non-null definition from the full cached list, lobby-visible or not, cleared and
	/// refilled on each rebuild.
	/// </summary>
	List<LevelDefinition> allMachines = new List<LevelDefinition>();

	public enum MiniGame
	{
		None,
		Stairway, Catch, Hunt, Match, Wheel, Scratch, Tap, Luck
	}

	public static string previousLevelPlayed = string.Empty;
	
	private static LevelDefinition _currentLevel;
	
	private static LevelDefinition _lastLevel;

	public bool fadeFromLastLevelColor = true;
	
	public float loadLevelDelay = 0.33f;
	
	public bool lockLevelsFromServerData = false;

	public bool manualLoad = false;
	
	/// <summary>
	/// Copy of the serialized levels array taken on the first rebuild; later rebuilds start from it
	/// again, because levels is overwritten with the filtered list.
	/// </summary>
	private static LevelDefinition[] cachedLevels;

	/// <summary>
	/// After RebuildLevelsList this holds only lobby-visible levels, so indexes into it
	/// (GetLevelIndex, getMachineColor) refer to that filtered order.
	/// </summary>
	public LevelDefinition[] levels;

	public UISprite fullScreenFade;

	private LevelAtlasLoader levelAtlasLoader;

	public UIPanel gameTitlePanel;

	public UILabel gameTitleLabel;

	public UITweener[] tweensToReverseOnLevelLoad;

	public Transform[] activateOnLevelLaunch;

	public WinMessage lockedMessage;

	public GameObject machineInfoPanel;

	public UILabel machineInfoPriceLabel;

	public UILabel machineInfoLinesLabel;

	[Tooltip("Show hidden levels in editor, levels that are hidden by date or outdated client version will be shown")]
	public bool showHiddenLevelsInEditor = true;
	
	#region Added for DLC machines
	[Tooltip("A List of names that game will download, so we can display the gamelogos that are built into the client. New download machines don't need to be on this, they will use a generic placeholder if they are not on this list")]
	public string[] predictedDownloadNames;
	private int predictedDownloadNameIndex;
	
	public int DLC_Version = 2;
	#endregion	

	private static LevelManager _instance = null;

	// used when machine rebuild started and similar events to keep list up to date
	public static Action onRebuildLevelList = () => {}; // avoids NRE

	private SlotsEngine slotsEngine;

	public static LevelDefinition CurrentLevel
	{
		get
		{
			// With nothing set, the default level is stored first and then applied through
			// SetCurrentLevel without recording a LastLevel; it stays stored even if
			// SetCurrentLevel returns false.
			if (_currentLevel == null)
			{
				_currentLevel = GetDefaultLevel();

				Instance.SetCurrentLevel(_currentLevel, false);
			}
			return _currentLevel;
		}
		set
		{
			_currentLevel = value;
		}
	}

	public static LevelDefinition LastLevel
	{
		get { return _lastLevel; }
	}

	public static string currentLevelName
	{
		get { return CurrentLevel.levelName; }
	}

	public int allLevelsCount
	{
		get {
			if (_allLevelsCount == -1)
			{
				return levels.Length;
			}

			return _allLevelsCount;
		}
	}
	
	public static LevelManager Instance
	{
		get {
			// Looks for a LevelManager in the scene first; failing that, instantiates the
			// game-specific prefab from Resources, logging and returning null if the prefab is
			// missing or cannot be created.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			}
			
			if (_instance == null)
			{
				var levelManagerPrefab = GetLevelManagerPrefab();
				
				if (levelManagerPrefab == null)
				{
					D.LogClientError("Error: Could not find LevelManager_"+ SlotsApp.getGame() +" prefab in /Resources. This is not good.");
				}
				else
				{
					var levelManagerObj
						= Instantiate(levelManagerPrefab)
							as GameObject;
					if(levelManagerObj == null)
					{
						D.LogClientError("Error: Could create LevelManager_"+ SlotsApp.getGame() +". This is not good.");
					}
					else
					{
						_instance = levelManagerObj.GetComponent<LevelManager>();
					}
				}
			}

			return _instance;
		}
	}

	public static GameObject GetLevelManagerPrefab()
	{
		return SlotsResources.Load<GameObject>(
			"LevelManager_" + SlotsApp.GamePathName, ".prefab", true);
	}

	public Dictionary<string, LevelDefinition> EasyMachines
	{
		get {
			// An empty lookup triggers a rebuild, so readers get filled data even if no rebuild
			// has run yet.
			if (easyMachines.Keys.Count <= 0)
			{
				RebuildLevelsList();
			}
			return easyMachines;
		}
	}

	#region FOR-DLC

	/// <summary>
	/// True only for a name in the lobby lookup whose definition is available right now and is
	/// either built into the client or a download-only machine whose bundle of the matching version
	/// has loaded; unknown names give false.
	/// </summary>
	public static bool IsMachineTruelyAvailable(string machineName)
	{
		if (!Instance.EasyMachines.ContainsKey(machineName)) return false;
		LevelDefinition levelDef = Instance.EasyMachines[machineName];
		if (!levelDef.IsAvailableRightNow) return false; // is this machine available right now ?
		if (!levelDef.downloadOnly) return true; // if it's a normal machine, just return true
		if (LoadRemoteAsset.Instance.AssetLoaded(levelDef.levelName, levelDef.bundleVersion)) return true; // if it's a DLC machine, check if the machine has been downloaded
		return false;
	}

	/// <summary>
	/// Same test for a definition already in hand, without the lookup.
	/// </summary>
	public static bool IsMachineTruelyAvailable(LevelDefinition LD)
	{
		if (!LD.IsAvailableRightNow) return false; // is this machine available right now ?
		if (!LD.downloadOnly) return true; // if it's a normal machine, just return true
		if (LoadRemoteAsset.Instance.AssetLoaded(LD.levelName, LD.bundleVersion)) return true; // if it's a DLC machine, check if the machine has been downloaded
		return false;
	}

	/// <summary>
	/// Filters the current levels array, which after a rebuild is the lobby-visible list.
	/// </summary>
	public List<LevelDefinition> GetTruelyAvailableMachines()
	{
		List<LevelDefinition> machines = new List<LevelDefinition>();
		
		for (int i=0; i<levels.Length; i++)
		{
			LevelDefinition curLevel = levels[i];
			if (IsMachineTruelyAvailable(curLevel))
			{
				machines.Add(curLevel);
			}
		}
		
		return machines;
	}
	
	#endregion

	protected override void Awake()
	{
		// Claims the singleton slot only if it is empty, then builds the level lists straight
		// away.
		if (_instance == null)
		{
			_instance = this;
		}

		slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;

		RebuildLevelsList();
	}

	public Dictionary<string, int> MachinesToDownload
	{
		get { return machinesToDownload; 	}
	}

	public List<LevelDefinition> AllMachines
	{
		get { return allMachines; 	}
	}
	
	public void RebuildLevelsList()
	{
		List<LevelDefinition> activeMachines = new List<LevelDefinition>();
		
		// Levels is replaced by the filtered list at the end of this method, so every call must
		// start from this cache to see hidden levels again.
		if (cachedLevels == null)
		{
			cachedLevels = (LevelDefinition[])levels.Clone();
		}

		Instance.levels = (LevelDefinition[])cachedLevels.Clone();
		Instance.allMachines.Clear();
		
		
		for (int levelCounter = 0; levelCounter < Instance.levels.Length; levelCounter++) 
		{
			if (Instance.levels[levelCounter] == null) continue;
			// SetupTimeDate runs on every non-null definition, hidden ones included, before any
			// filtering.
			Instance.levels[levelCounter].SetupTimeDate();
			
			//temp add for Download machines
			Instance.allMachines.Add(Instance.levels[levelCounter]);
			var levelName = Instance.levels[levelCounter].levelName; 
			// On devices accepted by AllowedDevices.CompanyDevice, download-only machines are
			// queued even when hidden from the lobby; elsewhere only lobby-visible ones are queued
			// further down.
			if ((AllowedDevices.CompanyDevice()) && Instance.levels[levelCounter].downloadOnly && !machinesToDownload.ContainsKey(levelName))
				machinesToDownload.Add(levelName, Instance.levels[levelCounter].bundleVersion);

			if (Instance.levels[levelCounter] == null) continue;
			// Lobby filter: a level must be marked for the lobby, enabled and accepted by
			// isVersionOK.
			if (!Instance.levels[levelCounter].showInLobby) continue;
			if (!Instance.levels[levelCounter].enabled) continue;
			if (!Instance.levels[levelCounter].isVersionOK) continue;

			activeMachines.Add(Instance.levels[levelCounter]);
			
			//temp add for Download machines
			if ((Instance.levels[levelCounter].downloadOnly) && !machinesToDownload.ContainsKey(levelName))
				machinesToDownload.Add(levelName,  Instance.levels[levelCounter].bundleVersion);
				
			// A name already in the lookup keeps its earlier definition, even if this rebuild sees
			// a different object under that name.
			if (!easyMachines.ContainsKey(levelName))
				easyMachines.Add(Instance.levels[levelCounter].levelName, Instance.levels[levelCounter]);
		}

		// Example: 10 cached definitions with 3 filtered out leave levels with 7 entries in cached
		// order, while allMachines holds all 10.
		levels = new LevelDefinition[activeMachines.Count];
		activeMachines.CopyTo(levels);

		// Listeners run after both lists are final.
		onRebuildLevelList();
	}

	public void Start()
	{
		// Fades the full-screen sprite from opaque to clear over loadLevelDelay after a quarter of
		// that delay; with the default 0.33 s it waits 0.0825 s first.
		if ( fullScreenFade )
		{
			NGUITools.SetActive(fullScreenFade.gameObject, true);
			
			// Reading CurrentLevel here may itself choose and apply the default level.
			if (fadeFromLastLevelColor && CurrentLevel != null)
				fullScreenFade.color = CurrentLevel.reelsBG;	

			// The RGB is kept and alpha is forced to 1 so the tween starts fully opaque.
			fullScreenFade.color = new Color(fullScreenFade.color.r, fullScreenFade.color.g, fullScreenFade.color.b, 1f);
			var tweenAlpha = TweenAlpha.Begin((fullScreenFade.gameObject), loadLevelDelay, 0f);
			tweenAlpha.delay = loadLevelDelay/4;
		}

		if ( gameTitlePanel )
		{
			NGUITools.SetActive(gameTitlePanel.gameObject, false);
		}

		// In the editor's game scene the current level is saved, so GetLastLevelInEditor returns
		// it as the default next time.
		if (Application.isEditor && Game.currentScene == Game.GameScenes.game)
		{
			SaveLastLevel();
		}
	}
	
	public void SaveLastLevel()
	{
		if (CurrentLevel != null)
		{
			LoadLastLevelInEditor.SaveLastLevel(CurrentLevel.levelName);
		}
	}
	
	public bool SetCurrentLevel(string level, bool setLastLevel = true)
	{
		// Outside the editor an unknown name resolves to the first lobby level, so it still
		// succeeds with that level rather than failing.
		LevelDefinition levelDefinition = GetLevelDefinition(level);
		return SetCurrentLevel(levelDefinition, setLastLevel);
	}
	
	public bool SetCurrentLevel(LevelDefinition level, bool setLastLevel = true)
	{
		// Returns false and changes nothing when there is no player or no level; otherwise the
		// result is whether the level atlases loaded.
		if (App.Player == null)
		{
			D.LogClientError("LevelManager - Can't SetCurrentLevel:: Player is null");
			return false;
		}

		if(level == null)
		{
			D.LogClientError("LevelManager - Can't SetCurrentLevel:: level is null");
			return false;
		}

		if (setLastLevel == true)
		{
			_lastLevel = level;
		}

		CurrentLevel = level;
		Game.progressiveJackPot = level.progressiveJackPot;
		Game.jackpotSeed = level.jackpotSeed;
		// In high roller mode the shared HighRollerJackpot replaces the machine's own and the
		// price below is fixed at 100. If that jackpot is missing, Game.jackpot keeps its earlier
		// value and progressiveJackPot keeps the level's.
		if (HighRollerManager.isEnabled == false)
		{
			Game.jackpot = level.jackpot;
			Game.progressiveJackPot = level.progressiveJackPot;
		}
		else
		{
			var jackpotHighRoller = JackPots.GetJackpotFromLevelName("HighRollerJackpot");
			if (jackpotHighRoller != null)
			{
				Game.jackpot = jackpotHighRoller;
				Game.progressiveJackPot = true;
			}
			else
			{
				D.LogClientError("Jackpot 'HighRollerJackpot' was not found");
			}
		}

		if (slotsEngine == null)
		{
			// Fetched again here if Awake has not filled it yet.
			slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		}

		decimal price = HighRollerManager.isEnabled ? 100 : (decimal)CurrentLevel.price;

		slotsEngine.SetMachine(CurrentLevel.machineType, price);
		// Keys are on only for the jqka_lv game, and the bible jackpot is always off here, yet its
		// level index is still stored.
		slotsEngine.hasKeys = SlotsApp.getGame() == GlobalGameNames.GameNames.jqka_lv ? true : false;
		slotsEngine.hasBibleJackpot = false;
		Game.bibleJackpotLevelIndex = GetLevelIndex(level.levelName);
		Game.levelName = currentLevelName;
		// On a machine where the player already has a positive total, a counter of exactly 15 is
		// reset to 0; on any other machine it is raised to at least 15. Example: 3 becomes 15 on a
		// new machine, 20 stays 20, and 15 on a played machine becomes 0.
		if (App.Player.Properties.MachineTotals.ContainsKey(currentLevelName) && App.Player.Properties.MachineTotals[currentLevelName] > 0)
		{
			if (SlotsRNGGod.recentPurchaseSpins == 15)
				SlotsRNGGod.recentPurchaseSpins = 0;
		}
		else
		{
			SlotsRNGGod.recentPurchaseSpins = Math.Max(15, SlotsRNGGod.recentPurchaseSpins);
		}
		
		var success = LevelAtlasLoader.Instance.LoadAtlases(null);
		return success;
	}
	
	/// <summary>
	/// Monobehavior method.
	/// 
	/// Transition to new level.
	/// </summary>
	public void StartTransitionToLevel()
	{
		// Drops every pending Invoke on this object, including an earlier LoadLevelDelayed or
		// ShowGameTitleSubtitle, so repeated calls load the scene once. The load comes 0.1 s after
		// the fade time, 0.43 s with the default.
		CancelInvoke();
		Invoke("LoadLevelDelayed", loadLevelDelay + .1f);

		LevelAtlasLoader.loadedFromMenu = true;

		if ( fullScreenFade )
		{
			NGUITools.SetActive(fullScreenFade.gameObject, true);
			// This is the reverse of the fade in Start: the current level's reel colour goes from
			// clear to opaque over half the delay after a third of it, 0.165 s after 0.11 s by
			// default. It follows Time.timeScale because ignoreTimeScale is off.
			fullScreenFade.color = CurrentLevel.reelsBG;
			
			fullScreenFade.color = new Color(fullScreenFade.color.r, fullScreenFade.color.g, fullScreenFade.color.b, 0f);
			var tweenAlpha = TweenAlpha.Begin((fullScreenFade.gameObject), loadLevelDelay/2, 1f);
			tweenAlpha.delay = loadLevelDelay/3;
			tweenAlpha.ignoreTimeScale = false;
		}
		
		if ( machineInfoPanel && machineInfoPriceLabel )
		{
			NGUITools.SetActive(machineInfoPanel, true);
			
			var betPrice = slotsEngine.machinePrice;
			machineInfoPriceLabel.text = betPrice.ToString(Game.numberFormatInt);
			if (machineInfoLinesLabel)
			{
				machineInfoLinesLabel.text = slotsEngine.machine.numberOfLines.ToString();
			}
		}

		// The localized title appears only for languages other than English, halfway through the
		// delay.
		if (gameTitlePanel && Localization.instance.currentLanguage != "en")
		{
			Invoke("ShowGameTitleSubtitle", loadLevelDelay/2);
		}

		// Each listed tween restarts at once and plays backwards over half the delay.
		foreach (var tween in tweensToReverseOnLevelLoad)
		{
			if (tween != null)
			{
				tween.delay = 0f;
				tween.duration = loadLevelDelay/2f;
				tween.Play(false);
			}
		}


		foreach (var obj in activateOnLevelLaunch)
		{
			if(obj != null)
			{
				NGUITools.SetActive(obj.gameObject, true);
			}
		}
	}

	public int GetLevelIndex(string levelName)
	{
		// Searches the filtered levels array; a missing name is logged and gives 0, the same index
		// as the first level.
		for (int i=0; i<levels.Length; i++)
		{
			if (levels[i].levelName == levelName)
			{
				return i;
			}
		}
		D.LogClientError("Could not find level " + levelName);
		return 0;
	}
	
	public bool ContainsLevel(string levelName)
	{
		for (int i=0; i<levels.Length; i++)
		{
			if (levels[i].levelName == levelName)
			{
				return true;
			}
		}
		return false;
	}

	public LevelDefinition GetLevelDefinition(string levelName)
	{
		// The lobby lookup is tried first. The editor then tries the game's LevelDefinitions asset
		// folder and appends a found asset to levels. Anything else is logged and resolves to
		// levels[0].
		if (easyMachines.ContainsKey(levelName))
			return easyMachines[levelName];
			
		//Temp addition to allow us to trash originals
		if (Application.isEditor)
		{
			string path = string.Format("Assets/Game/LevelDefinitions/{0}/{1}.asset",SlotsApp.GamePathName, levelName );
			var lvlDef = Resources.LoadAssetAtPath(path, typeof(LevelDefinition)) as LevelDefinition;
			if (! lvlDef)
			{
				D.LogClientError("Level def not found (" + path + ")");
			}
			else
			{
				AddLevelToArray(lvlDef);
				return lvlDef;
			}
		}			
		D.LogClientError("Could not find level " + levelName);
		return levels[0];
	}
	
	public static LevelDefinition GetDefaultLevel()
	{
		LevelDefinition levelDefinition = Instance.GetLastLevelInEditor();
		return levelDefinition;
	}

	public LevelDefinition GetLastLevelInEditor()
	{
		string lastLevel = LoadLastLevelInEditor.GetLastLevel();
		LevelDefinition levelDefinition = null;
		
		// An empty saved name, or one that yields no definition, falls back to the first level.
		if (lastLevel != string.Empty)
		{
			levelDefinition = GetLevelDefinition(lastLevel);
		}

		if (!levelDefinition)
		{
			levelDefinition = Instance.levels[0];
		}

		return levelDefinition;
	}
	
	public void ShowGameTitleSubtitle()
	{
		NGUITools.SetActive(gameTitlePanel.gameObject, true);

		// The level name is used as the localization key.
		gameTitleLabel.text = Localization.Localize(currentLevelName, string.Empty);
		gameTitlePanel.alpha = 0;

		TweenAlpha.Begin(gameTitlePanel.gameObject, .15f, 1);
	}

	public void LoadLevelDelayed()
	{
		transform.parent = null; // set us free, so we don't get destroyed on scene load

		SLCWrapper.LoadLevel(sceneToLoad);

		TrackFirstMachinePlayed();
	}

	#region tracking
	private void TrackFirstMachinePlayed()
	{
		// Only a player at level 1 with less than 1 experience gets the first-machine super
		// property, set to the Game.levelName that SetCurrentLevel filled.
		var trackingComponent = App.GetComponent(typeof(TrackingComponent)) as TrackingComponent;
		if (trackingComponent != null
		    &&
		    trackingComponent.Amplitude != null
		    &&
		    App.Player.level == 1
		    &&
		    App.Player.experience < 1)
		{
			trackingComponent.Amplitude.superProperty(
					Events.PROPERTY_FIRST_MACHINE_PLAYED,
					Game.levelName);
		}
	}
	#endregion	
	
	/* level query helpers - NOTE THESE DO NOT CHANGE THE ACTIVE LEVEL IN THE GAME, these just get the information for stats, etc */
	public static LevelDefinition getLevelDefinition(string levelName)
	{
		// Outside play mode it scans levels and falls back to levels[0]; in play mode it indexes
		// the lobby lookup directly, which throws KeyNotFoundException for a name not in it.
		if (!Application.isPlaying)
		{
			foreach (var definition in Instance.levels)
			{
				if (definition.levelName == levelName)
				{
					return definition;
				}
			}

			return Instance.levels[0];
		}
		else
		{
			return Instance.easyMachines[levelName];
		}
	}
	
	public static bool isMachineComingsoon(string levelName)
	{
		return isMachineComingsoon(getLevelDefinition(levelName));
	}
	
	public static bool isMachineComingsoon(LevelDefinition level)
	{
		// Only timed releases count, and the release instant itself still counts as coming soon.
		if(level.isTimedRelease)
		{
			DateTime checkTime = DateTimeCheat.Now;
			if ( checkTime <= level.releaseDateTime)
			{
				return true;
			}
		}
		return false;
	}
	
	public static bool isMachineExpired(string levelName)
	{
		return isMachineExpired(getLevelDefinition(levelName));
	}

	public static bool isMachineExpired(LevelDefinition level)
	{
		// Limited-time machines count as expired from expirationDateTime onward, that instant
		// included.
		if (level.isLimitedTime)
		{
			DateTime checkTime = DateTimeCheat.Now;
			if (checkTime >= level.expirationDateTime)
			{
				return true;
			}
		}

		return false;
	}

	public static bool isMachineNew(string levelName)
	{
		return isMachineNew(getLevelDefinition(levelName));
	}
	
	public static bool isMachineNew(LevelDefinition level)
	{
		//Two weeks in hours
		double result = level.releaseDateTime.Subtract(DateTimeCheat.Now).TotalHours;
		
		// Release time minus now is negative once released; new means released within the past 336
		// hours, both ends excluded. Example: 24 h ago gives -24, new; 400 h ago gives -400, not
		// new; unreleased gives a positive value, not new.
		if (result > -336 && result < 0)
		{
			return true;
		}
		return false;
	}
	
	public static string getNewlyUnlockedMachine(int playerLevel)
	{
		if (Instance == null)
		{
			D.LogClientError("Found getNewlyUnlockedMachine bug! LevelManager.Instance is null");
		}
		
		// Returns the name of the first lobby level whose unlockLevel equals playerLevel exactly,
		// or null; null entries are logged and skipped.
		for (var i = 0; i < Instance.levels.Length; i++)
		{
			if (Instance.levels[i] == null)
			{
				D.LogClientError("Found getNewlyUnlockedMachine bug! LevelManager.Instance.levels[" + i + "] == null");
			}
			else if (Instance.levels[i].unlockLevel == playerLevel)
			{
				return Instance.levels[i].levelName;
			}
		}
		return null;
	}
	
	//Utils
	public static Color getMachineColor(string machineName)
	{	
		return Instance.GetLevelDefinition(machineName).reelsBG;
	}
	
	public static Color getMachineColor(int machineNumber)
	{
		// Indexes the filtered levels array and returns machineLevelColor, while the name overload
		// returns reelsBG.
		return Instance.levels[machineNumber].machineLevelColor;
	}
	
	private void PrintOutAllLevels()
	{
		for (var i = 0; i < levels.Length; i++)
		{
			if (levels[i] == null)
			{
				D.LogClientError("level["+i+"] is null");
				continue;
			}
			D.LogClientError("level["+i+"].levelName is " + levels[i].levelName);
		}
	}
	
	private LevelDefinition FindLevelDefInArray(string levelName, List <LevelDefinition> localLevels)
	{
		foreach(var lvlDef in localLevels)
		{
			if (lvlDef.levelName == levelName)
			{
				return lvlDef;
			}
		}
		return null;
	}
	
	public void SetLevelDefinition(LevelDefinition levelDefinition)
	{
		if (levelDefinition != null)
		{
			// Replaces the entry with the same name in levels; a name not present is left alone,
			// though GetLevelIndex still logs it.
			int idx = GetLevelIndex(levelDefinition.levelName);
			if (ContainsLevel(levelDefinition.levelName))
				levels[idx] = levelDefinition;
		}
		else
		{
			D.LogClientError("Null level definition set sent");
		}
	}
	
	private void DebugLevelPriceList()
	{
		string prices = string.Empty;
		for (int i=0; i<levels.Length; i++)
		{
			prices = prices + i + ") " + levels[i].levelName + " $" + levels[i].price + "\n";
		}
	}
		
	private void AddLevelToArray(LevelDefinition levelDef)
	{
		// Appends only if that exact object is not already present, growing the array by one.
		for (int i=0; i<levels.Length; i++)
		{
			if ( levels[i] == levelDef )
			{
				return;
			}
		}
		LevelDefinition[] tempLevels = new LevelDefinition[levels.Length + 1];
		Array.Copy(levels, tempLevels, levels.Length);
		tempLevels[tempLevels.Length-1] = levelDef;
		levels = new LevelDefinition[tempLevels.Length];
		Array.Copy(tempLevels, levels, tempLevels.Length);
	}
}
