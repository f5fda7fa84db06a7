/*
 * Deactivates this object delay seconds after a DestinationReached message; a new message restarts
 * the wait.
 */
using UnityEngine;

public class DeactivateOnDestinationReached : MonoBehaviour 
{
	public float delay = 0f;
	
	void DestinationReached()
	{
		CancelInvoke();
		Invoke("DisableSelf", delay);
	}
	
	void DisableSelf()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
