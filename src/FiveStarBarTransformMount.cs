/*
 * Disables any collider on this object as soon as it wakes.
 */
using UnityEngine;

public class FiveStarBarTransformMount : MonoBehaviour 
{
	//-------------------------

	void Awake()
	{		
		if (collider)
		{			
			collider.enabled = false;
		}
	}

	//-------------------------
}
