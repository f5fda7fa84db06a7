/*
 * Copies the chosen axes of a target's position onto this object every frame, in both edit mode
 * and play mode, using local or world coordinates as selected.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MatchPosition : MonoBehaviour
{
	public Transform target;
	public bool isLocal = false;
	public bool x = false;
	public bool y = false;
	public bool z = false;
	
	// Update is called once per frame
	void Update ()
	{
		if(target== null)
		{
			return;
		}
		
		if(isLocal)
		{
			// Each axis flag takes the target's coordinate or keeps this object's own. For
			// example, with only x set, target (5,2,0) and self (1,1,1) give (5,1,1).
			transform.localPosition = 
				new Vector3(
					(x)?target.transform.localPosition.x:transform.localPosition.x,
					(y)?target.transform.localPosition.y:transform.localPosition.y,
					(z)?target.transform.localPosition.z:transform.localPosition.z);	
		}
		else
		{
			transform.position = 
				new Vector3(
					(x)?target.transform.position.x:transform.position.x,
					(y)?target.transform.position.y:transform.position.y,
					(z)?target.transform.position.z:transform.position.z);	
		}
	}
}
