/*
 * Dispatches the configured event on click, locally on this object, or globally when local is
 * false.
 */
using UnityEngine;

public class OnClickDispatchEvent : MonoBehaviour 
{
	[SerializeField]
	private string eventName;
	
	[SerializeField]
	private bool local = true;
	
	private void OnClick()
	{
		if(local)
			gameObject.DispatchEvent(eventName);
		else
			gameObject.DispatchGlobalEvent(eventName);
	}
}
