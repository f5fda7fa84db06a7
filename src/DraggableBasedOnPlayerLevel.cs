/*
 * When OnLayoutChanged runs and the player's level is below disableIfBelowLevel, this zeroes the
 * draggable panel's drag scale. If setPosition is on, it also applies the position and scale set
 * for the current portrait or landscape layout.
 */
using UnityEngine;

public class DraggableBasedOnPlayerLevel : MonoBehaviour 
{
	public int disableIfBelowLevel = 2;
	
	public bool setPosition = false;

	public Vector3 positionPortrait = Vector3.zero;
	public Vector3 positionLandscape = Vector3.zero;

	public Vector3 scalePortrait = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 scaleLandscape = new Vector3(1.0f, 1.0f, 1.0f);

	//----------------------------------

	public void Awake()
	{

	}
	
	//----------------------------------

	void OnLayoutChanged()
	{
		// disable this panel if information desired is unavailable 
		if (App.Player.level < disableIfBelowLevel)
		{
			// In NGUI a zero drag scale stops drag input from moving the panel on any axis. The
			// comparison is strict: with the default of 2, level 1 is disabled and level 2 is not.
			gameObject.GetComponent<UIDraggablePanel>().scale = Vector3.zero;
		}

		if (App.Player.level < disableIfBelowLevel && setPosition)
		{
			reposition();
		}	
	}

	//----------------------------------

	private void reposition()
	{
		// Layout types other than Landscape and Portrait leave the transform unchanged.
		if (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
		{
			transform.localPosition = positionLandscape;
			transform.localScale = scaleLandscape;
		}
		else if (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait)
		{
			transform.localPosition = positionPortrait;
			transform.localScale = scalePortrait;
		}
	}

	//----------------------------------
}
