/*
 * Adds a named child point to this object at a given position, keeping this object's own z.
 */
using UnityEngine;

public class LinePointsMaker : MonoBehaviour {
	public void CreateLinePoint(int reel, int row, Vector3 position)
	{
		GameObject point = NGUITools.AddChild(gameObject);
		// Reel 2, row 3 gives "point33", since the reel number is made one-based.
		point.name = "point"+(reel+1)+row;
		Vector3 scPos = new Vector3(position.x, position.y, transform.position.z);
		point.transform.position = scPos;
	}
}
