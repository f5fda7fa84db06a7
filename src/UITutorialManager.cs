/*
 * Coordinates spotlight tutorials for the store, max bet and change bet buttons. QueWindow records
 * a tutorial type and enables the TutorialWindowHandle popup, whose OnEnable calls ShowQueued to
 * focus the matching button. Focusing moves the button under the tutorial panel, activates the
 * panel, the click collider and the button's TutorialAnimationHandle, and starts a cancelTime
 * lockout. A window click after the lockout, or a bet-popup action for the bet tutorial, runs
 * PlayCloseAnimation. That restores the button, reverses the animations with particles, and uses
 * timed Invokes to hide everything and post "OnTutorialComplete". The isFocused flag allows one
 * focus at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITutorialManager : MonoSingleton<UITutorialManager> 
{
	public enum E_TYPE
    {
    	NONE = 0,
    	MAXBET,
    	STORE
    }
	
	// Tutorial objects
	public GameObject storeButton;
	public TutorialAnimationHandle storeButtonTutorial;
	
	public GameObject changeBetButton;
	public TutorialAnimationHandle changeBetTutorial;
	
	public GameObject maxBetButton;
	public TutorialAnimationHandle maxBetTutorial;

	public ParticleSystem phaser;
	public ParticleSystem lightPhaser;

	public TweenAlpha tweenAlphaBG;
	public BoxCollider windowBoxCollider;
	public UIPanel panel;

	// Stop the tutorial
	private float cancelTime = 2f;
	private bool isAnimated;
	private float mTime;

	private Vector3 colliderBoundsPos = new Vector3(0, 0, 15);
	private Vector3 colliderBoundsNeg = new Vector3(0, 0, -100);

	private Vector3 orignialPosition = Vector3.zero;
	private Transform targetParent;
	private GameObject objectInFocus;
	
	private TutorialAnimationHandle activeGroup;
	
	private int totalSpinsWithoutBetChange = 7;
	private int spinsWithoutBetChange = 0;
	private decimal previousBetChange;

	private E_TYPE queuedTutorial = E_TYPE.NONE;
	
	private bool isFocused = false;
	public bool IsFocused { get { return isFocused; } }
	public E_TYPE QueuedTutorial { get { return queuedTutorial; } }
	private bool isInitialized = false;
	/// <summary>
	/// Every QueWindow call appends to this log with a timestamp, and ShowQueued prints it when
	/// nothing valid is queued.
	/// </summary>
	private static string queueLog = "QUEUE LOG";
	public static string QueueLog { get { return queueLog; } }

	/// <summary>
	/// A one-shot flag: OnStoreClose clears it when it queues the store tutorial.
	/// </summary>
	public static bool canShowStoreCloseTutorial = false; // allow the que window to be used after closing the store?
	
	/**
	 * Default unity methods
	 */
	
	private void Awake()
	{
		// Clicks anywhere on the full-window collider arrive in OnClick.
		UIEventListener.Get(windowBoxCollider.gameObject).onClick += OnClick;

		previousBetChange = SlotsEngine.Instance.betLevelSelection;

		AddNotificationObservers();
		FindMissingConnections();
	}
	
	private void Update()
	{
		if(!isInitialized)
		{
			isInitialized = true;
			// Runs the lookup again on the first frame, so buttons created after Awake are also
			// found.
			FindMissingConnections();
		}
		
		// mTime counts down from cancelTime, and OnClick ignores clicks until it ends. With 2 s,
		// the window cannot be dismissed for two seconds after focusing.
		if(isAnimated)
		{
			mTime -= Time.deltaTime;
		
			if(mTime <= 0)
			{
				isAnimated = false;
			}
		}
    }
    
    /**
     * Callback methods 
     */
     
     // Window tutorial close
    private void OnClick(GameObject sender)
    {
    	if(!isAnimated)
    	{
    		// The bet tutorial never closes on a window click; it closes through OnItemPressed
    		// instead.
    		if( activeGroup != changeBetTutorial)
    		{
    			PlayCloseAnimation();
    		}
    	}
    }

	// NOTIFCATIONS
	private void OnStoreClose()
	{
		if (canShowStoreCloseTutorial)
		{
			canShowStoreCloseTutorial = false;
			QueWindow(E_TYPE.STORE);
		}
	}

	// bet pop list interface
	private void OnBetSelectionChange()
	{
		OnItemPressed(null);
	}

	private void ForceCloseChangeBetTut()
	{
		OnItemPressed(null);
	}

	private void OnItemPressed(string item)
	{
		// Reactivates the bet group, which BetButtonClick may have hidden, so its close animation
		// can play.
		changeBetTutorial.HideUI(true);
		PlayCloseAnimation();
		RegisterBetPopup(false);
	}

	// this is to determine if the change bet button was actually clicked or not (to handle canceling without a bet change)
	private void BetButtonClick(GameObject sender)
	{
		changeBetTutorial.HideUI(false);
	}

	private void AddNotificationObservers()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
	}

	/**
	 * Bet popup hooking
	 */
	private void RegisterBetPopup(bool register)
	{
		if(register)
		{
			UIEventListener.Get(BetPopupList.Instance.gameObject).onClick += BetButtonClick;
			UIPopupList popup = BetPopupList.Instance.betPopupList;
			popup.onItemPressed += OnItemPressed;
			NotificationCenter.DefaultCenter.AddObserver(this, "OnBetSelectionChange");
		}
		else
		{

			UIPopupList popup = BetPopupList.Instance.betPopupList;
			popup.onItemPressed -= OnItemPressed;
			UIEventListener.Get(BetPopupList.Instance.gameObject).onClick -= BetButtonClick;

		
			// OnBetSelectionChange itself leads here, so its observer is removed only after the
			// frame ends.
			StartCoroutine(DelayedUnregister());
		}
	}

	IEnumerator DelayedUnregister()
	{
		yield return new WaitForEndOfFrame();
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnBetSelectionChange");
	}

	/**
	 * Public works
	 */

	public void QueWindow (E_TYPE tutorialType)
	{
		queueLog += "\n" + Time.time + " " + tutorialType;
		queuedTutorial = tutorialType;

		// queuedTutorial stays set even when no handle exists; the popup is simply not opened.
		if(GetTutorialBasedOnType(queuedTutorial) == null)
		{
			Debug.LogError("[Tutorial Manager] No Tutorial listed for "+ tutorialType + ". Continuing without tutorial");
			return;
		}
		else
		{
			// Enabling the popup triggers TutorialWindowHandle.OnEnable, which calls ShowQueued.
			ConnectionlessPopupManager.EnableWindow<TutorialWindowHandle>(0, true);
		}
	}
	
	public bool ShowQueued()
	{
		// NONE, or any type without a case, logs queueLog and reports failure, so the popup hides
		// itself.
		switch(queuedTutorial)
		{
			case E_TYPE.MAXBET:
				FocusMaxBet();
			break;
		  	case E_TYPE.STORE:
				FocusStoreButton();
			break;
			
			default:
				Debug.LogError("CS::: UITutorialManager.ShowQueued error:\n"+queueLog);
				return false;
		}
		
		// cancel any auto spin active prior to showing the tutorial
		ButtonAutoSpin.Instance.CancelAutoSpin();
		
		return true;
	}
	
	public TutorialAnimationHandle GetTutorialBasedOnType( E_TYPE type )
	{
		switch(type)
		{
			case E_TYPE.MAXBET:
				return maxBetTutorial;
		  	case E_TYPE.STORE:
				return storeButtonTutorial;
		}
		
		return null;
	}

	public void FocusStoreButton()
	{
		Focus(storeButton, storeButtonTutorial);
	}
	
	public void FocusMaxBet()
	{
		Focus(maxBetButton, maxBetTutorial);
	}
	
	public void FocusBetButton()
	{
		Focus(changeBetButton, changeBetTutorial);
		RegisterBetPopup(true);
	}
	
	/**
	 * Private works
	 */
	private void Focus(GameObject objectToFocus, TutorialAnimationHandle objectGroup)
	{
		// For this game, Focus returns before changing any state, yet ShowQueued still reports
		// success.
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.SLOTSMANIA_CR)
		{
			return;
		}

		// Check if manager component is enabled
		if(!enabled)
		{
			Debug.LogError("Tutorial manager component is not enabled. Please make sure that this is intended.");
			return;
		}
		else if(isFocused)
		{	
			Debug.Log("A tutorial object is already in focus");
			return;
		}
		
		isFocused = true;

		// set current focus
		objectInFocus = objectToFocus;
		SetFocus(objectToFocus);
		
		// set current active group
		activeGroup = objectGroup;
		
		// make the group active
		SetActive(true);
		SetActiveGroup(true);

		mTime = cancelTime;
		isAnimated = true;
	}

	private void SetFocus( GameObject go )
	{
		if(go == null)
		{
			return;
		}
		
		// initialize un-focus variables
		orignialPosition = go.transform.localPosition;
		targetParent = go.transform.parent.transform;
	
		// set to focused
		go.transform.parent = panel.transform;
		// Keeps x and y and forces z to -1300 under the panel.
		go.transform.localPosition = new Vector3 ( go.transform.localPosition.x, go.transform.localPosition.y, -1300f );
		
		RedrawWidget( go );
	}
	
	private void UnFocus( GameObject go )
	{
		if(go == null)
		{
			// A null target still clears isFocused, so a later Focus is not blocked.
			isFocused = false;
			return;
		}	
		
		if(!isFocused)
		{
			Debug.Log("Tutorial object is already out of focus");
			return;
		}

		isFocused = false;

		go.transform.parent = targetParent;
		go.transform.localPosition = orignialPosition;	
	
		targetParent = null;
		
		RedrawWidget( go );
	}
	
	private void RedrawWidget( GameObject go )
	{
		// Includes inactive children; each widget is told its parent changed so it redraws under
		// the new hierarchy.
		UIWidget[] widgetContainers = go.GetComponentsInChildren< UIWidget >( true );
		
		foreach(UIWidget widget in widgetContainers)
		{
			widget.ParentHasChanged();
			widget.MarkAsChanged();
		}
	}
	
	// Activate the UIPanel
	private void SetActive( bool isActive )
	{
		NGUITools.SetActive(panel.gameObject, isActive);

			windowBoxCollider.enabled = true;
		
		// The store tutorial puts the collider's center at z -200; every other tutorial uses z 15.
		if(activeGroup == storeButtonTutorial) {
			windowBoxCollider.center = new Vector3(0, 0, -200);
		}
		else {
			windowBoxCollider.center = colliderBoundsPos;
		}
	}
	
	// Activate the current animation
	private void SetActiveGroup( bool isActive )
	{
		NGUITools.SetActive(activeGroup.gameObject, isActive);
	}
	
	// Deactivate the window
	private void HideActive()
	{
		SetActive (false);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnTutorialComplete");
	}

	// Deactivate the animation
	private void HideActiveGroup()
	{
		SetActiveGroup (false);
	}	
	
	// Play the proper closing animations
	private void PlayCloseAnimation()
	{
		// Disabled first, so no further clicks can restart the close while it plays.
		windowBoxCollider.enabled = false;
		
		UnFocus(objectInFocus);
		
		// Drops pending timed hides from an earlier close, so they cannot fire midway through this
		// one.
		CancelInvoke();

		phaser.transform.position = new Vector3(activeGroup.windowCenterNode.position.x, activeGroup.windowCenterNode.position.y, phaser.transform.position.z); 
		
		activeGroup.PlayAll(false);
		phaser.Play();
		tweenAlphaBG.Play(false);

		ParticlePhaseOut();
	}

	private void ParticlePhaseOut()
	{
		// Timings follow the star's reverse delay plus duration, which PlayAll(false) just set.
		// For example, 0.5 + 1 gives the light burst at 1.7 s and the hide at 1.9 s.
		Invoke("yieldLightPhase", activeGroup.starPosition.duration + activeGroup.starPosition.delay + .2f);
		Invoke("HideActiveGroup", activeGroup.starPosition.duration + activeGroup.starPosition.delay + .4f);
		Invoke("HideActive", activeGroup.starPosition.duration + activeGroup.starPosition.delay + .4f);
	}
	
	private void yieldLightPhase()
	{
		lightPhaser.transform.position = new Vector3(activeGroup.starPosition.transform.position.x, activeGroup.starPosition.transform.position.y, lightPhaser.transform.position.z); 
		lightPhaser.Play();
	}
	
	
	private void FindMissingConnections ()
	{

		// Each unset button is found by component type, and the matching handle is anchored to it.
		// The max bet lookup is skipped for two games.
		if (!storeButton)
		{
			ButtonOpenStore tmp = FindObjectOfType<ButtonOpenStore>();
			if (tmp)
			{
				storeButton = tmp.gameObject;
				storeButtonTutorial.AnchorToTransform(tmp.transform);
			}
			else
			{
				Debug.LogError("UITutorialManager did not find store button", gameObject);
			}
		}

		if (!changeBetButton)
		{
			BetPopupList tmp = FindObjectOfType<BetPopupList>();
			if (tmp)
			{
				changeBetButton = tmp.gameObject;
				changeBetTutorial.AnchorToTransform(tmp.transform);
			}
			else
			{
				Debug.LogError("UITutorialManager did not find change bet button", gameObject);
			}
		}

		if (!maxBetButton && SlotsApp.getGame() != GlobalGameNames.GameNames.SLOTSMANIA_CR && SlotsApp.getGame() != GlobalGameNames.GameNames.VIDEO_POKER_CR)
		{
			MaxBetButton tmp = FindObjectOfType<MaxBetButton>();
			if (tmp)
			{
				maxBetButton = tmp.gameObject;
				maxBetTutorial.AnchorToTransform(tmp.transform);
			}
			else
			{
				Debug.LogError("UITutorialManager did not find Max Bet button", gameObject);
			}
		}

	}

}
