/*
 * Switches the scene between tournament and normal UI, shows the winnings popup, and exits back to
 * the menu. The singleton Instance and the tournamentWin popup are both looked up lazily on first
 * access and then cached. ExitToMenu starts a coroutine that waits until OtherWindowsManager has
 * no active or queued windows. It then triggers the back-to-menu button by sending it OnClick.
 */
using System.Collections;
using UnityEngine;

public class TournamentManager : MonoBehaviour
{
    private static TournamentManager mInstance;
    //lazy popup manager
    private TournamentWin _tournamentWin = null;
    public TournamentWin tournamentWin
    {
        get
        {
            if ( null == _tournamentWin )
            {
                _tournamentWin = ConnectionlessPopupManager.GetWindow<TournamentWin>();
            }

            return _tournamentWin;
        }
    }

    public GameObject tournamentHUD;
    public GameObject[] otherUI;
    [SerializeField]
    private GameObject LevelTransitionClickStopper;

    public static TournamentManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Searches the scene only while nothing is cached; if none is found it returns
                // null and searches again on the next access.
                mInstance = (TournamentManager)FindObjectOfType(typeof(TournamentManager));
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Turn Tournament mode on and off.
    /// </summary>
    /// <param name="trueFalse">If set to <c>true</c> true false.</param>
    public void ShowTournamentMode(bool trueFalse)
    {
        NGUITools.SetActive(this.tournamentHUD, trueFalse);
        if (otherUI != null)
        {
            for (int i = 0; i < otherUI.Length; i++)
            {
                if (otherUI[i] != null)
                {
                    // Other UI is the inverse of the HUD: entering tournament mode hides each
                    // entry, and leaving shows it again.
                    NGUITools.SetActive(otherUI[i], !trueFalse);
                }
                else
                {
                    Debug.LogError("Your tournament manager has null stuff in its 'otherUI' array");
                }
            }
        }
    }

    /// <summary>
    /// Tournament win mode on and off.
    /// </summary>
    /// <param name="trueFalse">If set to <c>true</c> true false.</param>
    public void ShowTournamentWinnings(bool trueFalse)
    {
        if (trueFalse)
        {
            // Shown through the window manager at ten below the default priority index; the click
            // stopper is only ever switched on here.
            OtherWindowsManager.Instance.ShowWindow(tournamentWin.gameObject, OtherWindowsManager.WindowAttributes.DefaultPriorityIndex-10);
            
            if( null != LevelTransitionClickStopper )
            {
                NGUITools.SetActive(LevelTransitionClickStopper, true);
            }
        }
        else
        {
            // Hiding bypasses the window manager and just deactivates the popup.
            NGUITools.SetActive(this.tournamentWin.gameObject, false);
        }
    }

    /// <summary>
    /// Exits the tournament and returns to the menu.
    /// </summary>
    public void ExitToMenu()
    {
        StartCoroutine(yieldExitWhenFree());
    }
    
    // yield until any modal windows are gone so we don't redraw the main UI while a window is blocking
    private IEnumerator yieldExitWhenFree()
    {
        if ( null == OtherWindowsManager.Instance )
        {
            Debug.LogWarning("TournamentWin:OtherWindowsManager.Instance is null. Exiting tournaments regardless of queued windows");
            // HandleExit runs by method name through Invoke after 0.01 seconds.
            Invoke("HandleExit", 0.01f);
        }
		else
		{
	        // Polls once per frame until no window is active or queued.
	        while ( OtherWindowsManager.Instance.DebugGetActiveWindowsCount() + OtherWindowsManager.Instance.DebugGetQueuedWindowsCount() > 0 )
	        {
	            yield return null;
	        }

            // When a feature was just launched, the menu exit is skipped and only the tournament
            // flag is cleared.
            if (FeatureLocker.Instance.JustLaunchedFeature)
            {
                Game.wasPlayingTournamentMode = false;
            }
            else
            {
    		    Invoke("HandleExit", 0.01f);
            }
    	}
    }
    
    private void HandleExit()
    {
        ButtonBackToMenu bbtm = FindObjectOfType(typeof(ButtonBackToMenu)) as ButtonBackToMenu;
        if( null != bbtm )
        {
            // Reuses the menu button's own click handling; nothing happens if no such button
            // exists in the scene.
            bbtm.SendMessage("OnClick");
        }
    }
}
