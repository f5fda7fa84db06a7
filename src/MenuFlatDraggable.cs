/*
 * Builds the main menu's row of machine items, one per level definition, inside an NGUI grid
 * within a draggable panel. It also drives the dot paths that light up between items to show the
 * player's level progress. CreateItems instantiates the items and any next-stage buttons once,
 * then lays out the grid now and again one frame later. UpdatePathPoints also runs when server
 * data arrives. It spreads the levels gained since the last stored level across the item paths as
 * counts of dots to light, with delays. Update recenters the view when the first or last stage
 * drifts too far across the screen.
 */
using UnityEngine;
using System.Collections;

public class MenuFlatDraggable : MonoSingleton<MenuFlatDraggable>,MenuInterface
{
	public int numOfDotsFirstItem = 8;
	public float totalDotsDuration = 3.0f;
	public float minDotDuration = 0.05f;
	public float startDotDelay = 2.0f;
	
	
	[HideInInspector]
	public MenuFlatItem[] menuItems;
	public GameObject menuItemPrefab;
	public Transform menuItemRoot;
	[System.NonSerialized]
	public bool spinning = false;
	
	[Tooltip("(Optional) When a machine is chosen, the logo will tween to match this object's position, rotation, and scale")]
	public Transform logoTweenTo;
	public static bool ShowingTotalWinnings;
	
	[Tooltip("(Optional) Plug a panel into this, and it will fade in when a level is chosen, good for splash screens or transitions")]
	public UIPanel fullScreenFadePanel;
	
	private bool created = false;
	public float xOffsetFirstPath = 15.0f;
	public UIDraggablePanel draggablePanel;
	public DragPanelScrollArrows scrollArrows;
	public UIGrid rootGrid;
	public bool panelUpdate = false;
	[HideInInspector]
	public UICenterOnTarget centerOnTarget;
	public SpeedUpTimeOnClick speedUpTimeOnClick;
	public static int playerPrevLevel = 1;
	public int levelDiffUnlock = 10;
	
	public int gridCellWidth = 575;
	public int gridCellHeight = 150;
	
	
    /// <summary>
    /// Looked up lazily from the root of this hierarchy, including inactive children, and cached
    /// after the first call.
    /// </summary>
    private Camera cam
    {
        get
        {
            if(_cam == null)
            {
                _cam = FindCameraInHierarchy(transform.root);
            }
            return _cam;
        }
    }

    private Camera _cam;


    /**
     * Find cameras in the hierarchy below the given transform.
     *
     * A camera needs to be activated in order to be found (27 August 2013, Unity3D version: 3.3f1)
     */
    private Camera FindCameraInHierarchy(Transform t)
    {
        Camera[] cams = t.GetComponentsInChildren<Camera>(true);

        if(cams[0] == null)
        {
            Debug.LogError("Could not find camera");
        }

        return cams[0];
    }
	
	
    void Awake()
    { 		
        // The OnServerDataReceived notification refreshes this object's dot counts and then every
        // item path's points.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnServerDataReceived");
		centerOnTarget = GetComponent<UICenterOnTarget>();
		ShowingTotalWinnings = false;
    }

	private void OnServerDataReceived()
	{
		UpdatePathPoints();
		
		foreach(MenuFlatItem i in menuItems)
		{
			MainMenuCarouselPath p = i.carouselPath;
			p.UpdatePathPoints();
		}
	}
	
	void Update()
	{
		// Only checks when the panel's transform has moved and panelUpdate is on.
		if(draggablePanel.transform.hasChanged && panelUpdate)
		{
			Vector3 firstScreen = cam.WorldToScreenPoint(StageHandler.Instance.firstStageObject.transform.position);
			Vector3 lastScreen = cam.WorldToScreenPoint(StageHandler.Instance.lastStageObject.transform.position);
			
			// Recenters when the first stage has scrolled into the right third of the screen or
			// the last stage into the left third. For example, at width 900 the thresholds are x
			// >= 600 and x <= 300.
			if(firstScreen.x >= Screen.width-(Screen.width/3))
			{
				centerOnTarget.RecenterOnGameObject(StageHandler.Instance.firstStageObject);
			}
			
			if(lastScreen.x <= (Screen.width/3))
			{
				centerOnTarget.RecenterOnGameObject(StageHandler.Instance.lastStageObject);
			}
		}
	}
	
	public void RecenterOnTarget(GameObject go)
	{
		centerOnTarget.RecenterOnGameObject(go);
	}
	
	public static void HideTotalWinnings()
	{
		ShowingTotalWinnings = false;
	}
	
	public void CreateItems()
	{
		// The created flag turns repeat calls into no-ops, so items are built only once.
		if(created)
		{
			return;
		}
		
		created = true;
		
		CreateAllItems(LevelManager.Instance.levels.Length);
	}

	public void CreateAllItems(int num)
	{
		rootGrid.cellWidth = gridCellWidth;
		rootGrid.cellHeight = gridCellHeight;
		
		menuItems = new MenuFlatItem[num];
		
		int lastIndex = 0;
		
		for(int i=0; i<num; i++)
		{
			menuItems[i] = NGUITools.AddChild(menuItemRoot.gameObject,menuItemPrefab).GetComponent<MenuFlatItem>();
			
			// The modulo lets num exceed the level count by cycling through the levels again.
			LevelDefinition level = LevelManager.Instance.levels[i%LevelManager.Instance.levels.Length];
			Debug.LogError("Button Level Loaders no longer exist, need to update the code below this to MachineDisplay");
			// levelIndex holds the level's unlock level. UpdatePathPoints later divides it by
			// levelDiffUnlock to find the item's group.
			lastIndex = level.unlockLevel;
			menuItems[i].levelIndex = lastIndex;
			
			// If there should be a next stage button for this menu item, initialize it.
			// Currently being used by the Event Zone to make a link between stages.
			// (For example, a link from the end of the first stage to the beginning of the second
			//  stage.)
			if (StageHandler.Instance.ContainsStageButtonInMenuItem(i))
			{
				NextStageButton nxtStgBtn = NGUITools.AddChild(menuItemRoot.gameObject, StageHandler.Instance.nextStageButtonPrefab.gameObject).GetComponent<NextStageButton>();
				// The stage is found from the level i * levelDiffUnlock. For example, item 3 with
				// levelDiffUnlock 10 looks up level 30.
				nxtStgBtn.SetupButton(StageHandler.Instance.GetStageIndexFromLevel(i * levelDiffUnlock));
				
				nxtStgBtn.gameObject.name = "machine "+(i-1).ToString("000")+"b lvl "+(lastIndex-1).ToString("000") + " (Next Stage)";
				
				StageHandler.Instance.nextStageButtons.Add(nxtStgBtn);
			}
			
			menuItems[i].name = "machine "+i.ToString("000")+" lvl "+lastIndex.ToString("000")+" ("+level.levelName+")";
			menuItems[i].transform.position.Set(0,0,0);
		}
		
		// Only the first item's path uses numOfDotsFirstItem dots and is shifted right by
		// xOffsetFirstPath.
		menuItems[0].carouselPath.numOfPathPoints = numOfDotsFirstItem;
		GameObject go = menuItems[0].carouselPath.gameObject;
		go.transform.localPosition = new Vector3(go.transform.localPosition.x+xOffsetFirstPath,go.transform.localPosition.y,go.transform.localPosition.z);
		
		rootGrid.Reposition(false);
		draggablePanel.ResetPosition();
		
		// The grid layout is repeated one frame after the new children were added.
		StartCoroutine(WaitAFrameThenReposition());
	}

	public IEnumerator WaitAFrameThenReposition()
	{
		yield return null;
		rootGrid.Reposition(false);
	}

	public void RepositionGrid()
	{
		rootGrid.Reposition(false);
	}

	public void DragPanelResetPostion()
	{
		draggablePanel.ResetPosition();
	}

	public void DragPanelRepositionClipping()
	{
		draggablePanel.repositionClipping = true;
	}

	public void SpinFinished()
	{
		spinning = false;
	}

	public void HighRollerChange()
	{
		foreach(MenuFlatItem i in menuItems)
		{
			Debug.Log("Sending HighRollerChange to "+i.gameObject.name);
			if(i.gameObject.activeSelf)
			{
				// Only active items receive OnHighRollerChange through SendMessage.
				i.gameObject.SendMessage("OnHighRollerChange");
			}
		}
	}
	
	public void UpdatePathPoints()
	{
		// Returns early when there are no items or the first item has no path.
		if (menuItems.Length <= 0 || menuItems[0].carouselPath == null)
		{
			return;
		}
		
		int diff = App.Player.level - playerPrevLevel;
		// If no level was gained, paths skip recentering on dots, and OnLastDotReached runs at the
		// end to end the speed-up at once.
		bool animOnFirstToggle = diff <= 0 ? true : false;
		
		int i = 0;
		int j = 0;
		int k = 0;
		
		// After a level was played, progress is measured from the stored previous level. j is its
		// group and k its offset within that group; for example, level 23 with levelDiffUnlock 10
		// gives j 2 and k 3.
		if(!string.IsNullOrEmpty(LevelManager.previousLevelPlayed))
		{
			diff = App.Player.level - playerPrevLevel;
			j = playerPrevLevel / levelDiffUnlock;
			k = playerPrevLevel - (j * levelDiffUnlock);
			
			// Low levels shift k down: by 2 at level 1 or below, where diff also grows by one, and
			// by 1 below level 10.
			if(playerPrevLevel <= 1)
			{
				k -= 2;
				diff++;
			}
			else if(playerPrevLevel < 10)
			{
				k -= 1;
			}
		}
		else
		{
			// Otherwise progress is measured from the current stage's first item. Its level is
			// rounded down to a multiple of levelDiffUnlock, so 37 becomes 30.
			int lvl = menuItems[StageHandler.Instance.CurrentStage.startIndex].levelIndex / levelDiffUnlock * levelDiffUnlock;
			diff = App.Player.level - lvl;
			j = menuItems[StageHandler.Instance.CurrentStage.startIndex].levelIndex / levelDiffUnlock;
			
			if(lvl <= 1)
			{
				k -= 2;
				
				if (App.Player.level >= levelDiffUnlock)
				{
					diff++;
				}
			}
			else if(lvl >= 80)
			{
				k -= 1;
				diff++;
			}
			

		}
		
		int x = 0;
		// The total dot time is split over the dots to light, but each dot gets at least
		// minDotDuration. For example, 3 s over 4 dots gives 0.75 s. A diff of zero or less
		// divides by 1.
		float delayPerDot = Mathf.Max(totalDotsDuration/Mathf.Max(diff,1),minDotDuration);
		
		for(i=0; i<menuItems.Length; i++)
		{
			MainMenuCarouselPath p = menuItems[i].carouselPath;
			
			// If this is the last menu item, and last item is excluded (used in Event Zone)
			// then don't initialize path, just animate last dot.
			if (i == StageHandler.Instance.CurrentStage.endIndex && !menuItems[i].gameObject.activeSelf)
			{
				// Uses the extraDelay formula below with a fixed ten dots in place of x+1.
				Invoke("OnLastDotReached", ((i-j)*( 1+(10*delayPerDot) )) + startDotDelay);
				continue;
			}
			
			if(animOnFirstToggle)
			{
				p.recentreOnDots = false;
			}
			x = p.numOfPathPoints;

			// Items in groups before j are fully lit at once, with x points plus one.
			if(i<j)
			{
				p.numLightedNoDelay = x+1;
				p.tweenScalePathDots = false;
				
				Debug.LogWarning("ButtonLevelLoaders no longer exist...");
			}
			else
			{	
				// Each later item starts after the ones before it. For example, with delayPerDot
				// 0.75, x 9 and startDotDelay 2, item j+1 waits 1+10*0.75+2 = 10.5 s.
				p.extraDelay = ((i-j)*( 1+((x+1)*delayPerDot) )) + startDotDelay;
				p.delayPerDot = delayPerDot;
				
				if(i==j)
				{
					if(diff<=0)
					{
						p.numLightedNoDelay = k;
						Debug.LogWarning("ButtonLevelLoaders no longer exist...");
					}
					else
					{
						p.numLightedNoDelay = k+1;
					}
				}
				
				if(diff > 0)
				{
					Debug.LogWarning("ButtonLevelLoaders no longer exist...");
				}
				
				
				// The remaining diff fills this path's unlit dots, and whatever does not fit
				// carries to the next item. For example, with x 9, 4 dots already lit and diff 4,
				// all 4 light here, diff becomes 0 and lastDot is set.
				if(diff <= ((x+1) - p.numLightedNoDelay))
				{
					p.numLighted = diff;
					diff = 0;
					p.lastDot = true;
				}
				else
				{
					p.numLighted = (x+1) - p.numLightedNoDelay;
					diff -= ((x+1) - p.numLightedNoDelay);
				}
				
				if(i == menuItems.Length-1)
				{
					// The final item's path is given no points.
					p.numOfPathPoints = 0;
				}
			}
		}
		
		if(animOnFirstToggle)
		{
			OnLastDotReached();
		}
		
		// Stores the current level so the next call measures only new progress.
		playerPrevLevel = App.Player.level;
	}
	
	public void UnlockButtonsWithoutAnim()
	{
		for(int i=0; i<menuItems.Length; i++)
		{
			Debug.LogWarning("ButtonLevelLoaders no longer exist...");
		}
	}
	
	public void OnLastDotReached()
	{
		// Restores normal time and hides the speed-up control once the dot animation ends.
		Time.timeScale = 1.0f;
		NGUITools.SetActive(speedUpTimeOnClick.gameObject,false);
	}
	
	public void showButtonDebuggers()
	{
		
	}
	
	public void NotifyMachineDownloaded(string machineName)
	{
		Debug.LogWarning("ButtonLevelLoaders no longer exist...");
	}
}

[System.Serializable]
public class MenuFlatItem : MonoBehaviour
{
	public int levelIndex;
	public MainMenuCarouselPath carouselPath;
}
