/*
 * At startup, finds the first object with the given tag and either copies its world position once
 * or adds a WorldToScreenSpaceAnchor that anchors to it. With no match it logs an error and stays
 * where it is.
 */
using UnityEngine;

public class SetToPositionOfObjectWithTag : MonoBehaviour {
	
	[Tooltip("Useful if you want to constrain across 2 cameras.")]
	public bool useWorldToScreenSpaceAnchor = false;
	
	public string tag = string.Empty;
	
	void Start()
	{
		GameObject setObject = GameObject.FindGameObjectWithTag(tag);
		
		if (setObject == null)
		{
			Debug.LogError("Could not find object with tag " + tag);
			return;
		}
		
		if (!useWorldToScreenSpaceAnchor)
		{
			transform.position = setObject.transform.position;
		}
		else
		{
			WorldToScreenSpaceAnchor anchor = gameObject.AddComponent<WorldToScreenSpaceAnchor>();
			anchor.anchorTo = setObject.transform;
		}
	}
}
