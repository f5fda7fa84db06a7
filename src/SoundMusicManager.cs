/*
 * Chooses background music after startup and after each scene load. The choice is made at the end
 * of the frame, after that frame's other Start calls have run.
 */
using UnityEngine;
using System.Collections;

public class SoundMusicManager : MonoBehaviour
{
	public string mainMenuSoundConnection = "MainMenu";
	void Start()
	{
		StartCoroutine(LateStart());	
	}
	
	void OnLevelWasLoaded()
	{
		StartCoroutine(LateStart());
	}
	
	IEnumerator LateStart(){
		yield return new WaitForEndOfFrame();
		PlayMusicAtLevelStart();
	}
	
	void PlayMusicAtLevelStart()
	{
		// The main menu and game levels that have a matching sound connection switch tracks at
		// once, with a cross duration of 0. Any other scene stops the music with a one-unit
		// crossfade.
		if(Game.currentScene == Game.GameScenes.mainMenu && !string.IsNullOrEmpty(mainMenuSoundConnection)){
			SoundManager.SetCrossDuration(0);
			SoundManager.PlayConnection(mainMenuSoundConnection);
			
		}
		else if(Game.currentScene == Game.GameScenes.game && SoundManager.SoundConnectionsContainsThisLevel( LevelManager.CurrentLevel.levelName ) != -1){
			SoundManager.SetCrossDuration(0);
			SoundManager.PlayConnection(LevelManager.CurrentLevel.levelName);
		}
		else{
			SoundManager.SetCrossDuration(1);
			SoundManager.StopMusic();
		}
	}
}
