/*
 * Deactivates its game object when DisableSelf is called, either at once or after delay seconds.
 */
using UnityEngine;

public class DisableSelfWhenTold : MonoBehaviour {

	public float delay = 0;

	public void OnEnable()
	{
		// Drops any deactivation still pending from an earlier DisableSelf.
		CancelInvoke();
	}

	public void DisableSelf()
	{
		if (delay > 0)
		{
			Invoke("Deactivate", delay);
		}
		else
		{
			Deactivate();
		}
	}

	private void Deactivate()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
