/*
 * Sets up a bet button once at Start. Depending on HighRollerManager.isEnabled, it gives the
 * button's message and its label's localization key either the double-bet pair or the max-bet
 * pair, then re-localizes the label so the new key's text shows.
 */
using UnityEngine;

public class UIMaxBetDoubleBetToggle : MonoBehaviour {
	
	public UIButtonMessage buttonMessage;
	public UILocalize labelLocalization;
	
	public string maxBetMessage = "OnMaxBetPress";
	public string doubleBetMessage = "OnDoubleBetPress";
	
	public string maxBetKey = "max_bet";
	public string doubleBetKey = "DOUBLE_BET";

	// Use this for initialization
	void Start () 
	{
		ToggleBetButton ();
	}
	
	private void ToggleBetButton()
	{
		if (HighRollerManager.isEnabled)
		{
			buttonMessage.functionName = doubleBetMessage;
			labelLocalization.key = doubleBetKey;
			labelLocalization.Localize();
		}
		else
		{
			buttonMessage.functionName = maxBetMessage;
			labelLocalization.key = maxBetKey;
			labelLocalization.Localize();			
		}
	}
}
