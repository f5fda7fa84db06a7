/*
 * Fills in a missing corner of the reel UIViewport at startup from the objects tagged
 * ViewportTopLeft and ViewportBottomRight, so the viewport works without those fields being wired
 * in the scene.
 */
using UnityEngine;

[RequireComponent(typeof(UIViewport))] 
public class ReelViewportFindTopLeftAndBottomRight : MonoBehaviour {
	void Start () {
		UIViewport viewport = GetComponent<UIViewport>();
		// Searches when either corner is unset, then replaces both corners, so a corner that was
		// already set is overwritten too.
		if (!viewport.topLeft || !viewport.bottomRight)
		{
			GameObject[] ReelViewportTopLeftObjects = GameObject.FindGameObjectsWithTag("ViewportTopLeft");
			GameObject[] ReelViewportBottomRightObjects = GameObject.FindGameObjectsWithTag("ViewportBottomRight");
			
			if (ReelViewportTopLeftObjects.Length == 0)
			{
				Debug.LogError("Couldn't find ViewportTopLeft");
				return;
			}
			if (ReelViewportBottomRightObjects.Length == 0)
			{
				Debug.LogError("Couldn't find ViewportBottomRight");
				return;
			}
	 
			// Duplicates are only logged; the first object the tag search returns is used.
			if (ReelViewportTopLeftObjects.Length > 1)
			{
				Debug.LogError("Found multiple ViewportTopLeft");
			}
			if (ReelViewportBottomRightObjects.Length > 1)
			{
				Debug.LogError("Found multiple ViewportBottomRight");
			}
			
			viewport.topLeft = ReelViewportTopLeftObjects[0].transform;
			viewport.bottomRight = ReelViewportBottomRightObjects[0].transform;
		}
	}
}
