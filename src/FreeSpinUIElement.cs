/*
 * Hides its own game object on enable unless the slots engine's current machine type is in the
 * configured list, which defaults to ReelsOne.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeSpinUIElement : MonoBehaviour
{

	[Header("Show this element if machine type(s):")]

	public List<SlotMachine.MachineType> machineType = new List<SlotMachine.MachineType>(new SlotMachine.MachineType[] {
			SlotMachine.MachineType.ReelsOne
	});
   
   public  void OnEnable()
    {
		if (!machineType.Contains(SlotsEngine.Instance.machine.type))
        {
			NGUITools.SetActiveSelf(this.gameObject, false);
		}
	}
}
