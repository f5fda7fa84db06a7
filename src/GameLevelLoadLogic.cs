/*
 * Handles the slots overlay and bet prompt around scene loads. Execute adds the SlotsEngine
 * overlay when the target is the clubs or scrapbook scene, and removes it when leaving those
 * scenes for any other. ExecuteAfter opens the bet prompt on entering a game scene when every
 * listed condition holds.
 */
using UnityEngine;
/// <summary>
/// Game level load logic.
/// </summary>
public class GameLevelLoadLogic
{
	const string clubsSceneName = "ClubsScene";
	const string scrapbooksSceneName = "ScrapbookScene";
	
	static string LoadedLevel
	{
		get
		{
			return Application.loadedLevelName;
		}
	}
	 
	/// <summary>
	/// Executes the Scene Load Logic before loading the next scene
	/// </summary>
	/// <param name='sceneName'>
	/// Scene name.
	/// </param>
    public static void Execute(string sceneName = "")
    {
		if ( LoadedLevel == clubsSceneName || LoadedLevel == scrapbooksSceneName )
		{
			
			// Going between the two overlay scenes skips RemoveOverlay. For example, clubs to
			// scrapbook only reaches the AddOverlay call below.
			if ( sceneName != clubsSceneName && sceneName != scrapbooksSceneName )
			{
				SlotsEngine.Instance.RemoveOverlay();
			}
		}
		
		if ( sceneName == clubsSceneName || sceneName == scrapbooksSceneName )
		{
			SlotsEngine.Instance.AddOverlay();
		}
		
		// Records the scene being left, since the new one has not loaded yet.
		Game.lastSceneLoaded = LoadedLevel;
    }
	
	/// <summary>
	/// Executes the Scene Load Logic after loading the next scene
	/// </summary>
	/// <param name='sceneName'>
	/// Scene name.
	/// </param>
	public static void ExecuteAfter(string sceneName = "")
    {	
		Game.GameScenes gameScene = Game.GameScenes.other;
		// Matching ignores case and checks mainmenu first, so a name containing both words counts
		// as the main menu. For example, "SlotsGame" counts as game.
		if (sceneName.ToLower().Contains("mainmenu"))
       	{
      		gameScene = Game.GameScenes.mainMenu;              
       	}
       	else if (sceneName.ToLower().Contains("game"))
       	{
    		gameScene = Game.GameScenes.game;              
       	}
       	
		//Check to see if this is the main menu of the slots game, if so we want to show the bet prompt....this is an IA
		if (Game.GameScenes.game == gameScene && SlotsEngine.Instance.machine.NextToken() != SlotMachine.SpinType.BONUS && App.Player.level >= 6 && SlotsApp.getGame() == GlobalGameNames.GameNames.SLOTS && SlotsApp.GetUmbrellaGame() == UmbrellaGames.GameNames.SLOTS)
		{	
			ConnectionlessPopupManager.EnableWindow<BetPrompt>(129, true);
			
			return;
		}
    }

}
