/*
 * Shows queued windows one at a time. Callers add windows with AddToQueue, and Update activates
 * the head of queuedWindows as currentWindow. Once that window becomes inactive by any means, it
 * is closed and removed, and the next head is shown on a later frame. Start collects the direct
 * children as windows, which only GetActiveWindowsCount reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowsManager : MonoBehaviour 
{
	
	/// <summary>
	/// Filled on the first Instance access by searching the scene; if none is found, the next
	/// access searches again.
	/// </summary>
	private static WindowsManager mInstance = null;
	
	public static WindowsManager Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(WindowsManager)) as WindowsManager;
				
			}
			return mInstance;	
		}
	}
	
	private GameObject[] windows;
	
	private GameObject currentWindow;
	
	private List<GameObject> queuedWindows = new List<GameObject>();
	
	// Use this for initialization
	void Start () 
	{
		windows = new GameObject[transform.childCount];
		
		for(int i = 0; i < transform.childCount; i++)
		{
			windows[i] = transform.GetChild(i).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// Comparing with the queue head, not null, keeps a newly queued window waiting until the
		// current one is closed.
		if(queuedWindows.Count > 0)
		if(currentWindow != GetCurrentWindow)
		{
			currentWindow = queuedWindows[0];
			ShowWindow(currentWindow);
		}
		

		
		if(currentWindow != null)
		{
			if(!currentWindow.activeSelf)
			{
				Debug.Log("CURRENT WINDOW DEACTIVATED. CLOSING IT.");
				CloseCurrentWindow();
			}
		}
		
	}
	
	public int GetActiveWindowsCount()
	{
		int active = 0;
		
		for(int i = 0; i < windows.Length; i++)
		{
			if(windows[i].activeSelf)
			{
				active++;
			}
		}
		
		return active;
	}
	
	public void AddToQueue(GameObject window)
	{
		queuedWindows.Add(window);
	}
	
	public void ShowWindow(GameObject window)
	{
		NGUITools.SetActive(window.gameObject,true);
	}
	
	public void CloseCurrentWindow()
	{
		GetCurrentWindow.SetActive(false);
		queuedWindows.RemoveAt(0);
		currentWindow = null;
	}
	
	public GameObject GetCurrentWindow
	{
		get
		{
			
			GameObject window = null;
			
			if(queuedWindows.Count>0)
			{
				window = queuedWindows[0];
			}
			
			return window;
			
		}
	}
	
}
