/*
 * Survives scene loads, records the time whenever startTimer fires, and logs the milliseconds
 * elapsed when each new level loads.
 */
using System;
using UnityEngine;

public class TestSceneLoadTime : MonoBehaviour {
	DateTime startTime;
	
	public static Action startTimer = () => {};
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		startTimer += doStartTimer;
	}
	
	void doStartTimer () {
		startTime = DateTime.UtcNow;
	}
	
	void OnLevelWasLoaded() {
		Debug.Log( "Load Time ms: " + (DateTime.UtcNow - startTime).TotalMilliseconds );
	}
}
