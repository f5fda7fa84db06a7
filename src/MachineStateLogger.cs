/*
 * Debug display that logs, as errors, each update it receives with the payload, the condition and
 * the machine's level definition.
 */
using UnityEngine;

public class MachineStateLogger : MachineDisplay 
{
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		Debug.LogError(this + " UPDATING DISPLAY. displayRoot=" + displayRoot + " - " + displayRoot.MachineName
		               + " \n... machineInfo = " + machineInfo.ToString() + " \n... condition = " + condition);

		LevelDefinition machineLevelDefinition = LevelManager.getLevelDefinition(displayRoot.MachineName);
		
		Debug.LogError(string.Format("LevelDefinition for {0}: {1}", this.displayRoot.MachineName, machineLevelDefinition));

	}
}
