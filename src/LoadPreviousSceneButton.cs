/*
 * On click, tells listeners that another level will load, then after 0.8 seconds unloads unused
 * assets and loads the scene stored in Game.lastSceneLoaded.
 */
using UnityEngine;

public class LoadPreviousSceneButton : MonoBehaviour 
{
	private float delay = 0.8f;
	
	public void OnClick() 
	{
		if(enabled)
		{
			// Cancelling first means repeated clicks restart the delay rather than queuing several
			// loads.
			CancelInvoke();
			
			NotificationCenter.DefaultCenter.PostNotification(this, "OnOtherLevelLoadingSoon");
			
			Invoke("LoadScene", delay);
		}
	}
	
	private void LoadScene()
	{
		Resources.UnloadUnusedAssets ();
		SLCWrapper.LoadLevel(Game.lastSceneLoaded);
	}
}
