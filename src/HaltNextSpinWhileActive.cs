/*
 * Adds an overlay on the slots engine while this object is enabled and removes it when disabled.
 */
using UnityEngine;

public class HaltNextSpinWhileActive : MonoBehaviour
{
	void OnEnable()
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.AddOverlay();
	}
	
	void OnDisable()
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.RemoveOverlay();
	}
}
