/*
 * Base of the scene's window queue (OtherWindowsManager). Instance is the queue of the loaded scene.
 */
using UnityEngine;

public abstract class AbstractWindowsManager : MonoBehaviour
{
	private static AbstractWindowsManager _instance;

	public static AbstractWindowsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<AbstractWindowsManager>();
			}
			return _instance;
		}
	}

	public abstract void AddToQueue(GameObject window);

	public abstract void AddToQueue(GameObject window, int priority);

	public abstract void ClearQueueAndDisableCurrentWindow();

	public abstract string DebugGetCurrentWindowName();

	public abstract int DebugGetActiveWindowsCount();

	public abstract int DebugGetQueuedWindowsCount();

	public abstract string DebugGetQueuedWindowsList();
}
