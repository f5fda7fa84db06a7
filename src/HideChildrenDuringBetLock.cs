/*
 * Shows or hides this object's children according to the engine's bet selection lock, rechecking
 * at start, on re-enable and after each spin ends.
 */
using UnityEngine;

public class HideChildrenDuringBetLock : MonoBehaviour
{
	[Tooltip("Show during bet lock")]
	public bool invert;
	
	private bool firstEnable = true;
	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
	}
	
	void Start()
	{
		Refresh();
	}
	
	void OnEnable ()
	{
		// The first OnEnable runs before Start, which already refreshes, so it is skipped here.
		if (!firstEnable)
		{
			Refresh();
		}
		firstEnable = false;
	}
	
	void OnSpinEnded()
	{
		Refresh();
	}
	
	private void Refresh()
	{
		// Without invert, children are active only while bet selection is unlocked.
		transform.SetActiveChildren(invert ? MonoSingletonSelfGenerating<SlotsEngine>.Instance.betSelectionLocked : !MonoSingletonSelfGenerating<SlotsEngine>.Instance.betSelectionLocked);
	}
}
