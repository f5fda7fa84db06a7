/*
 * At startup, shows this object only for one machine type and otherwise deactivates or destroys
 * it, as destroySelf chooses. Without functionOverride it compares the level's machine type with
 * onlyShowIfReelSet; with it, only the engine's Stacked machine type shows the object.
 */
using UnityEngine;

public class ShowBasedOnReelSet : MonoBehaviour
{
	public SlotMachine.MachineType onlyShowIfReelSet;
	public bool destroySelf = false;
    public bool functionOverride = false;
	
	public void Start()
	{
        if (functionOverride)
        {
            if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Stacked)
            {
                NGUITools.SetActive(gameObject, true);
            }
            else if (destroySelf)
            {
                NGUITools.Destroy(gameObject);
            }
            else
            {
                NGUITools.SetActive(gameObject, false);
            }
        }

        else if (LevelManager.CurrentLevel.machineType != onlyShowIfReelSet)
		{
			if (destroySelf)
			{
				NGUITools.Destroy(gameObject);
			}
			else
			{
				NGUITools.SetActive(gameObject, false);
			}
		}
		else
		{
			NGUITools.SetActive(gameObject, true);
		}
	}
	
	public void Update()
	{
	}
}
