/*
 * On an NGUI click, tells the linked CameraOperator to open (state true) or close its overlay.
 */
using UnityEngine;

public class CameraButtonActivate : MonoBehaviour {

	public CameraOperator 	cameraOperator;
	public bool 			state;

	void OnClick()
	{
		if (cameraOperator != null)
		{
			if (state)
			{
				cameraOperator.TurnOn();
			}
			else
			{
				cameraOperator.TurnOff();
			}
		}
	}
	
}
