/*
 * Keeps a UIViewport's fullSize at the inverse of the scale of the ScaleBasedOnAspectRatio whose
 * tag equals matchTag. Start takes the first such scaler found and disables this component if
 * there is none, so LateUpdate only runs with a scaler in hand.
 */
using UnityEngine;

[RequireComponent (typeof (UIViewport))]
public class ViewportMatchReelFrame : MonoBehaviour 
{
	private ScaleBasedOnAspectRatio reelFrame;
	private UIViewport viewport;
	
	public string matchTag = "ReelFrame";
	
	// Use this for initialization
	void Start () 
	{
		viewport = GetComponent<UIViewport>();
		// find the reelframe scaler
		ScaleBasedOnAspectRatio[] scalers = FindObjectsOfType< ScaleBasedOnAspectRatio >();
		foreach (ScaleBasedOnAspectRatio scaler in scalers) {
			if (scaler.tag == matchTag) {
				reelFrame = scaler;
				break;
			}
		}
		
		if (!reelFrame)
		{
			enabled = false;
			return;
		}
	}
	
	// using LateUpdate instead of Update
	void LateUpdate () 
	{
		// For example, a reel frame scale of 0.8 gives a fullSize of 1.25. Running in LateUpdate
		// picks up scale changes made during Update in the same frame.
		viewport.fullSize = 1.0f / reelFrame.scale;
	}
}
