/*
 * Plays the assigned clip on the UI sound channel whenever the inherited state-change filter fires
 * Execute; nothing plays without a clip.
 */
using UnityEngine;

public class MachinePlaySound : MachineDisplayStateChangeSpecific 
{
	[SerializeField] private AudioClip clip;
	public override void Execute(MachineStatePayload machineInfo)
	{
		if (clip != null)
		{
			SoundManager.PlayCappedSFX(clip, "UI", float.MaxValue, float.MaxValue, default(Vector3), 0f);
		}
	}
}
