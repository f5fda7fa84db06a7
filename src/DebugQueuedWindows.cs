/*
 * Reuses the info panel for two rows refreshed every frame from OtherWindowsManager. One row lists
 * the additional window roots with their count. The other gives the active and queued window
 * counts, then their names in two colors.
 */
using UnityEngine;

public class DebugQueuedWindows : DebugInfoPanel
{
    void Start()
    {
        NGUITools.SetActive(label.gameObject, false);

        AddInfo("Roots", GetWindowRoots(), false);
        AddInfo("Windows", GetWindowNames(), false);
    }

    void Update()
    {
        UpdateInfo("Roots", GetWindowRoots(), false);
        UpdateInfo("Windows", GetWindowNames(), false);
    }

    string GetWindowNames()
    {
        // Both counts share one line; after a blank line come the active names, then the queued
        // names.
        return string.Concat(
            "[AAFFBB]Active: [-]", OtherWindowsManager.Instance.DebugGetActiveWindowsCount(),
            "  [77BB55]Queued: [-]", OtherWindowsManager.Instance.DebugGetQueuedWindowsCount(),
            "\n\n[AAFFBB]",
            OtherWindowsManager.Instance.GetActiveWindowNames(),
            "[-]\n[77BB66]",
            OtherWindowsManager.Instance.GetQueuedWindowNames(),
            "[-]"
        );
    }

    string GetWindowRoots()
    {
        return string.Concat(
            "[77BB55]Additional Roots (",
            OtherWindowsManager.Instance.additionalRoots.Length, 
            "): [-]\n",
            OtherWindowsManager.Instance.GetWindowRootNames(),
            "\n"
        );
    }
}
