/*
 * Base for each machine display part: it reaches its machine through displayRoot and redraws in
 * UpdateDisplay, given a state payload and the reason for the update.
 */
using UnityEngine;

public abstract class MachineDisplay : MonoBehaviour 
{
	[SerializeField] public MachineDisplayRoot displayRoot;

	public abstract void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition);
}
