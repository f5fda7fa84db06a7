/*
 * Posts OnWinningLineColorChange once on first activation, via Start, and again on every later
 * enable.
 */
using UnityEngine;

public class WinningLineColorChangeOnEnable : MonoBehaviour {

	private bool firstEnable = true;

	// Use this for initialization
	void Start () {
		Post();
	}
	
	void OnEnable () {

		if(!firstEnable)
		{
			Post();
		}
		
		firstEnable = false;
	}

	void Post()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "OnWinningLineColorChange");
	}
}
