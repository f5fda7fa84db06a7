/*
 * Active only for a released machine that is download-only and not yet downloaded; invert makes it
 * active in every other case instead.
 */
using UnityEngine;

public class MachineDownloading : MachineDisplay 
{
	[SerializeField] bool invert;

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		bool show = !machineInfo.LockedState.ComingSoon && (machineInfo.LockedState.DownloadOnly && !machineInfo.LockedState.Downloaded);
		if (invert)
		{
			NGUITools.SetActive(gameObject, !show);
		}
		else
		{
			NGUITools.SetActive(gameObject, show);
		}
	}
}
