/*
 * Wires the buttons and checkboxes of a debug menu to their actions when Start runs, each through
 * an NGUI UIEventListener click delegate. Panel buttons activate one of the info panels and hide
 * the debug tweak panel, and log an error if the panel reference is unset. Checkboxes switch the
 * reel debug display, the FPS and memory panels, and two toggles whose checked state is written
 * back from the value they change. Every serialized control must be assigned, because Start reads
 * each one's gameObject.
 */
using UnityEngine;

public class DebugToggleables : MonoBehaviour
{

    [SerializeField]
    private UIButton toggleDebugInfoPanel;

    [SerializeField]
    private UICheckbox toggleReelsManager;

    [SerializeField]
    private UICheckbox toggleFPS;

    [SerializeField]
    private UIPanel debugFPSPanel;

    [SerializeField]
    private UICheckbox toggleMemoryUse;

    [SerializeField]
    private UIPanel debugMemoryPanel;

    [SerializeField]
    private DebugInfoPanel debugInfoPanel;

    [SerializeField]
    private UIButton toggleSlotsEngineButton;

    [SerializeField]
    private DebugSlotsEngine debugSlotsEngine;

    [SerializeField]
    private UIButton debugLastHitButton;

    [SerializeField]
    private DebugLastHit debugLastHit;

    [SerializeField]
    private UICheckbox toggleScratcherIterationButton;

	[SerializeField]
	private UIButton debugQueuedWindowsButton;

	[SerializeField]
	private DebugQueuedWindows debugQueuedWindowsPanel;

    [SerializeField]
    private UIButton debugQueuedTutorialsButton;

    [SerializeField]
    private DebugTutorialQueueEvents debugQueuedTutorialsPanel;

    [SerializeField]
    private UICheckbox dubZilchCheat;

    /// <summary>
    /// If a control is unassigned, the line for it throws and the controls after it get no handler.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(toggleDebugInfoPanel.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnClickDebugInfoPanel);

		UIEventListener.Get(debugQueuedWindowsButton.gameObject).onClick +=
								new UIEventListener.VoidDelegate(OnClickDebugQueuedWindows);

        UIEventListener.Get(debugQueuedTutorialsButton.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnClickDebugTutorials);

        UIEventListener.Get(toggleSlotsEngineButton.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnClickDebugSlotsEngine);

        UIEventListener.Get(toggleReelsManager.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnToggleReelsManager);

        UIEventListener.Get(toggleFPS.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnToggleFPS);

        UIEventListener.Get(toggleMemoryUse.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnToggleMemoryUse);

        UIEventListener.Get(dubZilchCheat.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnDubZilchCheat);

        UIEventListener.Get(debugLastHitButton.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnClickDebugLastHit);

        UIEventListener.Get(toggleScratcherIterationButton.gameObject).onClick +=
                                new UIEventListener.VoidDelegate(OnToggleScratcherIteration);
    }

    void OnToggleReelsManager(GameObject sender)
    {
        // Copies the checkbox state into the reels manager's debug flag on each click.
        ReelsManager.Instance.debugReelDisplay = toggleReelsManager.isChecked;
    }

    void OnToggleFPS(GameObject sender)
    {
        // A missing FPS panel is skipped without a log, unlike the panel buttons below, which log
        // an error.
        if(debugFPSPanel)
        {
            NGUITools.SetActive(debugFPSPanel.gameObject, toggleFPS.isChecked);
        }
    }

    void OnToggleMemoryUse(GameObject sender)
    {
        if(debugMemoryPanel)
        {
            NGUITools.SetActive(debugMemoryPanel.gameObject, toggleMemoryUse.isChecked);
        }
    }

    void OnClickDebugInfoPanel(GameObject sender)
    {
        // Opens the info panel and hides the tweak panel in its place; no handler here closes the
        // info panel again.
        if(debugInfoPanel)
        {
            NGUITools.SetActive(debugInfoPanel.gameObject, true);
            DebugTweakPanel.Instance.ShowDebugTweakPanel(false);
        }
        else
        {
            Debug.LogError("Couldnt find debugInfoPanel. No cheats for you!");
        }
    }

	void OnClickDebugQueuedWindows(GameObject sender)
	{
		if (debugQueuedWindowsPanel)
		{
			NGUITools.SetActive(debugQueuedWindowsPanel.gameObject, true);
			DebugTweakPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError("Couldnt find debugQueuedWindowsPanel. Haha, no window info for you!");
		}
	}

    void OnClickDebugTutorials(GameObject sender)
    {
        if (debugQueuedTutorialsPanel)
        {
            NGUITools.SetActive(debugQueuedTutorialsPanel.gameObject, true);
            DebugTweakPanel.Instance.ShowDebugTweakPanel(false);
        }
        else
        {
            Debug.LogError("Couldnt find debugQueuedTutorialsPanel. Haha, no window info for you!");
        }
    }

    void OnDubZilchCheat(GameObject sender)
    {
        // The cheat is flipped first and the checkbox is then set from the resulting value, so the
        // box shows the real state even if the two had drifted apart.
        Game.DubZilch.CheatToggle();
        dubZilchCheat.isChecked = Game.DubZilch.cheat;
    }

    void OnClickDebugSlotsEngine(GameObject sender)
    {
        if(debugSlotsEngine)
        {
            NGUITools.SetActive(debugSlotsEngine.gameObject, true);
            DebugTweakPanel.Instance.ShowDebugTweakPanel(false);
        }
        else
        {
            Debug.LogError("Couldnt find debugQueuedWindowsPanel. Haha, no window info for you!");
        }
    }

    void OnClickDebugLastHit(GameObject sender)
    {
        // Opens the last-hit readout, whose Update tracks the NGUI camera's hits only while it is
        // active.
        if(debugLastHit)
        {
            NGUITools.SetActive(debugLastHit.gameObject, true);
            DebugTweakPanel.Instance.ShowDebugTweakPanel(false);
        }
        else
        {
            Debug.LogError("Couldnt find debugLastHit. Haha, no window info for you!");
        }
    }

    void OnToggleScratcherIteration(GameObject sender)
    {
        // Same pattern: toggle first, then copy ScratchCardHandler.toggleIter into the checkbox
        // and log it.
        DebugTweakPanel.Instance.ToggleScratcherIteration();
        toggleScratcherIterationButton.isChecked = ScratchCardHandler.toggleIter;
        Debug.Log("ToggleScratcherIteration: " + ScratchCardHandler.toggleIter);
    }
}
