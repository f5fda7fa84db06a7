/*
 * The testers' panel (loaded on company devices from Resources "prefabs/DebugTweakPanel"): shows
 * or hides its window, the level selector and the language selector, centres its window, and
 * switches the scratch card iteration cheat.
 */
using UnityEngine;

public class DebugTweakPanel : MonoBehaviour
{
	public GameObject window;
	public GameObject levelSelector;
	public GameObject languageSelector;

	private static DebugTweakPanel _instance;

	public static DebugTweakPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<DebugTweakPanel>();
			}
			return _instance;
		}
	}

	public void ShowDebugTweakPanel(bool show)
	{
		if (window != null)
		{
			NGUITools.SetActive(window, show);
		}
	}

	public void ShowLevelSelector(bool show)
	{
		if (levelSelector != null)
		{
			NGUITools.SetActive(levelSelector, show);
		}
	}

	public void ShowLanguageSelector(bool show)
	{
		if (languageSelector != null)
		{
			NGUITools.SetActive(languageSelector, show);
		}
	}

	public void CenterWindowPosition()
	{
		if (window != null)
		{
			window.transform.localPosition = Vector3.zero;
		}
	}

	public void ToggleScratcherIteration()
	{
		ScratchCardHandler.toggleIter = !ScratchCardHandler.toggleIter;
	}
}
