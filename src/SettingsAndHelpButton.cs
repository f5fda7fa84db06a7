/*
 * Opens the settings window on click, but only when the OtherWindowsManager found at startup
 * reports zero active windows.
 */
using UnityEngine;

public class SettingsAndHelpButton : MonoBehaviour {

    OtherWindowsManager otherWindowsManager;
    public GameObject settingsWindow;
    
    public void Start() {
        if (!otherWindowsManager) otherWindowsManager = FindObjectOfType(typeof(OtherWindowsManager)) as OtherWindowsManager;
    }

    public void OnClick() {

        if (otherWindowsManager.DebugGetActiveWindowsCount() == 0) NGUITools.SetActive(settingsWindow, true);

    }
}
