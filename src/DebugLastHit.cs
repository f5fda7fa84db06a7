/*
 * Reuses the info panel for one row, refreshed every frame, holding the hierarchy path of the
 * collider the NGUI camera last hit, with double quotes removed, or "None" when there is no hit.
 */
using System;
using UnityEngine;

public class DebugLastHit : DebugInfoPanel
{
    void Start()
    {
        NGUITools.SetActive(label.gameObject, false);

        AddInfo("LastHit:", GetLastHit(), false);
    }

    void Update()
    {
        UpdateInfo("LastHit:", GetLastHit(), false);
    }

    string GetLastHit()
    {
        if(UICamera.lastHit.collider)
        {
            return NGUITools.GetHierarchy(UICamera.lastHit.collider.gameObject).Replace("\"", string.Empty);
        }
        return "None";
    }
}
