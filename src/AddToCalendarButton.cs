/*
 * Shows or hides its own game object by asking AddToCalendarManager.HideCalendarButton about the
 * display root's machine, both on Awake and on every display update. A click asks that manager to
 * show the calendar for the same machine.
 */
using UnityEngine;

public class AddToCalendarButton : MachineDisplay
{
	#region MachineDisplay Overrides
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		ShowOrHideButton();
	}
	#endregion

	#region MonoBehaviour
	void Awake()
	{
		ShowOrHideButton();
	}
	#endregion

	#region NGUI Actions
	void OnClick()
	{
		AddToCalendarManager.ShowCalendar(Machine);
	}
	#endregion

	#region Private Methods
	private void HideButton()
	{
		NGUITools.SetActive(this.gameObject, false);
	}

	private void ShowButton()
	{
		NGUITools.SetActive(this.gameObject, true);
	}

	private void ShowOrHideButton()
	{
		if( AddToCalendarManager.HideCalendarButton(Machine) )
		{
			HideButton();
		}
		else
		{
			ShowButton();
		}
	}

	private MachineDisplayRoot Machine
	{
		get
		{
			return displayRoot;
		}
	}
	#endregion
}
