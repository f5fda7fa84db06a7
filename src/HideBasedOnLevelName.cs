/*
 * Once at Start, deactivates this object when the current level name matches any entry in
 * levelNames, or, with invertNormalLogic, when it matches none.
 */
using UnityEngine;

public class HideBasedOnLevelName : MonoBehaviour 
{
	public string[] levelNames;
	
	[Tooltip("If this is checked objects will show instead of hide (if the level matches one of the levelNames above), all else will be hidden")]	
	public bool invertNormalLogic = false;

	//----------------------

	void Start()
	{
		if (!invertNormalLogic)
		{
			if (HideIfSatisfied())
			{			
				NGUITools.SetActive(gameObject, false);
			}
		}
		else
		{
			// An empty levelNames matches nothing, so the inverted mode always hides.
			if (!HideIfSatisfied())
			{
				NGUITools.SetActive(gameObject, false);
			}
		}
	}

	//----------------------

	private bool HideIfSatisfied()
	{
		for (int i=0; i < levelNames.Length; i++)
		{
			// An exact, case-sensitive string comparison.
			if (LevelManager.CurrentLevel.levelName == levelNames[i])
			{
				return true;
			}
		}
		return false;
	}

	//----------------------
}
