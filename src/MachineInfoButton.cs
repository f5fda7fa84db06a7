/*
 * On click, makes this machine the current level and opens the transition info screen. It does
 * nothing without a displayRoot or with an empty machine name.
 */
using UnityEngine;

public class MachineInfoButton : MachineDisplay 
{
	private string MachineName {
		get {
			return (displayRoot != null) ? displayRoot.MachineName : string.Empty;
		}
	}

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition) { }
	private void OnClick()
	{
		if (string.IsNullOrEmpty(MachineName)) return;

		LevelManager.Instance.SetCurrentLevel(MachineName, false);
		MonoSingleton<TransitionUI>.Instance.ShowTransitionInfo();
	}
}
