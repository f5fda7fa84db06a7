using UnityEngine;

// helper script to turn off a NGUI object that was used to kick off a mini game
public class WaitForMiniGameComplete : MonoBehaviour
{
	// Use this for initialization
	public void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMiniGameComplete");
	}
	
	public void OnMiniGameComplete(Notification notification)
	{
		// wait for the collect anim to play out, and then kill
		Invoke("SetInactive", 2.2f);

	}
	
	private void SetInactive()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	private void OnEnable()
	{
		// check to see if there is any need to do this
		if (Game.currentScene == Game.GameScenes.game)
		{
			MonoSingleton<GameControlUI>.Instance.OnMiniGameWasTriggered();
		}
		else
		{
			SetInactive();
		}
	}
}
