using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// All queued-ingame-windows need to be added as children to the
/// OtherWindowsManager gameobject in all scenes that have any queued
/// windows. Queued windows are windows such as "level up", "news popup"
/// "mysterygift", "extraspin bonus popup", and anything else that is
/// not one of the main "DalneVex" windows.
/// 
/// Only one window may be active at a time.  When a window is closed, if
/// there are any remaining windows in the queue, it will fire up the
/// next one.  
/// 
/// It will also automatically show and hide any prefades used by the 
/// active windows.
/// </summary>

public class OtherWindowsManager : AbstractWindowsManager
{
	public class WindowAttributes
	{
		public GameObject windowObject;
		public int priorityIndex = DefaultPriorityIndex;
		
		
		public WindowAttributes(GameObject window)
		{
			windowObject = window;
		}
		
		public WindowAttributes(GameObject window, int priority)
		{
			windowObject = window;
			if (priority < 0)
			{
				priority = 0;	
			}
			priorityIndex = priority;
		}
		
		#region static getter
		public static int DefaultPriorityIndex { get { return 128;} }
		#endregion
	}
	
	public const int priority_dalnevex = 0;
    public const int priority_level_up = 1;
    public const int priority_rate_recommend_google = 2;

    private static OtherWindowsManager _instance;

	#region fields
	[Tooltip("The full background UIPanel, serves to dim the background")]
	[SerializeField]
	private GameObject backgroundFull;
	[SerializeField]
	[Tooltip("The background banner UIPanel, serves to dim the background")]
	private GameObject backgroundBanner;
	[SerializeField]
	[Tooltip("The background game UIPanel, hides the background")]
	private GameObject backgroundGame;
    [SerializeField]
    [Tooltip("A collider to prevent clicking through")]
    private GameObject backgroundClickStop;
    
    private int m_listCount;
	
	private int lastWindowCount;
	private int debugWindowIndex;

	private int currentActiveWindowCount;
	private int currentWindowCount;

	
	private List<GameObject> backgrounds = new List<GameObject>();
	private int backgroundsCount;

	public GameObject[] additionalRoots = new GameObject[0];
	private List<WindowAttributes> queuedWindows = new List<WindowAttributes>();
	#endregion

	#region property
    public static OtherWindowsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<OtherWindowsManager>();
                if (_instance == null)
                {
                	D.LogClientError("No OtherWindowsManager present in "+Application.loadedLevelName);
                }
            }
            return _instance;
        }
    }
	
	private TweenAlpha backgroundFullAlpha
	{
		get { return backgroundFull.GetComponent<TweenAlpha>(); }	
	}
	
	private TweenAlpha backgroundBannerAlpha
	{
		get { return backgroundFull.GetComponent<TweenAlpha>(); }	
	}
	#endregion
	
	#region Unity
	void Awake()
	{
		backgrounds.Add(backgroundFull);
		backgrounds.Add(backgroundBanner);
		backgrounds.Add(backgroundGame);

		GetAdditionalWindowRoots();
	}
	#endregion
	
	// When returning from background mode,that isn't all we want to do,we also want to clear the queue
	// and make sure no windows are using up resources without us knowing about it
	public override void ClearQueueAndDisableCurrentWindow()
	{
		if (queuedWindows.Count > 0)
		{			
			string allWindows = string.Empty;
				
			if (null != CurrentActiveWindow)
			{			
				allWindows += CurrentActiveWindow.name + "(CurrentActiveWindow)\n";
			}
				foreach (WindowAttributes win in queuedWindows)
				{
				allWindows += win.windowObject.name + "\n";
				}
            queuedWindows.Clear();
		}
		
		if (null != CurrentActiveWindow)
		{
            NGUITools.SetActive(CurrentActiveWindow, false);
		}
		
			SetBackgroundsActive(false);
        AllowClickThrough(true);
        m_listCount = 0;
    }

    void OnLevelWasLoaded()
    {
        GetAdditionalWindowRoots();
    }

    private void GetAdditionalWindowRoots()
    {
        this.additionalRoots = GameObject.FindGameObjectsWithTag("OtherWindows");        
    }

    /// <summary>
    /// </summary>
    /// windows takes one frame to pop because of opacity tweens,so
    /// we need to delay showing things for one frame to see if the root parent
    /// is being disabled or not
    public void LateUpdate()
    {
        currentActiveWindowCount = DebugGetActiveWindowsCount();

        if (queuedWindows.Count > 0)
        {
            // editor added queue count logic here for safeguard, but is not fully tested
            // should likely never have a null window object if coding window 
            // caller logic properly.
            if (queuedWindows[0] == null || queuedWindows[0].windowObject == null)
            {
                RemoveFromQueue(null);
            }
            
            if (currentActiveWindowCount <= 0 && m_listCount == queuedWindows.Count)
            {
                // Sometimes ShowNextQueuedWindow() would get called repeatedly in a single frame, causing the flow
                // control of other parts of the game to freak out, resulting in two windows being shown.  This is a
                // work around that seems to fix it.
                m_listCount -= 1;
                StartCoroutine(ShowNextQueuedWindow());
            }
        }
        
        
        currentWindowCount = queuedWindows.Count + currentActiveWindowCount;
        
        if (currentWindowCount == 0)
        {
            FadeAndDisableActiveBackgrounds(0.15f, 0f);
            AllowClickThrough(true);
        }
        
        
        if (currentWindowCount > 0 && CurrentActiveQueuedWindow == null && CurrentActiveWindow != null)
        {
            FadeAndDisableActiveBackgrounds(0.15f, 0f);
            AllowClickThrough(true);                
        }
        
		
			//if we have no windows going on but we need to,we show the background for our first
		if (lastWindowCount == 0 && currentWindowCount > 0)
		{
            // when this if block began to fire off in the middle of a win, it would cause an issue
            // it was a timing issue with a one frame pop of an empty window queue at the point when this
            // code looked at the last window count

                // update:
                // only let queued windows darken the background
                if (null != CurrentActiveQueuedWindow)
                {
                    ShowBackground(CurrentActiveQueuedWindow.DarkenBackgroundType);
                    AllowClickThrough(CurrentActiveQueuedWindow.AllowClickThrough);
                }
        }

        lastWindowCount = currentWindowCount;
        
        
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.W) && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
            {
                QueuedWindow[] qw = GetComponentsInChildren<QueuedWindow>(true);
                int i = UnityEngine.Random.Range(0, qw.Length);
                 
                string findThis = qw[i].gameObject.name;
                
                ShowWindow(qw[i].gameObject);
            }
            else
                if (Input.GetKeyDown(KeyCode.W))
            {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    if (additionalRoots.Length > 0)
                    {
                        int j = UnityEngine.Random.Range(0, additionalRoots.Length);
                        QueuedWindow[] qw2 = additionalRoots[j].GetComponentsInChildren<QueuedWindow>(true);
                         
                        if (qw2.Length > 0)
                        {
                        int i2 = UnityEngine.Random.Range(0, qw2.Length);
                        string findThis = qw2[i2].gameObject.name;
                        
                        ShowWindow(qw2[i2].gameObject);
                        }
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                QueuedWindow[] qw = GetComponentsInChildren<QueuedWindow>(true);
                
                string findThis = qw[debugWindowIndex].gameObject.name;

                ShowWindow(qw[debugWindowIndex].gameObject);

                debugWindowIndex++;
                if (debugWindowIndex >= qw.Length)
                {
                    debugWindowIndex = 0;
                }
            }
        }
    }

    public override string DebugGetCurrentWindowName()
    {
        string output = string.Empty;
        if (queuedWindows.Count > 0 && queuedWindows[0] != null && queuedWindows[0].windowObject != null)
        {
            output = queuedWindows[0].windowObject.name;
        }
        
        return output;
    }
    
    public override void AddToQueue(GameObject window)
    {
        ShowWindow(window);
    }
	
	public override void AddToQueue(GameObject window, int priority)
    {
		ShowWindow(window, priority);
	}
    
    /// <summary>
    /// Use this method to queue up windows to
    /// show on the screen.
    /// </summary>
    public void ShowWindow(GameObject window)
    {
        if (!window.activeSelf && !isDuplicate(window))
        {
            queuedWindows.Add(new WindowAttributes(window));
            m_listCount ++;
        }
	}
	
	public void ShowWindow(GameObject window,int priority)
    {
        if (!window.activeSelf && !isDuplicate(window))
        {
            queuedWindows.Add(new WindowAttributes(window,priority));
            m_listCount ++;
        }
	}
    
    /// <summary>
    /// This is used to actually bring up the queued windows--popping
    /// each one off the queue.
    /// </summary>
    private IEnumerator ShowNextQueuedWindow()
    {
        yield return new WaitForEndOfFrame();
        
        SortListByPriority();        
        
        DisplayWindow(queuedWindows[0].windowObject);

        QueuedWindow queuedWindow = queuedWindows[0].windowObject.GetComponent<QueuedWindow>();
        if (null != queuedWindow)
        {
            ShowBackground(queuedWindow.DarkenBackgroundType);
            AllowClickThrough(queuedWindow.AllowClickThrough);
        }
        
        queuedWindows.RemoveAt(0);
    }
    
    private void DisplayWindow(GameObject window)
    {
        NGUITools.SetActive(window, true);
    }

    public QueuedWindow CurrentActiveQueuedWindow
    {
        get
        {
            if (CurrentActiveWindow != null)
            {
                QueuedWindow qw = CurrentActiveWindow.GetComponent<QueuedWindow>();
                if (null != qw)
                {
                    return qw;
                }
                return null;
            }
            return null;
        }
    }

    public GameObject CurrentActiveWindow
    {
        get
        {
            if (GetActiveWindows().Count > 0)
            {
                return GetActiveWindows()[0]; 
            }
            return null;
        }
    }

    private List<GameObject> actives = new List<GameObject>();

    public List<GameObject> GetActiveWindows()
    {
        actives.Clear();
        
        // search our windows root for windows
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i) == null)
            {
                continue;
            }
            
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                actives.Add(transform.GetChild(i).gameObject);
            }
        }
        
        // search additional windows root for windows
        foreach (GameObject additionalRoot in additionalRoots)
        {
            for (int j = 0; j < additionalRoot.transform.childCount; j++)
            {
                if (additionalRoot.transform.GetChild(j) == null)
                {
                    continue;
                }
                
                if (additionalRoot.transform.GetChild(j).gameObject.activeSelf)
                {
                    actives.Add(additionalRoot.transform.GetChild(j).gameObject);
                }
            }
        }
        
        return actives;
    }

    public override int DebugGetActiveWindowsCount()
    {
        int activeWindows = 0;
        
        // count the active windows in this root
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i) == null)
            {
                continue;
            }

            if (transform.GetChild(i).gameObject.activeSelf)
            {
                activeWindows++;
            }
        }

        // check the additional roots for active windows
        foreach (GameObject additionalRoot in additionalRoots)
        {
            for (int j = 0; j < additionalRoot.transform.childCount; j++)
            {
                if (additionalRoot.transform.GetChild(j) == null)
                {
                    continue;
                }
                
                if (additionalRoot.transform.GetChild(j).gameObject.activeSelf)
                {
                    activeWindows++;
                }
            }
        }
        
        
        return activeWindows;
    }

    public override string DebugGetQueuedWindowsList()
    {
        return GetQueuedWindowNames();
    }

    public string GetActiveWindowNames()
    {
        string output = string.Empty;
        
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                output += transform.GetChild(i).name + "\n";
            }
        }

        foreach (GameObject additionalRoot in additionalRoots)
        {
            for (int j = 0; j < additionalRoot.transform.childCount; j++)
            {
                if (additionalRoot.transform.GetChild(j).gameObject.activeSelf)
                {
                    output += additionalRoot.transform.GetChild(j).name + "\n";
                }
            }
        }
        
        return output;
    }

    public override int DebugGetQueuedWindowsCount()
    {
        return queuedWindows.Count;
    }

    public string GetQueuedWindowNames()
    {
        string output = string.Empty;
        
        for (int i = 0; i < queuedWindows.Count; i++)
        {
            output += queuedWindows[i].windowObject.name + " (" + queuedWindows[i].priorityIndex + ")\n";  
        }
        
        return output;
    }

    public string GetWindowRootNames()
    {
        string output = string.Empty;
        
        for (int i = 0; i < additionalRoots.Length; i++)
        {
            output += additionalRoots[i].name + "\n";
        }
        
        return output;
    }

    #region hidden
    private bool isDuplicate(GameObject window)
    {
        bool output = false;
        
        if (queuedWindows.Count > 0)
        {
            for (int i = 0; i < queuedWindows.Count; i ++)
            {
                if (queuedWindows[i].windowObject == window)
                {
                    output = true;
                    break;
                }
            }
        }
        return output;
    }
	
	private void RemoveFromQueue(GameObject window)
    {
        WindowAttributes attribute = FindWindowAttributeFromObject(window);
        if (queuedWindows.Remove(attribute))
        {
            m_listCount--;
        }
	}
	
	private WindowAttributes FindWindowAttributeFromObject(GameObject window)
    {
		WindowAttributes output = null;
		
		for (int i = 0; i < queuedWindows.Count; i ++)
        {
			if (queuedWindows[i].windowObject == window)
            {
				output = queuedWindows[i];
				break;
			}
		}
		return output;
    }
	
	private void SortListByPriority()
    {
		queuedWindows.Sort(delegate(WindowAttributes x, WindowAttributes y)
	    {
	        return x.priorityIndex.CompareTo(y.priorityIndex);
	    });
	}

	public void ShowBackground(WindowDarkenType darkenType)
    {
        switch (darkenType)
        {
            case WindowDarkenType.None:
                FadeAndDisableActiveBackgrounds(0.15f, 0f);
                break;
            case WindowDarkenType.Full:
                if (!backgroundFull.activeInHierarchy)
                {
                        FadeAndDisableActiveBackgrounds(0.15f, 0f);
            		    NGUITools.SetActive(backgroundFull, true);
			            TweenAlpha.Begin(backgroundFull, 0.15f, 0.75f);
                }
                break;
            case WindowDarkenType.Banner:
				if (!backgroundBanner.activeInHierarchy)
                {
                        FadeAndDisableActiveBackgrounds(0.15f, 0f);
            		    NGUITools.SetActive(backgroundBanner, true);
			            TweenAlpha.Begin(backgroundBanner, 0.15f, 0.75f);
                }
                break;
            case WindowDarkenType.Game:
				if (!backgroundGame.activeInHierarchy)
                {
                        FadeAndDisableActiveBackgrounds(0.15f, 0f);
                        NGUITools.SetActive(backgroundGame, true);
				        TweenAlpha.Begin(backgroundGame, 0.15f, 1f);
                }
                break;
        }
	}

	public void FadeAndDisableActiveBackgrounds(float duration = 0.15f, float alpha = 1f)
    {
		backgroundsCount = backgrounds.Count;
		
		for (int i = 0; i < backgroundsCount; i ++)
        {
			if (backgrounds[i].activeInHierarchy)
            {
				TweenAlpha.Begin(backgrounds[i], duration, alpha);
                if (alpha == 0f)
                {
				    StartCoroutine(WaitAndDisableBackground(backgrounds[i], duration));
                }
			}
		}
	}

    private IEnumerator WaitAndDisableBackground(GameObject go, float delay)
    {
        if (!go.activeInHierarchy)
        {
            yield break;
        }
        yield return new WaitForSeconds(delay);

        NGUITools.SetActive(go, false);
    }

    public void SetBackgroundsActive(bool active)
    {
        foreach (GameObject go in backgrounds)
        {
            NGUITools.SetActive(go, false);
        }
    }

    public void AllowClickThrough(bool allow)
    {
        NGUITools.SetActive(backgroundClickStop, !allow);
    }

    public void OnDestroy()
    {
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.RemoveOverlay();
    }
    #endregion
}
