/*
 * Plays the sibling UITweener forward or back, optionally only when controlsType matches.
 */
using UnityEngine;

[RequireComponent (typeof(UITweener))]
public class HideSpinControlsTween : MonoBehaviour 
{
	public enum ControlsType
	{
		SpinControls,
		TopStatusBar,
		Other
	}
	
	[SerializeField] private HideSpinControlsTween.ControlsType controlsType;

	UITweener tween;

	void Awake()
	{
		tween = gameObject.GetComponent(typeof(UITweener)) as UITweener;
	}

	/// <summary>
	/// A one-argument call binds to the overload below, so this filter applies only when a type is
	/// passed.
	/// </summary>
	public void Show(bool state, HideSpinControlsTween.ControlsType ifControlsType = HideSpinControlsTween.ControlsType.SpinControls)
	{
		if (this.controlsType == ifControlsType)
		{
			tween.Play(state);
		}
	}
	
	public void Show(bool state)
	{
		tween.Play(state);
	}
}
