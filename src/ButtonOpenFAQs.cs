/*
 * Unity component whose click handler opens the Helpshift FAQ screen through the plugin singleton.
 */
using UnityEngine;

public class ButtonOpenFAQs : MonoBehaviour {

	void OnClick () 
	{
		HelpshiftPlugin.Instance.ShowFAQs();
	}
}
