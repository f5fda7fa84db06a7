/*
 * Shows or hides the attached UILabel as the reels move between idle and spinning, driven by the
 * visibleWhenNormal and visibleWhenSpinning flags. Awake caches the label and its text. Start
 * registers for the spin notifications and applies the idle visibility. OnEnable re-applies
 * visibility from the reel manager's current spin state, and the two handlers switch it as spins
 * start and end. When both flags are true, this script never turns the label off.
 */
using UnityEngine;

// helper script to toggle a label when the reels are spinning
[RequireComponent(typeof(UILabel))]
public class ToggleLabelOnSpin : MonoBehaviour
{
	string originalText;
	private UILabel label;
	private bool toggled;
	private bool firstRun = true;
	
	public string textWhenSpinning = "Alt Text";

	public bool visibleWhenSpinning = true;
	public bool visibleWhenNormal = true;
	public bool ignoreIfTumbler = true;
	
	void Awake()
	{
		label = this.gameObject.GetComponent(typeof(UILabel)) as UILabel;
		originalText = label.text;
	}
	
	// Use this for initialization
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		
		if (visibleWhenNormal == false)
		{
			label.enabled = false;
		}
		
		if (firstRun && visibleWhenNormal)
		{
			label.enabled = true;
			firstRun = false;
		}
	}
	
	// This handles initialization for scene loads (which definitely need their text set to the proper visibility)
	public void OnEnable()
	{
		// If the component is enabled while a spin is under way, such as after a scene load, the
		// label takes its spinning visibility; otherwise it takes its idle visibility.
		if (MonoSingleton<ReelsManager>.Instance.GetSpinState() != ReelsManager.SpinState.Idle)
		{
			if (!visibleWhenSpinning)
			{
				label.enabled = false;				
			}
			else if (!visibleWhenNormal)
			{
				label.enabled = true;
			}
		}
		else
		{
			if (!visibleWhenSpinning)
			{
				label.enabled = true;
			}
			else if (!visibleWhenNormal)
			{
				label.enabled = false;
			}
		}
	}
	
	public void OnSpinStarted(Notification notification)
	{
		Debug.LogError("This debug is here to verify if this is beign used. I guess it is");
		// The spinning flag is checked last, so it wins: if both flags are false, the label ends
		// up off.
		if (visibleWhenNormal == false)
		{
			label.enabled = true;
		}
		if (visibleWhenSpinning == false)
		{
			label.enabled = false; // make sure text is off
		}
	}
	
	public void OnSpinEnded(Notification notification)
	{
		Debug.LogError("This debug is here to verify if this is beign used. I guess it is");
		// Here the idle flag is checked last, so it decides the final state when both flags are
		// false.
		if (visibleWhenSpinning == false)
		{
			label.enabled = true;
		}
		if (visibleWhenNormal == false)
		{
			label.enabled = false;
		}
	}
	
}
