/*
 * Holds the serializable lock and state data for one machine button; IsLocked decides from it
 * whether the button counts as locked.
 */
using System;
using UnityEngine;

[Serializable]
public class MachineLockedInfo
{
	public bool ComingSoon;
	public bool TimedRelease;
	public string ReleaseDate;
	public bool IsExpired;
	public bool LimitedRelease;
	public string ExpirationDate;
	public bool DownloadOnly;
	public bool Downloaded;
	public int UnlockLevel;
    
	/// <summary>
	/// Any one condition locks the machine: coming soon, expired, download-only without the
	/// download, or an unlock level above the player's level, e.g. UnlockLevel 10 with the player
	/// at level 8.
	/// </summary>
	public bool IsLocked()
	{
		if(ComingSoon) { return true; }
		if(IsExpired) { return true; }
		if(DownloadOnly && !Downloaded) { return true; }
		if(UnlockLevel > App.Player.level) { return true; }
		return false;
	}

	public override string ToString()
	{
		return string.Format("[MachineLockedInfo] ComingSoon={0}, TimedRelease={1}, ReleaseDate={2}, IsExpired={3}, LimitedRelease={4}, ExpirationDate={5}, DownloadOnly={6}, Downloaded={7}, UnlockLevel={8},", ComingSoon, TimedRelease, ReleaseDate, IsExpired, LimitedRelease, ExpirationDate, DownloadOnly, Downloaded, UnlockLevel);
	}
}

[Serializable]
public class MachineStatePayload
{
	public MachineLockedInfo LockedState;
	public bool IsNew;
	/// <summary>
	/// Stays null when the level definition has no display name, and the root copies that null into
	/// MachineDisplayName.
	/// </summary>
	public string machineDisplayName;

	public MachineStatePayload(MachineLockedInfo lockedState, bool isNew)
	{
		LockedState = lockedState;
		IsNew = isNew;
	}

	public override string ToString()
	{
		return string.Format("[MachineStatePayload] IsNew={0}, LockedState={1}", IsNew, LockedState.ToString());
	}
}
