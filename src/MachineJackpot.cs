/*
 * Links the machine's progressive jackpot to its UIJackpot widget and registers it with JackPots.
 * On an LTO purchase the widget total is reset first. On machines without a progressive jackpot,
 * the object is destroyed in play mode and deactivated in the editor.
 */
using UnityEngine;

public class MachineJackpot : MachineDisplay 
{
	[SerializeField] private UIJackpot uiJackPot;
	
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (condition == UpdateCondition.LTOPurchased)
		{
			UpdateJackpotValueWithLTO();
		}
		
		LevelDefinition machineLevelDefinition = LevelManager.getLevelDefinition(displayRoot.MachineName);

		// After a click, the level definition's current jackpot is stored again under the machine
		// name.
		if (condition == UpdateCondition.OnOtherClicked || condition == UpdateCondition.OnClickedUnlocked)
		{
			JackPots.ModifyAdd(displayRoot.MachineName, machineLevelDefinition.jackpot);
		}

		bool showJackpotsOnMachine = machineLevelDefinition.progressiveJackPot;
		if (showJackpotsOnMachine)
		{
			ProgressiveJackpot jackpot = JackPots.GetJackpotFromLevelName(machineLevelDefinition.levelName);

			// When none is registered yet, a new ProgressiveJackpot(0) is created, then seeded
			// from the level definition just below.
			if (jackpot == null){jackpot = new ProgressiveJackpot(0);}
			
			jackpot.Seed = machineLevelDefinition.jackpotSeed;
				
			if (uiJackPot != null)
			{
				uiJackPot.jackPot = jackpot;
				uiJackPot.Init();
			}

			machineLevelDefinition.jackpot = jackpot;

			JackPots.ModifyAdd(machineLevelDefinition.levelName, jackpot);
		}
		else
		{
			// Outside play mode the object is only hidden by the SetActive below, so edit-time
			// scenes keep it.
			if (Application.isPlaying)
			{
				NGUITools.Destroy(gameObject);
				return;
			}
		}
		
		NGUITools.SetActive(gameObject, showJackpotsOnMachine);
	}
	
	private void UpdateJackpotValueWithLTO()
	{
		if (uiJackPot != null)
		{
			uiJackPot.ResetTotal();
		}
	}
}
