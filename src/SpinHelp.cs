/*
 * Shows a help panel to players at level 1 or below. Start registers for spin notifications and
 * schedules showHelp after initialShowDelay. A spin start cancels any pending showHelp and hides
 * the panel, and each spin end schedules it again. showHelp re-checks the level, that
 * OtherWindowsManager has no active window, and that the next token is not a free spin.
 */
using UnityEngine;

public class SpinHelp : MonoBehaviour 
{
	public UIPanel spinHelpPanel;
    public float initialShowDelay = 3.0f;
    public float afterSpinShowDelay = 2.0f;

	// Use this for initialization
	void Start () 
	{
		// only show this panel if this is the 
		// first time playing any slot.
		if(App.Player.level <= 1){
            NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
            NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");

            Invoke("showHelp", initialShowDelay);
		}
	}

    void showHelp()
    {
        SlotMachine.SpinType nextToken = SlotsEngine.Instance.machine.NextToken();
        bool shouldShow = (App.Player.level <= 1 && OtherWindowsManager.Instance.CurrentActiveWindow == null &&
                           !(nextToken == SlotMachine.SpinType.FREESPIN));
        if (shouldShow)
        {
            OtherWindowsManager.Instance.ShowWindow(spinHelpPanel.gameObject);
        }
    }

    void hideHelp()
    {
        NGUITools.SetActive(spinHelpPanel.gameObject, false);
    }

    void OnSpinStarted()
    {
        // Cancelling first stops a pending showHelp from opening the panel while the reels spin.
        CancelInvoke();
        hideHelp();
    }

    void OnSpinEnded()
    {
        CancelInvoke();
        SlotMachine machine = SlotsEngine.Instance.machine;
        // The extra 2 seconds apply only when a free spin has just finished and the next token is
        // not a free spin. With the default 2.0 delay that gives 4 seconds; otherwise it stays 2.
        float freeSpinDelay = machine.spinType == SlotMachine.SpinType.FREESPIN && machine.NextToken() != SlotMachine.SpinType.FREESPIN ? 2.0f : 0.0f;
        Invoke("showHelp", afterSpinShowDelay + freeSpinDelay);
    }
}
