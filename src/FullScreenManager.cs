/*
 * Switches a slot screen between the normal and full-screen views. Awake and Start record the
 * original scale and position of the reel border, reel background, reel scale and five-star panel.
 * GoFullScreen tweens each of these toward its full-screen target or back to those originals,
 * hides or shows the game controls, fades the reels, moves layout transforms and posts
 * OnFullScreenToggle. The static isFullScreenView flag holds the current view for other code and
 * is reset in Awake and OnDisable.
 */
using UnityEngine;

public class FullScreenManager : MonoBehaviour 
{		
	public Transform fullScreenHelpRoot = null;
	public Transform fullScreenHelpControls = null;

	public Transform panelFG_ReelsBorder = null;
	private Vector3 panelFG_ReelsBorder_originalScale;
	private Vector3 panelFG_ReelsBorder_originalPosition;
	/// <summary>
	/// Used when entering full screen without help; entering with help uses 1.8 instead.
	/// </summary>
	public Vector3 panelFG_ReelsBorder_scaleUp = new Vector3(1.15f, 1.15f, 1.0f);

	public Transform panelBG_ReelsBackground = null;
	private Vector3 panelBG_ReelsBackground_originalScale;
	public Vector3 panelBG_ReelsBackground_scaleUp = new Vector3(1.08f, 1.08f, 1.0f);

	public Transform reelScale = null;
	private Vector3 reelScale_originalScale;
	public Vector3 reelScaleDown = new Vector3(0.5f, 0.5f, 0.5f);

	public Transform panelFiveStar = null;
	/// <summary>
	/// The original position raised by panelFiveStar_moveDistance, computed once in Awake.
	/// </summary>
	private Vector3 panelFiveStar_positionOut;
	public float panelFiveStar_moveDistance = 200.0f;
	private Vector3 panelFiveStar_originalPosition;

	public MeshRenderer reelsFrame = null;
	
	/// <summary>
	/// Static, so other code can read it without an instance; Awake and OnDisable set it back to
	/// false.
	/// </summary>
	public static bool isFullScreenView = false;
	public float transitionDuration = 0.45f;
	public UITweener.Method transitionEaseType = UITweener.Method.EaseInOut;

	//----------------------------------------------

	private static FullScreenManager _instance = null;

	/// <summary>
	/// Returns the instance registered in Awake, or else searches the scene. It logs an error and
	/// returns null when no instance exists.
	/// </summary>
	public static FullScreenManager Instance
	{
		get 
		{
			if (_instance == null)
			{				
				_instance = FindObjectOfType(typeof(FullScreenManager)) as FullScreenManager;

				if (_instance == null)
				{
					Debug.LogError ("FullScreenManager is null in " + Application.loadedLevelName);
				}
			}
			return _instance;
		}
	}

	//----------------------------------------------

	void Awake()
	{
		// Registering here lets Instance skip the scene search.
		_instance = this;
		FullScreenManager.isFullScreenView = false;

		// The originals are captured here, before any tween moves these transforms, so exiting
		// restores the untouched values.
		if (panelFG_ReelsBorder)
		{
			panelFG_ReelsBorder_originalScale = panelFG_ReelsBorder.localScale;
			panelFG_ReelsBorder_originalPosition = panelFG_ReelsBorder.localPosition;
		}
		if (panelBG_ReelsBackground)
		{
			panelBG_ReelsBackground_originalScale = panelBG_ReelsBackground.localScale;
		}
		if (!reelScale)
		{
			// Falls back to the first object tagged ReelScale when none is assigned in the
			// inspector.
			GameObject g = GameObject.FindGameObjectWithTag("ReelScale");
			if (g)
			{
				reelScale = g.transform;
			}
		}
		if (!reelScale)
		{
			Debug.LogError ("ReelScale not plugged in or not found by tag 'ReelScale'");
		}

		if (panelFiveStar)
		{
			panelFiveStar_originalPosition = panelFiveStar.localPosition;			
			// With an original y of 300 and a distance of 200, the panel moves out to y 500.
			panelFiveStar_positionOut = new Vector3(panelFiveStar_originalPosition.x, panelFiveStar_originalPosition.y + panelFiveStar_moveDistance, panelFiveStar_originalPosition.z);
		}
	}

	//---------------------------------------------

	void Start()
	{
		// Captured in Start, after Awake has had its chance to find reelScale by tag.
		reelScale_originalScale = reelScale.localScale;
	}

	//---------------------------------------------
	
	void OnDisable()
	{
		FullScreenManager.isFullScreenView = false;
	}

	
	//---------------------------------------------

	public static void FireFullScreen()
	{
		FullScreenManager.isFullScreenView = true;
		// Only sets the flag and posts the notification with a null sender; no tweens run.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnFullScreenToggle");
	}

	//---------------------------------------------
	
	public void ToggleFullScreen(bool showHelp = true)
	{
		// Leaving full screen never shows the help.
		if (!FullScreenManager.isFullScreenView)
		{
			GoFullScreen(true, showHelp);
		}
		else
		{
			GoFullScreen(false, false);
		}
	}

	//---------------------------------------------
	
	public void GoFullScreen(bool state, bool showHelp)
	{
		// Set first, so anything that reads the flag during the steps below sees the new view.
		FullScreenManager.isFullScreenView = state;
		
		// the Help Screen
		try
		{
            // Each section has its own try/catch, so a missing singleton or a failed tween is
            // logged without stopping the later sections. Help is shown only when entering with
            // showHelp; entering without it leaves the help as it was.
            if (showHelp && state)
            {
                FullScreenHelpInstantiator.Instance.ShowHelp();
            }
			else if (!state)
			{
				FullScreenHelpInstantiator.Instance.HideHelp();
			}
		}
		catch (System.Exception e)	
		{
			D.LogClientError("FullScreenManager Error :: failure getting FullScreenHelpInstantiator.Instance!");
			Debug.LogException(e);
		}
		
		try
		{
			if (panelFG_ReelsBorder)
			{
                // The scale target depends on showHelp but is used only when entering; exiting
                // restores the recorded scale.
                Vector3 reelsBorderToScale = showHelp ? new Vector3(1.8f, 1.8f, 1f) : panelFG_ReelsBorder_scaleUp;
                // Entering full screen moves the border to y -65 and keeps its x and z.
                var updatedPosition = new Vector3(panelFG_ReelsBorder.localPosition.x, -65, panelFG_ReelsBorder.localPosition.z);

				TweenScale.Begin(panelFG_ReelsBorder.gameObject, transitionDuration, state ? reelsBorderToScale : panelFG_ReelsBorder_originalScale).method = transitionEaseType;
				TweenPosition.Begin(panelFG_ReelsBorder.gameObject, transitionDuration, state ? updatedPosition : panelFG_ReelsBorder_originalPosition).method = transitionEaseType;
	
				if (reelsFrame)
				{
					// The frame stops rendering when entering and renders again when leaving, with
					// no delay.
					DelayedRenderFrame(!state, 0.0f);
				}	
			}			
		}
		catch (System.Exception e)	
		{
			D.LogClientError("FullScreenManager Error :: failure dealing with reelBorder scaling.");
			Debug.LogException(e);
		}	

		try
		{
			if (reelScale)
			{
				// The reels shrink to reelScaleDown (half size by default) while the background
				// grows to its scale-up.
				TweenScale.Begin(reelScale.gameObject, transitionDuration, state ? reelScaleDown : reelScale_originalScale).method = transitionEaseType;
			}
			if (panelBG_ReelsBackground)
			{
				TweenScale.Begin(panelBG_ReelsBackground.gameObject, transitionDuration, state ? panelBG_ReelsBackground_scaleUp : panelBG_ReelsBackground_originalScale).method = transitionEaseType;
			}
			if (panelFiveStar)
			{
				TweenPosition.Begin(panelFiveStar.gameObject, transitionDuration, state ? panelFiveStar_positionOut : panelFiveStar_originalPosition).method = transitionEaseType;
			}
		}
		catch (System.Exception e)	
		{
			D.LogClientError("FullScreenManager Error :: failure trying to tween something!");
			Debug.LogException(e);
		}

		try
		{
			if (state)
			{
				GameControlUI.Instance.HideAllControls();
			}
			else
			{
				GameControlUI.Instance.ShowAllControls();
			}
		}
		catch (System.Exception e)	
		{
			D.LogClientError("FullScreenManager Error :: failure getting GameControlUI.Instance!");
			Debug.LogException(e);
		}
		
		try
		{	
			// fade it out
			ReelsManager.Instance.Fade(!state, transitionDuration);
		}
		catch (System.Exception e)	
		{
			D.LogClientError("FullScreenManager Error :: failure getting ReelsManager.Instance!");
			Debug.LogException(e);
		}
				
		// This call sits outside any try, so an exception here also skips the notification below.
		UISavedLayoutTransformBasedOnReelSet.TweenAllToNormal(FullScreenManager.isFullScreenView, transitionDuration, transitionEaseType);
		
		// Sent after all the steps, with this manager as sender, unlike FireFullScreen.
		NotificationCenter.DefaultCenter.PostNotification(this, "OnFullScreenToggle");
	}

	//---------------------------------------------

	private void DelayedRenderFrame(bool isRendering, float delay)
	{
		// A positive delay schedules EnableFrame or DisableFrame by name through Invoke; otherwise
		// they run immediately.
		if (delay > 0.0f)
		{
			if (isRendering)
			{
				Invoke ("EnableFrame", delay);
			}
			else
			{
				Invoke ("DisableFrame", delay);
			}
		}
		else
		{
			if (isRendering)
			{
				EnableFrame();
			}
			else
			{
				DisableFrame();
			}
		}
	}

	//---------------------------------------------

	private void EnableFrame()
	{
		reelsFrame.enabled = true;
	}

	//---------------------------------------------

	private void DisableFrame()
	{
		reelsFrame.enabled = false;
	}

	//---------------------------------------------
}
