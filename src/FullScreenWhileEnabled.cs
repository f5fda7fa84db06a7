/*
 * Keeps the screen in the full-screen view, without help, while this object is enabled.
 */
using UnityEngine;

public class FullScreenWhileEnabled : MonoBehaviour 
{
	private bool isQuitting = false;

	//--------------------------------------

	private void OnEnable()
	{
		FullScreenManager.Instance.GoFullScreen(true, false);
	}

	//--------------------------------------
	
	void OnApplicationQuit()
	{
		// Unity sends OnApplicationQuit before disabling objects at shutdown, so this flag skips
		// leaving full screen at that point.
		isQuitting = true;
	}
	
	//--------------------------------------
	
	private void OnDisable()
	{
		if (!isQuitting)
		{
			FullScreenManager.Instance.GoFullScreen(false, false);
		}
	}

	//--------------------------------------
}
