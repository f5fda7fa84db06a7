/*
 * Shows a popup by activating it and playing its tween forward; closing plays the tween backward
 * and then deactivates, or deactivates at once without a tween.
 */
using UnityEngine;

public class QueensFavorPopup : MonoBehaviour {
	public TweenTransform tween;

	public void Show(){
		// Stops a TurnOff still pending from a recent Close from hiding the reopened popup.
		CancelInvoke("TurnOff");
		TurnOn();

		if(tween!=null)
		{
			tween.Play(true);
		}
	}
	
	public void Close(){
		if(tween!=null)
		{
			tween.Play(false);
			Invoke("TurnOff", tween.duration+tween.delay);
		}
		else
		{
			TurnOff();
		}
	}

	/**
	 * Turn on this gameobject.
	 */
	void TurnOn(){
		NGUITools.SetActive(this.gameObject,true);
	}
	
	/**
	 * Turn off this gameobject.
	 */
	void TurnOff(){
		NGUITools.SetActive(this.gameObject,false);
	}
}
