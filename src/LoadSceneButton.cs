/*
 * Loads a scene 0.8 seconds after a click, first posting OnOtherLevelLoadingSoon. With
 * saveLastLoadedScene set, it records the current scene at Start and loads sceneName. Otherwise it
 * loads Game.lastSceneLoaded.
 */
using UnityEngine;

public class LoadSceneButton : MonoBehaviour 
{
	public bool saveLastLoadedScene;
	public string sceneName = string.Empty;
	private float delay = 0.8f;
	
	void Start() 
	{
		if(saveLastLoadedScene)
			Game.lastSceneLoaded = Application.loadedLevelName;
	}
	
	public void OnClick() 
	{
		if(enabled)
		{
			CancelInvoke();
			
			NotificationCenter.DefaultCenter.PostNotification(this, "OnOtherLevelLoadingSoon");
			
			Invoke("LoadScene", delay);
		}
	}
	
	private void LoadScene()
	{
		Resources.UnloadUnusedAssets ();
		// sceneName is used only when saveLastLoadedScene is set; otherwise the button returns to
		// the stored scene.
		SLCWrapper.LoadLevel(saveLastLoadedScene ? sceneName : Game.lastSceneLoaded);
	}
}
