/*
 * Debug entry point, hidden unless AllowedDevices.CompanyDevice accepts the device. Pressing down
 * opens the debug tweak panel, loading it when no instance exists; a double click toggles
 * debugObject; public methods show or hide the FPS and memory panels.
 */
using UnityEngine;

public class DebugGameTriggerBox : MonoBehaviour 
{
	private bool showDebug = false;

	public GameObject debugObject;
	public GameObject FPSPanel;
	public GameObject MemoryPanel;
	
	public void Start () 
	{
		// Starts hidden to match showDebug being false, so the first double click shows it.
		NGUITools.SetActive(debugObject, false);
		
		if (!AllowedDevices.CompanyDevice())
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	public void OnPress( bool mouseDown )
	{
		if( mouseDown )
		{
			if (DebugTweakPanel.Instance)
			{
				DebugTweakPanel.Instance.ShowDebugTweakPanel(true);
			}
			else
			{
				DebugTweakPanelInstantiator.LoadInstantly();
			}
		}
	}
	
	public void OnDoubleClick()
	{
		showDebug = !showDebug;
		
		NGUITools.SetActive(debugObject, showDebug);
	}
	
	public void ShowFPS()
	{
		NGUITools.SetActive(FPSPanel, true);
	}
	
	public void HideFPS()
	{
		NGUITools.SetActive(FPSPanel, false);
	}
	
	
	public void ShowMemoryUse()
	{
		NGUITools.SetActive(MemoryPanel, true);
	}
	
	public void HideMemoryUse()
	{
		NGUITools.SetActive(MemoryPanel, false);
	}
}
