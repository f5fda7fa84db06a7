/*
 * Shows the machine's release date and keeps this object active only while the machine is marked
 * coming soon. A machine under a temporary new-release unlock or a VIP early unlock hides it
 * regardless.
 */
using UnityEngine;

public class MachineComingSoon : MachineDisplay 
{
	public UILabel releaseDateLabel;

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (null != releaseDateLabel)
		{
			releaseDateLabel.text = machineInfo.LockedState.ReleaseDate;
		}

		if (MachineNewTemporaryUnlock.isNewTemporaryUnlocked(displayRoot.MachineName) ||
		    MachineVIPEarlyUnlock.isVIPEarlyUnlocked(displayRoot.MachineName))
		{
			NGUITools.SetActive(gameObject, false);
		}
		else
		{
			NGUITools.SetActive(gameObject, machineInfo.LockedState.ComingSoon);
		}
	}
}
