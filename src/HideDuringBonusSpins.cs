/*
 * HideDuringBonusSpins counts live instances in a static field shared by all of them.
 * HideForFTUXBasedOnOrientation hides a target on one saved layout, and shows it on the others,
 * while the player's level is low.
 */
using UnityEngine;

public class HideDuringBonusSpins : MonoBehaviour 
{
	public static int count = 0;
	
	void Awake()
	{
		count++;
	}
	
	void OnDestroy()
	{
		count--;
	}
}

public class HideForFTUXBasedOnOrientation : UISavedLayout
{
	public GameObject target;

	public UISavedLayoutType hideIfLayout;

	public int hideIfBelowLevel = 2;

	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if (Application.isEditor && !Application.isPlaying)
		{
			return;
		}
		
		// At or above hideIfBelowLevel, the target keeps whatever state it already has.
		if ( App.Player.level < hideIfBelowLevel )
		{
			if ( layout == hideIfLayout )
			{
				NGUITools.SetActive(target, false);
			}
			else
			{
				NGUITools.SetActive(target, true);
			}
		}
	}
}
