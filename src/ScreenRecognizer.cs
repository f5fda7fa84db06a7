/*
 * Applies the selected orientation policy once, just after startup. On its first Update it starts
 * a coroutine that waits for the end of the frame and forces the screen into landscape or portrait
 * if it isn't already there. After a forced switch it waits three more frames, then enables auto
 * rotation limited to the allowed directions and tells the layout manager which layout to use.
 * From the second Update on, the component disables itself.
 */
using System.Collections;
using UnityEngine;

public class ScreenRecognizer : MonoSingleton<ScreenRecognizer> {

	public enum Orientation {
		PORTRAIT,
		LANDSCAPE,
		BOTH,
		KINDLE
	}
	[SerializeField]
	private Orientation selected = Orientation.BOTH;
	
	
	private bool initialized = false;
	
	void Update () 
	{
		if ( !initialized ) {
			YieldForceOrientation();
		}
		else {
			enabled = false;
		}
	}

	/// <summary>
	/// Only PORTRAIT and LANDSCAPE pick a saved layout; BOTH and KINDLE only set the rotation
	/// flags, and KINDLE allows just LandscapeLeft and Portrait.
	/// </summary>
	void ControlAutoRotation ( Orientation O ) 
	{
		//	make sure we are our natural orientation before we start doing choosing,
		//	or what if Ipad and Portrait?
		Screen.orientation = ScreenOrientation.AutoRotation;
		switch ( O ) {
			case Orientation.PORTRAIT:
				Screen.autorotateToLandscapeLeft = false;
				Screen.autorotateToLandscapeRight = false;
				Screen.autorotateToPortrait = true;
				Screen.autorotateToPortraitUpsideDown = true;
				UISavedLayoutsManager.Instance.SetLayout(UISavedLayoutType.Portrait);
				break;
			case Orientation.LANDSCAPE:
				Screen.autorotateToLandscapeLeft = true;
				Screen.autorotateToLandscapeRight = true;
				Screen.autorotateToPortrait = false;
				Screen.autorotateToPortraitUpsideDown = false;
				UISavedLayoutsManager.Instance.SetLayout(UISavedLayoutType.Landscape);
				break;
			case Orientation.BOTH:
				Screen.autorotateToLandscapeLeft = true;
				Screen.autorotateToLandscapeRight = true;
				Screen.autorotateToPortrait = true;
				Screen.autorotateToPortraitUpsideDown = true;
				break;
			case Orientation.KINDLE:
				Screen.autorotateToLandscapeLeft = true;
				Screen.autorotateToLandscapeRight = false;
				Screen.autorotateToPortrait = true;
				Screen.autorotateToPortraitUpsideDown = false;
				break;
		}
	}

	IEnumerator ForceIfNotThere () {
		yield return new WaitForEndOfFrame();
		
		bool switched = false;
		// BOTH and KINDLE never force a rotation here, so switched stays false and no extra frames
		// are waited.
		switch ( selected ) {
			case Orientation.LANDSCAPE:
				if ( Screen.orientation != ScreenOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeRight ) {
					Screen.orientation = ScreenOrientation.LandscapeLeft;
					switched = true;
				}
				break;
			case Orientation.PORTRAIT:
				if ( Screen.orientation != ScreenOrientation.Portrait && Screen.orientation != ScreenOrientation.PortraitUpsideDown ) {
					Screen.orientation = ScreenOrientation.Portrait;
					switched = true;
				}
				break;
		}
		
		if ( switched ) {
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
		}
		
		ControlAutoRotation(selected);
	}

	void YieldForceOrientation () {
		// Set before the coroutine starts, so the next Update disables the component instead of
		// starting a second coroutine.
		initialized = true;
		StartCoroutine( ForceIfNotThere() );
	}
}
