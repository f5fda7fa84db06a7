/*
 * Runs Execute on filtered updates: on every one for MachineStateChange.Any, otherwise only when
 * the watched flag turns from true to false between two updates.
 */
using UnityEngine;

public class MachineDisplayStateChangeSpecific : MachineDisplayUpdateSpecific 
{
	[SerializeField] MachineStateChange stateChangeToCareAbout;
	/// <summary>
	/// Starts false, so the first update only records the flag and cannot fire Execute.
	/// </summary>
	bool previousState = false;

	public override void DoUpdateDisplay(MachineStatePayload machineInfo)
	{
		base.DoUpdateDisplay (machineInfo);
		
		if (stateChangeToCareAbout == MachineStateChange.Any)
		{
			Execute(machineInfo);
		}else{
			bool currentState = GetCaredAboutState(machineInfo);
			// For OnReleased this fires when ComingSoon clears; for OnUnlocked it fires when
			// UnlockLevel stops exceeding the player's level.
			if (previousState == true && currentState == false)
			{
				Execute(machineInfo);
			}
			previousState = currentState;
		}


	}


	bool GetCaredAboutState(MachineStatePayload machineInfo)
	{
		switch (stateChangeToCareAbout)
		{
		case MachineStateChange.OnReleased:
			return machineInfo.LockedState.ComingSoon;
		case MachineStateChange.OnUnlocked:
			return (machineInfo.LockedState.UnlockLevel > App.Player.level);
		}

		// Any other option keeps the flag true, so no falling edge occurs and Execute never runs
		// for it.
		return true;
	}

	public virtual void Execute(MachineStatePayload machineInfo)
	{

	}


}
