/*
 * Once at Start, deactivates this object when the current level's machine type equals reelSet, or,
 * with invert, when it differs.
 */
using UnityEngine;

public class HideBasedOnReelSet : MonoBehaviour 
{
	public SlotMachine.MachineType reelSet;
	public bool invert;
	
	//---------------------------------

	void Start()
	{
		if (!invert)
		{
			if (reelSet == LevelManager.CurrentLevel.machineType)
		    {
				NGUITools.SetActive(gameObject, false);
		    }
		}
		else
		{
			if (reelSet != LevelManager.CurrentLevel.machineType)
		    {
				NGUITools.SetActive(gameObject, false);
		    }
		}
	}

	//---------------------------------
}
