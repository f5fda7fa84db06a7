/*
 * Shows a machine's level, experience text and experience slider through the shared
 * MachineLeveling instance. The instance is requested from InstantiatorManager with
 * onMachineLeveling as callback. If no instance is returned, the object is hidden until the
 * callback delivers one, reactivates it and fills the same three widgets.
 */
using UnityEngine;

public class MachineLevelingDisplay : MachineDisplayUpdateSpecific 
{
	public UILabel machineLevelLabel;
	public UILabel machineExpLabel;
	public UISlider machineExpSlider;

	/// <summary>
	/// Set by the direct lookup and again by the callback, whichever supplies the instance.
	/// </summary>
	MachineLeveling machineLevelingInstance;

	/// <summary>
	/// Cached so onMachineLeveling, which runs later, can pass the level name of the machine last
	/// updated.
	/// </summary>
	LevelDefinition levelDef;

	public override void DoUpdateDisplay(MachineStatePayload machineInfo)
	{
		DoMachineLevelDisplayStuff(machineInfo);
		base.DoUpdateDisplay(machineInfo);
	}

	void DoMachineLevelDisplayStuff (MachineStatePayload machineInfo)
	{
		levelDef = LevelManager.getLevelDefinition(displayRoot.MachineName);

		machineLevelingInstance = InstantiatorManager.GetInstanceOfType("MachineLeveling", 
		                                                                false, 
		                                                                onMachineLeveling) as MachineLeveling;

		// A null result hides the display; onMachineLeveling shows it again once the instance
		// arrives.
		if (machineLevelingInstance == null)
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}

		// In the editor the display stays visible but its labels are not filled in.
		if (!Application.isPlaying)
		{
			return;
		}


		// All four references must be set, because updateExperienceUIQuick writes to each of the
		// three widgets.
		if (machineLevelingInstance && machineLevelLabel
		    && machineExpLabel && machineExpSlider) {
			
			machineLevelingInstance.updateExperienceUIQuick(machineLevelLabel,
			                                           machineExpLabel, 
			                                           machineExpSlider, 
			                                           levelDef.levelName);
		}
	}

	/// <summary>
	/// Ignored outside play mode, matching the editor early return in DoMachineLevelDisplayStuff.
	/// </summary>
	void onMachineLeveling(Component comp)
	{
		if (!Application.isPlaying)
		{
			return;
		}

		machineLevelingInstance = (comp as MachineLeveling);
		
		NGUITools.SetActive(gameObject, true);
		
		if (machineLevelingInstance && machineLevelLabel
		    && machineExpLabel && machineExpSlider) {
			
			machineLevelingInstance.updateExperienceUIQuick(machineLevelLabel,
			                                                machineExpLabel, 
			                                                machineExpSlider, 
			                                                levelDef.levelName);
		}
	}
}
