/*
 * Names the machine state changes: none, unlocked or released.
 */
using UnityEngine;

public enum MachineStateChange
{
	None,
	OnUnlocked,
	OnReleased,
	Any
}
