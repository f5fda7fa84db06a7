/*
 * Reuses the info panel for one row that shows UITutorialManager.QueueLog, refreshed every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugTutorialQueueEvents : DebugInfoPanel
{
    void Start()
    {
        NGUITools.SetActive(label.gameObject, false);

        AddInfo("Queue", GetTutorialQueue(), false);
    }

    void Update()
    {
        UpdateInfo("Queue", GetTutorialQueue(), false);
    }

    string GetTutorialQueue()
    {
        return UITutorialManager.QueueLog;
    }
}
