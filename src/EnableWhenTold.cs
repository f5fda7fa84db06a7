/*
 * Activates a target object on request, either at once or after a delay in seconds.
 */
using UnityEngine;

public class EnableWhenTold : MonoBehaviour 
{
	public GameObject target = null;
	public float delay = 0.0f;
	
	//---------------------------------------------------------------------------
	
	public void EnableTarget()
	{
		if (delay > 0.0f)
		{
			// Invoke finds the method by name, so renaming Activate breaks the delayed path. Zero
			// or negative delays activate at once.
			Invoke ("Activate", delay);
		}
		else
		{
			Activate();
		}
	}

	//---------------------------------------------------------------------------

	private void Activate()
	{
		NGUITools.SetActive(target, true);
	}

	//---------------------------------------------------------------------------
}
