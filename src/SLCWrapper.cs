/*
 * Wraps every scene load in the same bookkeeping. Before the load it starts a timer, runs
 * per-level logic, saves player state and clears the window queue; after the load it runs the
 * matching after-logic. Loading by name first redirects unknown or unavailable scenes to a main
 * menu. Loading by index skips that check and passes a fixed label instead of a scene name.
 */
using System;
using UnityEngine;

public class SLCWrapper {
    /// <summary>
    /// Loads a scene level in away that can be tracked, cleaned up, etc.
    /// Replaces Application.LoadLevel throughout code.
    /// </summary>
    public static void LoadLevel(string sceneName)
    {
        // if scene doesn't exist & isn't main menu, load main menu for current game
        if(sceneName != App.Config.gamePathName + "_MainMenu" 
            && sceneName != App.Config.gamePathName + "_Game"
            && !sceneName.Contains("ClubsScene")
            && !LevelManager.IsMachineTruelyAvailable(sceneName))
        {
            // The fallback is built from GlobalGameNames.currentGame and the mainMenu enum name,
            // not from the gamePathName used in the checks above. It applies only when the name is
            // not the main menu, the game scene or a clubs scene, and the machine is not
            // available.
            sceneName = GlobalGameNames.currentGame + "_" + Game.GameScenes.mainMenu.ToString();
        }
        ExecuteBeforeLevelLoad(sceneName);
        // Application.LoadLevel completes on the next frame, so ExecuteAfterLevelLoad runs before
        // the new scene's objects exist.
        Application.LoadLevel(sceneName);
        ExecuteAfterLevelLoad(sceneName);
    }

    /// <summary>
    /// Loads a level specified by its build index.
    /// </summary>
    /// <example>
    /// Level (1) is loaded below:
    /// SLCWrapper.LoadLevel(1);
    /// </example>
    /// <param name='levelIndex'>
    /// Level index.
    /// </param>
    public static void LoadLevel(int levelIndex)
    {
        ExecuteBeforeLevelLoad("loaded via number index");
        Application.LoadLevel(levelIndex);
        ExecuteAfterLevelLoad("loaded via number index");
    }

    static void ExecuteBeforeLevelLoad(string sceneName)
    {
        LoadTimer.Instance.StartTimer(Application.loadedLevelName + " -> " + sceneName, true);

        GameLevelLoadLogic.Execute(sceneName);
        App.Player.SaveState();

        //This wipes out the windows history so you can actually get to the new level and don't get stuck on Mini Shoppe.
        AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
    }

    static void ExecuteAfterLevelLoad(string sceneName)
    {
        GameLevelLoadLogic.ExecuteAfter(sceneName);
    }
}
