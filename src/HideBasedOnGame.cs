/*
 * On each enable, deactivates this object when the current game is in GameNames, or, with invert,
 * when it is not.
 */
using UnityEngine;

public class HideBasedOnGame : MonoBehaviour 
{
	public GlobalGameNames.GameNames[] GameNames;
	public bool invert;
	//-------------------------

	private void OnEnable()
	{
		bool foundMatch = false;
		foreach (GlobalGameNames.GameNames name in GameNames)
		{
			if (name == SlotsApp.getGame())
			{
				// With invert set, a match leaves the object active.
				if (!invert)
				{
					NGUITools.SetActive(gameObject, false);
				}
				
				foundMatch = true;
				break;
			}
		}
		
		if (invert && !foundMatch)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	//-------------------------
}
