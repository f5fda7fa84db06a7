/*
 * Unity component whose click handler opens the Helpshift support screen through the plugin
 * singleton.
 */
using UnityEngine;

public class ButtonOpenHelpShift : MonoBehaviour {
	[SerializeField]
	bool isFeedbackPrompt = false;

	void OnClick()
	{
		HelpshiftPlugin.Instance.ShowSupport ();
	}
}
