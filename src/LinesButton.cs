/*
 * Raises the selected line count from a button. A quick tap adds one line on release, while
 * holding adds lines repeatedly until the machine's line count is reached, showing a lines preview
 * each time. Tumbler machines disable the button, and the label is filled once on the first
 * LateUpdate.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIButton))]
public class LinesButton : MonoSingleton<LinesButton> 
{
	UIButton button;
	public UILabel linesLabel;
	bool holdingLines;
	bool heldLines;
	public float linesInitialHoldTime = 0.33f;
	public float linesHoldSpeed = 0.1f;
	float holdingLinesTimeStart;
	bool initialized;

	public void Awake()
	{
		button = GetComponent<UIButton>();
	}

	void Start() 
	{
		if (MonoSingleton<ReelsManager>.Instance.isTumbler) 
		{
			button.isEnabled = false;	
		}
	}

	void LateUpdate()
	{
		if(!initialized)
		{
			initialized = true;
			UpdateLinesLabel();
		}
	}

	public void OnPress(bool isMouseDown)
	{
		if (isMouseDown)
		{
			OnLinesButtonPress();
		}
		else
		{
			OnLinesButtonReleased();
		}
	}


	public void OnLinesButtonPress()
	{
		if(!holdingLines)
		{
			holdingLines = true;
			// The start time is pushed forward by the initial hold time. The first repeat
			// therefore comes after linesInitialHoldTime + linesHoldSpeed (0.43 s with the
			// defaults), and later repeats come every linesHoldSpeed.
			holdingLinesTimeStart = Time.time + linesInitialHoldTime;
			StartCoroutine("OnLinesButtonHolding");
		}
	}

	public IEnumerator OnLinesButtonHolding()
	{
		while(holdingLines)
		{
			if(Time.time - holdingLinesTimeStart < linesHoldSpeed)
			{
				yield return null; 
			}
			else 
			{
				if(SlotsEngine.Instance.machine.lineLevelSelection < SlotsEngine.Instance.machine.numberOfLines)
				{
					heldLines = true;
					SlotsEngine.Instance.machine.IncrementLines();	

					MonoSingleton<LinesManager>.Instance.ShowLinesPreview(SlotsEngine.Instance.machine.lineLevelSelection);
					holdingLinesTimeStart = Time.time;
				}
				yield return null;
			}
		}
	}

	public void OnLinesButtonReleased()
	{
		if(holdingLines)
		{
			holdingLines = false;
		}

		// heldLines tells a tap from a hold, so releasing after any repeat adds no extra line.
		if(!heldLines)
		{
			SlotsEngine.Instance.machine.IncrementLines();
			MonoSingleton<LinesManager>.Instance.ShowLinesPreview(SlotsEngine.Instance.machine.lineLevelSelection);
		}

		heldLines = false;
	}

	public void UpdateLinesLabel() 
	{
		if (linesLabel == null) return;
		linesLabel.text = SlotsEngine.Instance.machine.lineLevelSelection.ToString();
	}
}
