/*
 * Sends the player from a game scene back to that game's main menu scene, animating the game UI
 * away first and animating it back in when the reels come up. It listens for OnReelsInitialized,
 * which runs ScaleIn, and LeaveGameScene, which takes the same path as a click. A click cancels
 * auto play, posts OnMenuLoadingSoon, slides, shrinks, enlarges and fades the configured objects
 * over delay seconds, and loads the menu just after. ScaleIn reverses the scaling from an enlarged
 * start, then keeps repositioning the symbol strips so they follow the resizing grids.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// No splash scene, load back to menu scene
/// </summary>
public class ButtonBackToMenu : MonoBehaviour
{
	private string level;
	public GameObject[] TweenThese;
	public GameObject[] scaleIn;
	public GameObject[] scaleOut;
	public GameObject[] scaleOut2nd;
	public UIPanel[] fadePanels;
	/// <summary>
	/// Tween length in seconds for exit and entry; the scene load is scheduled 0.1 s later, so 0.65
	/// gives a load at 0.75 s.
	/// </summary>
	private float delay = .65f;
	public Vector3 scaleAmount = new Vector3(1.22f, 1.22f, 1f);
	public Vector3 scaleAmount2nd = new Vector3(1.1f, 1.1f, 1f);
	public bool goFullScreen = false;
	public UITweener.Method	easeType = UITweener.Method.EaseIn;
	public float fadeTime = .2f;
	
	public void Awake()
	{
		// With nothing assigned in the inspector, the GameControlUI singleton's object becomes the
		// only object scaled on exit and entry.
		if (scaleOut.Length == 0)
		{
			scaleOut = new GameObject[] { GameControlUI.Instance.gameObject };
		}
		// The names registered here must match the public handlers below, which the notification
		// center calls by name.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnReelsInitialized");
		NotificationCenter.DefaultCenter.AddObserver(this, "LeaveGameScene");
	}
	
	void OnDestroy()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnReelsInitialized");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "LeaveGameScene");	
	}
	
	public void Start()
	{
		// A path "Foo" gives "Foo_MainMenu"; any path containing "bible" in any letter case shares
		// one fixed menu scene.
		level = App.Config.gamePathName + "_MainMenu";
		if (App.Config.gamePathName.ToLower().Contains("bible"))
		{
			level = "Bible_MainMenu";
		}
	}
	
	public void Update()
	{
	}
	public void OnClick()
	{
		if (level == string.Empty)
		{
			Debug.LogError("ButtonBackToMenu - level string is empty. MENU LOAD FAILURE.");
			return;
		}

		// When the tournament handler needs confirmation first it returns true, and this click
		// does nothing more.
		if (UIBYOCTournamentHandler.confirmBeforeBackToMenu())
		{
			return;
		}

		// Stops a ContinousScaleOut left over from the entry animation so it does not keep
		// repositioning strips during the exit.
		StopAllCoroutines();
		if (delay > 0f)
		{
			// The load waits until the exit tweens, which last delay seconds, have finished.
			Invoke("LoadLevel", delay + .1f);
		}
		else
		{
			LoadLevel();
		}

		SlotsEngine.Instance.CancelAutoAndPending();
		
		Game.tournamentMode = false;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnMenuLoadingSoon");
		ReelWinCycler.Instance.HideWinnings();
		
		// In full-screen mode the full-screen manager handles the transition and none of the
		// tweens below run.
		if (goFullScreen)
		{
			FullScreenManager.Instance.GoFullScreen(true, false);
		}
		else
		{
			foreach(GameObject go in TweenThese)
			{
				TweenPosition.Begin(go, delay, new Vector3(go.transform.localPosition.x - Screen.width, go.transform.localPosition.y, go.transform.localPosition.z)).method = easeType;
			}
			foreach(GameObject go in scaleIn)
			{
				TweenScale.Begin(go, delay, new Vector3(.01f, .01f, .01f)).method = easeType;
			}
			foreach(GameObject go in scaleOut)
			{
				// Grows from the current scale, e.g. 1 becomes 1.22 on x and y while z stays 1.
				TweenScale.Begin(go, delay, new Vector3(go.transform.localScale.x * scaleAmount.x, go.transform.localScale.y * scaleAmount.y, go.transform.localScale.z * scaleAmount.z)).method = easeType;
			}
			foreach(GameObject go in scaleOut2nd)
			{
				TweenScale.Begin(go, delay, new Vector3(go.transform.localScale.x * scaleAmount2nd.x, go.transform.localScale.y * scaleAmount2nd.y, go.transform.localScale.z * scaleAmount2nd.z)).method = easeType;
			}	
			
			Reel2DSymbolsStrip[] strips = FindObjectsOfType(typeof(Reel2DSymbolsStrip)) as Reel2DSymbolsStrip[];
			foreach (UIPanel go in fadePanels)
			{
				// Fades start late so they end with the other tweens: with delay 0.65 and fadeTime
				// 0.2 they run from 0.45 s to 0.65 s.
				TweenAlpha.Begin(go.gameObject, fadeTime, 0).delay = delay - fadeTime;
			}
			foreach(Reel2DSymbolsStrip s in strips)
			{
				TweenAlpha.Begin(s.gameObject, fadeTime, 0).delay = delay - fadeTime;
			}	
		}
	} // OnClick
	
	public void LoadLevel()
	{
		LevelManager.previousLevelPlayed = LevelManager.CurrentLevel.levelName;
		SLCWrapper.LoadLevel(level);
	}
	
	public void ScaleIn()
	{
		foreach (UIPanel go in fadePanels)
		{
			TweenAlpha.Begin(go.gameObject, fadeTime, 1).from = 0f;
		}
		Reel2DSymbolsStrip[] strips = FindObjectsOfType(typeof(Reel2DSymbolsStrip)) as Reel2DSymbolsStrip[];
		foreach(Reel2DSymbolsStrip s in strips)
		{
			TweenAlpha.Begin(s.gameObject, fadeTime, 1).from = 0f;
		}	

			
		foreach(GameObject go in scaleOut)
		{
			// We need to resize these grids as the video moves around		
			Vector3 toOldScale = go.transform.localScale;
			// Jumps to the enlarged exit scale and tweens back to the scale it had, mirroring the
			// exit grow.
			go.transform.localScale = new Vector3(go.transform.localScale.x * scaleAmount.x, go.transform.localScale.y * scaleAmount.y, go.transform.localScale.z * scaleAmount.z);
			// Slightly shorter than delay (0.65 - 0.65/12 ≈ 0.596 s); on finish SymbolPositions2D
			// receives RepositionStrips.
			TweenScale tweenScale = TweenScale.Begin(go, delay - (delay / 12f), toOldScale);
			tweenScale.method = easeType;
			tweenScale.eventReceiver = SymbolPositions2D.Instance.gameObject;
			tweenScale.callWhenFinished = "RepositionStrips";
		}
		foreach(GameObject go in scaleOut2nd)
		{
			if (go == null)
			{
				continue;
			}
			// We need to resize these grids as the video moves around		
			Vector3 toOldScale = go.transform.localScale;
			go.transform.localScale = new Vector3(go.transform.localScale.x * scaleAmount2nd.x, go.transform.localScale.y * scaleAmount2nd.y, go.transform.localScale.z * scaleAmount2nd.z);
			TweenScale.Begin(go, delay, toOldScale).method = easeType;
		}	

		// Starts the per-frame strip repositioning alongside the tweens rather than after them.
		ScaleOutComplete();
	} // ScaleIn()
	
	IEnumerator ContinousScaleOut(float duration)
	{
		while (duration > 0f)
		{
			SymbolPositions2D.Instance.RepositionStrips();
			duration -= Time.deltaTime;
			yield return null;
		}
	} // ContinousScaleOut()
	
	public void ScaleOutComplete()
	{
		if (SymbolPositions2D.Instance)
		{
			// Runs for delay + 1.2 s, 1.85 s by default, well past the entry tweens.
			StartCoroutine(ContinousScaleOut(delay + 1.2f));
		}
	} // ScaleOutComplete
	
	public void OnReelsInitialized(Notification notification)
	{
		 ScaleIn();
	}
	
	public void LeaveGameScene(Notification notification)
	{
		OnClick();
	}
}
