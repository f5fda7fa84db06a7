/*
 * Fires the shared load timer, then loads the named scene on doLoadScene.
 */
using UnityEngine;

public class SimpleLoadScene : MonoBehaviour {
	
	public string sceneName;
	
	public void doLoadScene() {
		TestSceneLoadTime.startTimer.Invoke();
		Application.LoadLevel( sceneName );		
	}
}
