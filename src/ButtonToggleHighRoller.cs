/*
 * On click, toggles high roller mode through HighRollerManager.
 */
using UnityEngine;

public class ButtonToggleHighRoller : MonoBehaviour
{
	void OnClick()
	{
	    MonoSingleton<HighRollerManager>.Instance.ToggleHighRollerMode();
    }

}
