/*
 * Lets only the conditions listed in onlyConditionsToUpdate reach DoUpdateDisplay, which
 * subclasses override. An empty list blocks every update, and a duplicate entry still leads to a
 * single call.
 */
using UnityEngine;

public class MachineDisplayUpdateSpecific : MachineDisplay 
{	
	[SerializeField]
	private UpdateCondition[] onlyConditionsToUpdate;

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		foreach (UpdateCondition cnd in onlyConditionsToUpdate)
		{
			if (condition == cnd)
			{
				DoUpdateDisplay(machineInfo);
				return;
			}
		}
	}

	public virtual void DoUpdateDisplay(MachineStatePayload machineInfo)
	{
	}

}
