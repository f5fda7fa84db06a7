/*
 * Singleton that plays its track once on Start and, when the track ends, loops it only while the
 * current scene is the "other" scene. Pausing the app stops the music at once. Resuming restarts
 * it through the same end handler, but only after Start has run. Loading any other scene fades the
 * music out, using crossEnd as the cross duration.
 */
using UnityEngine;

public class MusicLoop : MonoSingleton<MusicLoop> {

	public int crossStart;
    public int crossEnd = 3;
	public bool playOnClick;
	public AudioClip musicTrack;
	
	[HideInInspector]
	public string onClickScene = string.Empty;
	
	private bool firstTrackComplete;
	
	/// <summary>
	/// Set at the end of Start, so a resume that arrives before Start cannot restart the music.
	/// </summary>
	bool isInitialized = false;
	
	void Start() 
	{
		SoundManager.StopMusicImmediately();
		SoundManager.SetCrossDuration(crossStart);
		SoundManager.Play(musicTrack,false,this.runOnEndFunction);
		isInitialized = true;
	}
	
	void OnApplicationPause( bool isPaused )
    {
        if (isPaused)
        {
			SoundManager.StopMusicImmediately();
        }
        else if (isInitialized)
        {
         	runOnEndFunction();
        }
    }
		
	void OnLevelWasLoaded() {
		if (Game.currentScene != Game.GameScenes.other) {
            SoundManager.SetCrossDuration(crossEnd);
            SoundManager.StopMusic();
		}
	}
	
	void runOnEndFunction()
	{
		if(Game.currentScene == Game.GameScenes.other)
		{
			SoundManager.Play(musicTrack,true);
		} 
	}
	
	/// <summary>
	/// Restarts the music from silence, and plays the track again only when playOnClick is set.
	/// </summary>
	public void ButtonClick()
	{
		SoundManager.StopMusicImmediately();
		SoundManager.SetCrossDuration(crossStart);
		if(playOnClick)
		{
			SoundManager.Play(musicTrack,false,this.runOnEndFunction);
		}
	}
}
