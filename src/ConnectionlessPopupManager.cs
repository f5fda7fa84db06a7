/*
 * Finds the scene's popup windows by their component type and shows them. Windows are the
 * (usually inactive) children of the scene's ConnectionlessPopupManager object, or of the
 * OtherWindowsManager or its additional roots; one found elsewhere in the scene is used too when
 * it is active. A window shown with wait goes into the
 * OtherWindowsManager queue with its priority; without wait it is shown at once.
 */
using UnityEngine;

public class ConnectionlessPopupManager : MonoBehaviour
{
	public enum PopUp
	{
		WAIT
	}

	public static T GetWindow<T>() where T : Component
	{
		foreach (ConnectionlessPopupManager manager in Object.FindObjectsOfType<ConnectionlessPopupManager>())
		{
			T popup = FindUnder<T>(manager.gameObject);
			if (popup != null)
			{
				return popup;
			}
		}
		OtherWindowsManager windowsManager = Object.FindObjectOfType<OtherWindowsManager>();
		if (windowsManager != null)
		{
			T window = FindUnder<T>(windowsManager.gameObject);
			if (window != null)
			{
				return window;
			}
			foreach (GameObject root in windowsManager.additionalRoots)
			{
				window = FindUnder<T>(root);
				if (window != null)
				{
					return window;
				}
			}
		}
		return Object.FindObjectOfType<T>();
	}

	public static void EnableWindow<T>() where T : Component
	{
		EnableWindow<T>(OtherWindowsManager.WindowAttributes.DefaultPriorityIndex, true);
	}

	public static void EnableWindow<T>(PopUp mode) where T : Component
	{
		EnableWindow<T>(OtherWindowsManager.WindowAttributes.DefaultPriorityIndex, true);
	}

	public static void EnableWindow<T>(int priority, bool wait = true) where T : Component
	{
		T window = GetWindow<T>();
		if (window == null)
		{
			D.LogClientError("ConnectionlessPopupManager: no " + typeof(T).Name + " window in " + Application.loadedLevelName);
			return;
		}
		if (wait && OtherWindowsManager.Instance != null)
		{
			OtherWindowsManager.Instance.ShowWindow(window.gameObject, priority);
		}
		else
		{
			NGUITools.SetActive(window.gameObject, true);
		}
	}

	private static T FindUnder<T>(GameObject root) where T : Component
	{
		if (root == null)
		{
			return null;
		}
		T[] found = root.GetComponentsInChildren<T>(true);
		return found.Length > 0 ? found[0] : null;
	}
}
