/*
 * Groups the display components of one machine button under a root that holds the machine's name
 * and its current state payload. The manager spawns each root, sets MachineName and pushes
 * payloads through UpdateMachineDisplays, which passes each update to every child display. The
 * parameterless overload replays the stored payload with a new condition. A click either refreshes
 * a locked button, opens the VIP early access window, or hands the machine to the manager for
 * launching.
 */
using UnityEngine;

#region Root-Level Display Information
public class MachineDisplayRoot : MonoBehaviour {
	public string MachineName;
	public string MachineDisplayName;
	public MachineStatePayload MachineState;
	
	#region Privates
	private bool initialized = false;
	
	[SerializeField] private MachineDisplay[] childDisplayComponents;
	/// <summary>
	/// Outside play mode the children are collected again on every access, and each one gets this
	/// root as its displayRoot. In play mode the serialized array is returned as it is, so that
	/// wiring must already be saved in the scene or prefab.
	/// </summary>
	private MachineDisplay[] ChildDisplayComponents
	{
		get
		{
			if(!Application.isPlaying) { childDisplayComponents = null; }

			if(childDisplayComponents == null || !initialized)
			{
				if(!Application.isPlaying)
				{
					childDisplayComponents = GetComponentsInChildren<MachineDisplay>(true);
					foreach (MachineDisplay display in childDisplayComponents)
					{
						display.displayRoot = this;
					}
				}

				if(Application.isPlaying)
				{
					initialized = true;
				}
			}

			return childDisplayComponents;
		}
	}
	#endregion

	#region Interface
	public void UpdateMachineDisplays(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		MachineState = machineInfo;
		MachineDisplayName = machineInfo.machineDisplayName;
		foreach (var display in ChildDisplayComponents)
		{
			if(display)
			{
				display.UpdateDisplay(machineInfo, condition);
			}
		}
	}
	public void UpdateMachineDisplays(UpdateCondition condition)
	{
		foreach (var display in ChildDisplayComponents)
		{
			if(display)
			{
				display.UpdateDisplay(MachineState, condition);
			}
		}
	}
	#endregion

	private int clickCount = 0;
	public void DoClick()
	{
		if(MachineState.LockedState.IsLocked() && !MachineNewTemporaryUnlock.isNewTemporaryUnlocked(MachineName) && !MachineVIPEarlyUnlock.isVIPEarlyUnlocked(MachineName))
		{
			if (Application.isEditor)
			{
				clickCount++;
				// In the editor, the sixth locked click clears coming soon, expiry and the level
				// gate; download-only locking is left as it is.
				if (clickCount >= 6)
				{
					MachineState.LockedState.ComingSoon = false;
					MachineState.LockedState.IsExpired = false;
					MachineState.LockedState.UnlockLevel = 0;
				}
			}
			UpdateMachineDisplays(UpdateCondition.OnClickedLocked);
		}
		else
		{
			// A machine with VIP early unlock, for a player below the static requirement (for
			// example VIP level 2 against 3), opens the early access window tinted with the
			// level's reel background colour instead of launching.
			if(MachineVIPEarlyUnlock.isVIPEarlyUnlocked(MachineName) && VipHandler.Instance.GetVIPLevel() < MachineVIPEarlyUnlock.vipLevelRequired)
			{
				LevelDefinition currentLevel = LevelManager.getLevelDefinition(MachineName);
				ConnectionlessPopupSingleton<VIPEarlyAccessInfoWindow>.Instance.borderColor.color = new Color(currentLevel.reelsBG.r,currentLevel.reelsBG.g,currentLevel.reelsBG.b, 1);
				ConnectionlessPopupSingleton<VIPEarlyAccessInfoWindow>.Instance.machineSprite.spriteName = MachineName;
				ConnectionlessPopupSingleton<VIPEarlyAccessInfoWindow>.Instance.logoSprite.spriteName = MachineName+"_title";
				LevelManager.Instance.SetCurrentLevel(MachineName);
				ConnectionlessPopupManager.EnableWindow<VIPEarlyAccessInfoWindow>(128);
			}
			else
			{
				MonoSingleton<MachineStateManager>.Instance.HandleUnlockedMachineClicked(MachineName, this);
			}
		}
	}
}
#endregion
