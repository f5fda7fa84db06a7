/*
 * Keeps this object scaled to the reel effect's world scale and centred vertically between the two
 * tagged viewport corners, in the editor as well as in play. Start finds the corners once by tag,
 * and Update re-fits whenever either corner transform reports a change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleToReelDifference : MonoBehaviour {
	
	private Transform viewportTopLeft;
	private Transform viewportBottomRight;
	
	// Use this for initialization
	void Start () {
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
 
		if (ReelViewportTopLeftObjects.Length > 1)
		{
			Debug.LogError("Found multiple ViewportTopLeft");
		}
		if (ReelViewportBottomRightObjects.Length > 1)
		{
			Debug.LogError("Found multiple ViewportBottomRight");
		}
		
		viewportTopLeft = ReelViewportTopLeftObjects[0].transform;
		viewportBottomRight = ReelViewportBottomRightObjects[0].transform;
	}
	
	void Update () {
		if (viewportTopLeft == null || viewportBottomRight == null)
		{
			return;
		}
		if (viewportTopLeft.hasChanged || viewportBottomRight.hasChanged)
		{
			// Dividing the reel effect's world Y scale by the parent's world Y scale gives the
			// matching local scale, applied on all three axes; for example 2 / 0.5 = 4.
			float newScaleY = MonoSingleton<ReelsManager>.Instance.reelFX.transform.lossyScale.y / transform.parent.lossyScale.y;
			transform.localScale = new Vector3(newScaleY, newScaleY, newScaleY);
			
			// Y becomes the midpoint of the two corners, so top 3 and bottom -1 give 1; X and Z
			// are left unchanged.
			transform.position = new Vector3(transform.position.x,
			                                 Mathf.Lerp(viewportTopLeft.position.y, viewportBottomRight.position.y, 0.5f),
			                                 transform.position.z);
		}
	}
}
