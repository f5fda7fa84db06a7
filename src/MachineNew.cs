/*
 * Marks a timed-release machine as new. The badge shows when LevelManager reports the machine new,
 * or, in the editor only, when its release date fell within the last 14 days; machines without a
 * timed release never show it.
 */
using UnityEngine;

public class MachineNew : MachineDisplay 
{
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// Sets a default first: off for machines without a timed release; the branch below settles
		// timed releases.
		NGUITools.SetActive(gameObject, machineInfo.LockedState.TimedRelease);

		if (machineInfo.LockedState.TimedRelease)
		{
			LevelDefinition machineLevelDefinition = LevelManager.getLevelDefinition(displayRoot.MachineName);
			
			if(LevelManager.isMachineNew(machineLevelDefinition) || EditorTestSaysIsNew(machineInfo.LockedState))
			{
				NGUITools.SetActive(gameObject, true);
			}
			else
			{
				NGUITools.SetActive(gameObject, false);
			}
		}
	}

	/// <summary>
	/// Only in the editor: parses ReleaseDate and treats it as new when it lies between 336 hours
	/// (14 days) ago and now. For example, a release 100 hours ago gives -100, which is inside the
	/// range; a date that fails to parse gives false.
	/// </summary>
	private bool EditorTestSaysIsNew(MachineLockedInfo lockedState)
	{
		if (Application.isPlaying)
		{
			return false;
		}

		System.DateTime result;
		if (System.DateTime.TryParse(lockedState.ReleaseDate, out result))
		{
			double totalHours = result.Subtract(DateTimeCheat.Now).TotalHours;

			if (totalHours > (-(14) * 24) && totalHours < 0)
			{
				return true;
			}
			else
			{
				return false;
			}						


		}
		else
		{
			return false;
		}
	}
}
