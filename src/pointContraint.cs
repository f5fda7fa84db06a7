/*
 * Each frame, moves every object in otherObject to this object's world position plus the fixed
 * offsets, so they follow it.
 */
using UnityEngine;

public class pointContraint : MonoBehaviour
{
	public GameObject[] otherObject;
	public float offsetX;
	public float offsetY;
	public float offsetZ;

	// Update is called once per frame
	void Update ()
	{
		foreach (GameObject a in otherObject) {
			Vector3 currentPos = new Vector3 (gameObject.transform.position.x + offsetX, gameObject.transform.position.y + offsetY, gameObject.transform.position.z + offsetZ);
			a.transform.position = currentPos;
		}
	}
}
