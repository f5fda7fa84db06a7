/*
 * Logs presses, and turns the object about its z axis while it is dragged, by the sum of the
 * absolute drag deltas. Because of that sum, every drag direction turns it the same way; a delta
 * of (3, -4) rotates it 7 degrees.
 */
using UnityEngine;

public class WheelSpin : MonoBehaviour {
	
	void OnPress()
	{
		Debug.Log(gameObject.name+" PRESSED.");
	}
	
	void OnDrag(Vector2 delta)
	{
		Debug.Log(gameObject.name+" DRAGGED "+delta+" "+Input.mousePosition);
		
		float scalar = 1f;
		float rot = (Mathf.Abs(delta.x) +Mathf.Abs(delta.y)) * scalar;
		
		transform.Rotate(new Vector3(0,0,rot));
	}
}
