using UnityEngine;

/// <summary>
/// This is the root script of the minigame.
/// It handles and exit condition and at the end it fires off that notification
/// so that we can return back to the game after X amount of seconds.
/// </summary>
public class MiniGameRoot : MonoBehaviour 
{
	
	public void Start () {	}
	
	// Update is called once per frame
	public void Update () { 
		if( Application.isEditor && Input.GetKey(KeyCode.Escape) ) {
			Debug.Log("Exiting Minigame.....");
			
			// a temporary thing but in this case we want to do an immediate exit.
			CameraOperator cameraOperator = FindObjectOfType<CameraOperator>();
			if( cameraOperator != null ) {
				cameraOperator.TurnOff(); 
			}
			
			gameObject.SendMessage("DestroySelfNoDelay");
			
			Invoke ("PostMiniGameComplete", 2.0f);
		};
	}
	
	void OnDestroy() {
		NotificationCenter.DefaultCenter.PostNotification(this, "OnMiniGameComplete");
		Game.playing_miniGame = false;
	}
	
	void DestroySelfNoDelay() {
		Destroy(gameObject);
	}
	
	void PostMiniGameComplete() {
		NotificationCenter.DefaultCenter.PostNotification(this, "OnMiniGameComplete");
	}
}
