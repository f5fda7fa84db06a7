/*
 * Builds one button per machine from the level definitions, keeps a map from machine name to
 * buttons, and reapplies lock state whenever server data, downloads, sales or high roller mode
 * change. InitializeAndGenerateButtons registers observers and runs the spawning coroutine. Once
 * the buttons exist, that coroutine starts downloads, enables launching and applies sale and event
 * unlocks. Later refreshes rebuild payloads with GeneratePayload, push them to every root through
 * TellRootsToUpdate, and then apply forced unlocks and, while that mode is on, the high roller
 * rule on top. Clicks come back through HandleUnlockedMachineClicked, which launches the level
 * and then blocks further clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MachineStateManager : MonoSingleton<MachineStateManager>
{
	#region Inspector
	[SerializeField][Tooltip("The machine button prefab to use for this game.")] private MachineDisplayRoot machineDisplayPrefab;
	[SerializeField][Tooltip("The place where all machine buttons should live when spawned.")] private GameObject machineDisplayParent;
	[SerializeField] private int numButtonCopies = 1;
	[Tooltip("The camera that will be used to view the machines. Not Required, only used to disallow clicking on partially visible Machines.")] public Camera viewingCamera;
	#endregion

	#region Privates
	// Used to ensure the machine isn't clicked more than once in very quick succession.
	private bool levelIsLoading = false;
	
	private bool machinesCreated = false;
	private MachineDisplayRoot newMachineDisplay;
	private MachineButton machineButton;
	/// <summary>
	/// This is the same instance as the payloads field, so every later GetMachineStates call clears
	/// and refills it.
	/// </summary>
	private Dictionary<string, MachineStatePayload> machineStates;
	/// <summary>
	/// Maps a machine name to all of its spawned roots. Only PopulateMachineButtons fills it, so
	/// lookups made before it finishes find nothing.
	/// </summary>
	private Dictionary<string, List<MachineDisplayRoot>> machineButtons = new Dictionary<string, List<MachineDisplayRoot>>();
	private System.DateTime machineDisplayStart;
	private double machineDisplaysUpdatedTimeTaken = 0.0;
	private int machineDisplaysCountedInAverageUpdate = 0;
	private System.DateTime machinePrefabStart;
	private double machinePrefabInstantiationTimeTaken = 0.0;
	private int machinePrefabsInstantiated = 0;
	#endregion

	#region Default MonoBehaviour Methods
	/// <summary>
	/// Waits three frames before spawning, then one frame after each spawn and one after each
	/// update, so buttons appear gradually instead of all in one frame.
	/// </summary>
	IEnumerator PopulateMachineButtons() {
		machineStates = GetMachineStates();

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		foreach (var statePair in machineStates)
		{
			newMachineDisplay = NGUITools.AddChild(this.machineDisplayParent,
			                                        this.machineDisplayPrefab.gameObject).GetComponent<MachineDisplayRoot>();

			newMachineDisplay.name = "MachineDisplayRoot_" + statePair.Key;
			newMachineDisplay.MachineName = statePair.Key;

			yield return new WaitForEndOfFrame();

			// The state object from machineStates becomes this root's MachineState, so later
			// forced unlocks edit that same object.
			newMachineDisplay.UpdateMachineDisplays(statePair.Value, UpdateCondition.OnFirstCreated);

			if(!machineButtons.ContainsKey(statePair.Key))
			{
				List<MachineDisplayRoot> newList = new List<MachineDisplayRoot>();
				newList.Add(newMachineDisplay);
				machineButtons.Add(statePair.Key, newList);
			}
			else
			{
				machineButtons[statePair.Key].Add(newMachineDisplay);
			}

			yield return new WaitForEndOfFrame();
		}

		// From this point OnDataReady refreshes the buttons; a server update that arrives earlier
		// is ignored.
		machinesCreated = true;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnMachinesCreated");

		DownloadMachines();

		yield return new WaitForEndOfFrame();

		// UnlockAllMachines also turns launching on, which Start turned off, so clicks launch only
		// after every button exists.
		UnlockAllMachines();
		UnlockTemporaryMachines();

		//update highroller stuff
		if(HighRollerManager.isEnabled)
		{
			OnHighRollerChange(null);
		}
	}

	void Update()
	{
		// 1 key & editor
		if (Input.GetKeyDown(KeyCode.Alpha1) && Application.isEditor)
		{
			// Editor only: replays the first level's stored state through its roots as a server
			// update.
			TellRootsToUpdate(LevelManager.Instance.levels[0].levelName, UpdateCondition.OnServerUpdated);
		}
	}

	void UnlockTemporaryMachines()
	{
		// While the unlock-all event modifier is active, every machine is forced open here,
		// including download-only machines that are not yet downloaded and that UnlockAllMachines
		// skips. Otherwise only temporary unlock scenes are opened.
		bool eventModifierActive =
			MonoSingletonSelfGenerating<GameplayModifiers>.Instance.IsModifierActive("mod_unlock_all_machines");

		foreach (KeyValuePair<string,List<MachineDisplayRoot>> machineButtonList in machineButtons)
		{
			var machineName = machineButtonList.Key;

			if (ShowSceneManager.IsTemporaryUnlockScene(machineName) || eventModifierActive)
			{
				foreach (var machineRoot in machineButtonList.Value)
				{
					this.ForceMachineDisplayUnlock(machineRoot);
				}
			}
		}
	}

	void UnlockAllMachines()
	{
		this.AllowMachineLaunching(true);

		bool largestTSActive = MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale5_UnlockMachines);
		bool eventModifierActive =
			MonoSingletonSelfGenerating<GameplayModifiers>.Instance.IsModifierActive("mod_unlock_all_machines");
		// When neither the unlock-machines timed sale nor the event modifier is active, nothing is
		// unlocked, but launching was already enabled above.
		if (!largestTSActive && !eventModifierActive)
		{
			return;
		}

		foreach (KeyValuePair<string,List<MachineDisplayRoot>> machineButtonList in machineButtons)
		{
			var machine = machineButtonList.Key;

			//A good exception here would be to ignore download only levels that are not downloaded.
			bool isDownloadOnlyLevel = LevelManager.Instance.GetLevelDefinition(machine).downloadOnly;
			bool isDownloaded = LoadRemoteAsset.Instance.AssetLoaded(machine);
			// Download-only machines whose bundle is not loaded keep their current display.
			if (isDownloadOnlyLevel && !isDownloaded)
			{
				continue;
			}
				
			//unlock all machines
			foreach (var machineRoot in machineButtonList.Value)
			{
				this.ForceMachineDisplayUnlock(machineRoot);
			}
		}
	}

	void UnlockJackpotModifier()
	{
		bool isJackpotSaleActive = MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale1_Jackpot);
		if (!isJackpotSaleActive)
		{
			return;
		}

		//Switch the display over. Without querying the server just yet.
		foreach (KeyValuePair<string,List<MachineDisplayRoot>> machineButtonList in machineButtons)
		{			
			// Only the first root of each machine receives the LTOPurchased condition, and it uses
			// that root's stored payload.
			machineButtonList.Value[0].UpdateMachineDisplays(UpdateCondition.LTOPurchased);
		}
	}

	/// <summary>
	/// Returns true as soon as any easy machine reports IsStillLocked, and false when there are
	/// none.
	/// </summary>
	public bool StillHaveLockedMachines()
	{
		foreach (var machine in LevelManager.Instance.EasyMachines)
		{
			if (machine.Value.IsStillLocked == true)
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region Notification-Driven Methods
	public void InitializeAndGenerateButtons()
	{
		// Observers are registered before the coroutine starts, so a notification that arrives
		// during spawning still reaches this object; OnDataReady ignores it until machinesCreated
		// is set.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHighRollerChange");

		base.StartCoroutine(PopulateMachineButtons());
	}
	void Start()
	{

		// Launching stays off until UnlockAllMachines runs at the end of button population.
		AllowMachineLaunching(false);

		RegisterListener();
	}
	private void RegisterListener() {
		NotificationCenter.DefaultCenter.AddObserver(this, "LTOPurchased");
	}
		

	/// <summary>
	/// Runs on the LTOPurchased notification: reapplies the sale unlocks first, then the jackpot
	/// display.
	/// </summary>
	void LTOPurchased() {
		UnlockAllMachines();
		UnlockJackpotModifier();
	}

	void OnDestroy() {
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnHighRollerChange");
	}

	void OnDataReady(Notification notification) {
		if(this.machinesCreated)
		{
			this.UpdateAndRefreshAllMachines(UpdateCondition.OnServerUpdated);
		}
	}

	void OnHighRollerChange(Notification notification){

		bool newStateIsEnabled = HighRollerManager.isEnabled;

		//update high roller button disables
		foreach (var machine in machineButtons)
		{
			//calc state
			LevelDefinition levelDef = LevelManager.getLevelDefinition(machine.Key);
            
			if(levelDef.highRollerEnabled == true)
			{
				//skip it, high rollers only
			}
			else
			{
				MachineStatePayload state = QueryState(machine.Key);
                    
				// While high roller mode is on, every machine not flagged for high rollers becomes
				// download-only and not downloaded, so IsLocked returns true for it. While the
				// mode is off, the opposite values let that check pass. Each pass starts from a
				// fresh payload, so any earlier forced unlock on those buttons is replaced.
				state.LockedState.Downloaded = !newStateIsEnabled;
				state.LockedState.DownloadOnly = newStateIsEnabled;
				foreach (var machineButton in machine.Value)
				{
					machineButton.UpdateMachineDisplays(state, UpdateCondition.OnServerUpdated);
				}
			}
		}
	}
	#endregion

	#region Calculations
	Dictionary<string, MachineStatePayload> payloads;

	Dictionary<string, MachineStatePayload> GetMachineStates()
	{
		// The dictionary is reused across calls, so callers holding an earlier result see it
		// cleared and refilled.
		if(payloads != null) { payloads.Clear(); }
		else { payloads = new Dictionary<string, MachineStatePayload>(); }

		foreach (var machine in LevelManager.Instance.EasyMachines)
		{
			MachineStatePayload machinePayload = GeneratePayload(machine.Value);
			payloads.Add(machine.Key, machinePayload);
		}
		return payloads;
	}

	/// <summary>
	/// Builds a new lock info from the level definition on every call, so each result is a separate
	/// object from all earlier payloads.
	/// </summary>
	MachineStatePayload GeneratePayload(LevelDefinition levelDef)
	{
		bool isTimedRelease = levelDef.isTimedRelease;
		string releaseDate = levelDef.releaseDate;
		bool isExpired = LevelManager.isMachineExpired(levelDef);
		bool limitedRelease = levelDef.isLimitedTime;
		string expirationDate = levelDef.expirationDate;
		bool downloadOnly = levelDef.downloadOnly;
		bool downloaded = LoadRemoteAsset.Instance.AssetLoaded(levelDef.levelName, levelDef.bundleVersion);
		bool comingSoon = LevelManager.isMachineComingsoon(levelDef);
		int unlockLevel = levelDef.unlockLevel;

		MachineLockedInfo lockedState = new MachineLockedInfo();
		lockedState.ComingSoon = comingSoon;
		lockedState.TimedRelease = isTimedRelease;
		lockedState.ReleaseDate = releaseDate;
		lockedState.IsExpired = isExpired;
		lockedState.LimitedRelease = limitedRelease;
		lockedState.ExpirationDate = expirationDate;
		lockedState.DownloadOnly = downloadOnly;
		lockedState.Downloaded = downloaded;
		lockedState.UnlockLevel = unlockLevel;

		bool isNew = LevelManager.isMachineNew(levelDef);
        
		MachineStatePayload payload = new MachineStatePayload(lockedState, isNew);
				
		if (!string.IsNullOrEmpty(levelDef.displayName))
		{
			payload.machineDisplayName = levelDef.displayName;
		}
		
		return payload;
	}

	MachineStatePayload QueryState(string machineName)
	{
		return GeneratePayload(LevelManager.getLevelDefinition(machineName));
	}
	#endregion

	#region Downloading and Updates
	/* download all machines. */
	void DownloadMachines()
	{
		// Requests only the bundles that are not already loaded at the listed version.
		foreach (var machine in LevelManager.Instance.MachinesToDownload)
		{
			if (LoadRemoteAsset.Instance.AssetLoaded(machine.Key, machine.Value))
			{
				continue;
			}
			LoadRemoteAsset.Instance.DownloadBundle(machine.Key, machine.Value);
		}
	}
	public void NotifyMachineDownloaded(string machineName)
	{
		// Names outside EasyMachines have no buttons and are ignored, which also avoids the
		// missing-key log in TellRootsToUpdate.
		if(!LevelManager.Instance.EasyMachines.ContainsKey(machineName)) { return; }

		MachineStatePayload payload = QueryState(machineName);
		TellRootsToUpdate(machineName, UpdateCondition.OnDownloaded, payload);
	}

	void UpdateAndRefreshAllMachines(UpdateCondition condition)
	{
		// Order matters. Fresh payloads go out first, then the temporary and sale unlocks are
		// applied on top. While high roller mode is on, OnHighRollerChange runs last and hands
		// every machine not flagged for high rollers a fresh payload again, as at population.
		var machineStates = GetMachineStates();
		foreach (var machine in machineStates)
		{
			TellRootsToUpdate(machine.Key, condition, machine.Value);
		}
		UnlockTemporaryMachines();
		UnlockAllMachines();

		if(HighRollerManager.isEnabled)
		{
			OnHighRollerChange(null);
		}
	}
	#endregion
	
	#region Clicking & Triggered Functions
	/// <summary>
	/// Null until a click has passed the launch checks in HandleUnlockedMachineClicked.
	/// </summary>
	public LevelDefinition SelectedLevel
	{
		get
		{
			if (null != this.ClickedDisplay)
			{
				return LevelManager.getLevelDefinition(this.ClickedDisplay.MachineName);
			}
			else
			{
				return null;
			}
		}
	}

	// User clicked a machine.
	[HideInInspector] public MachineDisplayRoot ClickedDisplay;
	/// <summary>
	/// Returns without side effects while a level is loading or launching is disabled; otherwise it
	/// records the machine for dalnevex tracking and tries to launch.
	/// </summary>
	public void HandleUnlockedMachineClicked(string machineName, MachineDisplayRoot clickedDisplay)
	{
		// Current level is loading, so don't allow click.
		if (this.levelIsLoading)
		{
			return;
		}

		// Launching may be disabled.
		if (!this.allowMachineLaunching)
		{
			return;
		}

		DalneVexCollectionsManager.lastMachineName = machineName;

		bool transitionStarted = LaunchLevel(machineName);

		if (!transitionStarted)
		{
			return;
		}

		// If the level transition actually happened, don't do other click actions
		if (HighRollerManager.isTransitioning)
		{
			return;
		}

		ForceMachineDisplayUnlock(clickedDisplay);

		// MachineTransitionTweenManager also returns this display's transform as the push-away
		// point.
		this.ClickedDisplay = clickedDisplay;

		clickedDisplay.UpdateMachineDisplays(UpdateCondition.OnClickedUnlocked);

		NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelLoadingSoon");
	}

	// Updates every display root of a machine, forcing it unlocked where a temporary or VIP unlock applies.
	public void TellRootsToUpdate(string machineName, UpdateCondition condition, MachineStatePayload machineState = null) {
		// Ensure that the machine button has been populated thus far.
		if (!machineButtons.ContainsKey(machineName)) {
			D.LogClientError("machineButtons does not contain " + machineName);
			return;
		}

		foreach (var machineRoot in machineButtons[machineName])
		{
			// A null state makes each root replay its own stored MachineState with the new
			// condition.
			if (machineState == null)
			{
				machineRoot.UpdateMachineDisplays(condition);
			}
			else
			{
				machineRoot.UpdateMachineDisplays(machineState, condition);
			}
		}

		// Temporary, new-temporary and VIP early unlocks are applied after the regular update, so
		// they override whatever lock the payload carried.
		if (ShowSceneManager.IsTemporaryUnlockScene(machineName) || MachineNewTemporaryUnlock.isNewTemporaryUnlocked(machineName) || MachineVIPEarlyUnlock.isVIPEarlyUnlocked(machineName)) {
			foreach (var machineRoot in machineButtons[machineName])
			{
				this.ForceMachineDisplayUnlock(machineRoot);
			}
		}

	}

	public bool LaunchLevel(string levelName = "")
	{
		// When SetCurrentLevel returns false nothing changes here: no transition starts and
		// levelIsLoading keeps its value.
		bool validLaunch = LevelManager.Instance.SetCurrentLevel(levelName, true);
		if (!validLaunch)
		{
			// Launch returned false or was ignored. Bail.
			return false;
		}

		LevelManager.Instance.StartTransitionToLevel();

		// Mark that a level is now loading so we don't allow other level clicks.
		this.levelIsLoading = true;

		// Store the lastMachine in the DalneVexCollectionsManager so that all DalneVex Soon
		// crap will work properly.
		DalneVexCollectionsManager.lastMachineName = levelName;

		return true;
	}

	// Visually make the machine button appear unlocked, regardless of what the server reports.
	void ForceMachineDisplayUnlock(MachineDisplayRoot machineRoot)
	{
		// Only coming soon, the level gate and expiry are cleared. DownloadOnly and Downloaded are
		// untouched, so a download-only machine without its bundle still reads as locked. The
		// payload edited here may be the same object held by other roots of this machine.
		machineRoot.MachineState.LockedState.ComingSoon = false;
		machineRoot.MachineState.LockedState.UnlockLevel = 0;
		machineRoot.MachineState.LockedState.IsExpired = false;
		machineRoot.UpdateMachineDisplays(UpdateCondition.OnServerUpdated);
	}
	#endregion
	
	#region Disallow Machine Launching

	/// <summary>
	/// Gets a value indicating whether this instance is machine launching allowed.
	/// </summary>
	/// <value><c>true</c> if this instance is machine launching allowed; otherwise, <c>false</c>.</value>
	public bool isMachineLaunchingAllowed
	{
		get { return this.allowMachineLaunching; }
	}

	private bool allowMachineLaunching = true;

	/// <summary>
	/// Allows the machine launching.
	/// </summary>
	public void AllowMachineLaunching(bool state)
	{
		this.allowMachineLaunching = state;
	}
	#endregion

	/// <summary>
	/// Returns the first root for the level; a level with no entry in machineButtons throws
	/// KeyNotFoundException.
	/// </summary>
	private MachineDisplayRoot GetAMachineForLevel(string levelName)
	{
		return machineButtons[levelName][0];
	}

	public static void LaunchTournamentSlot(string levelName, decimal price, bool isFree)
	{
		var machine = MonoSingleton<MachineStateManager>.Instance.GetAMachineForLevel(levelName);
		if (null == machine) { return; }

		// Both tournament flags are set before the click launches the level (once).
		Game.tournamentMode = true;  // Started from lobby.
		Game.wasPlayingTournamentMode = Game.tournamentMode;
		MonoSingleton<MachineStateManager>.Instance.HandleUnlockedMachineClicked(levelName, machine);
		PlayerScore.Instance.RemoveCredits(price);
		
		// The event name carries only the whole part of the price, e.g. 2.5 adds " 2", while the
		// exact price goes in the Amount field.
		App.Tracker.track(Events.TOURNAMENT_SPEND + " " + System.Math.Truncate(price), "Amount", price);
		
		CameraManager.Instance.EnableCamerasExcept(CameraManager.Instance.CurrentlyActiveCamera, 0.3f,CameraManager.Instance.CurrentlyActiveGameObject);
	}

	public static void LaunchBYOCMachine(string levelName)
	{
		MachineDisplayRoot machine = MonoSingleton<MachineStateManager>.Instance.GetAMachineForLevel(levelName);
		MonoSingleton<MachineStateManager>.Instance.HandleUnlockedMachineClicked(levelName, machine);

		CameraManager.Instance.EnableCamerasExcept(CameraManager.Instance.CurrentlyActiveCamera, 0.3f,CameraManager.Instance.CurrentlyActiveGameObject);
	}

	public void ClickAMachine(string levelName)
	{
		// Uses the first root for the level and throws KeyNotFoundException when the level has no
		// buttons.
		var machine = machineButtons[levelName][0];
		HandleUnlockedMachineClicked(levelName, machine);
	}
}
