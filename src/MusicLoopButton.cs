/*
 * Forwards the first click on this object to the MusicLoop singleton's ButtonClick. Clicks made
 * while no MusicLoop exists are ignored and do not use up that single forward.
 */
#pragma warning disable 0162
using UnityEngine;

public class MusicLoopButton : MonoBehaviour {
	
	bool hasClicked = false;
	
	void OnClick() 
	{
		if (MusicLoop.Instance == null) {
			return;	
 		}
		
		if(!hasClicked)
		{
			hasClicked = true;
			MusicLoop.Instance.ButtonClick();
		}
	}
}
