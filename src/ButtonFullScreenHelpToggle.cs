/*
 * Toggles full-screen help on click; while auto spin is active the click does nothing.
 */
using UnityEngine;


[RequireComponent (typeof (UIButton))]

public class ButtonFullScreenHelpToggle : MonoBehaviour
{
	private FullScreenManager fullScreenManager;
	private UIButton button;
	
	void Awake()
	{
		button = gameObject.GetComponent(typeof(UIButton)) as UIButton;
	}
	
	void OnClick()
	{
		if(ButtonAutoSpin.Instance)
		{	
			if(!ButtonAutoSpin.Instance.autoSpinActive)
			{	
				if(FullScreenManager.Instance)
				{
					FullScreenManager.Instance.ToggleFullScreen(true);
				}
				else 
				{
					// Reached only when the auto-spin button exists, auto spin is not active and
					// there is no full-screen manager.
					ButtonAutoSpin.Instance.CancelAutoSpin();
				}
			}
		} 
		else
		{
			// Without an auto-spin button the toggle happens whenever a full-screen manager
			// exists.
			if (FullScreenManager.Instance)
			{
				FullScreenManager.Instance.ToggleFullScreen(true);
			} 
		}
	}
}
