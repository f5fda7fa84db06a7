// Stand-in for NGUI's UICamera: holds the touch statics the game reads; casts no rays (the object touched is the one
// the host tapped, for the frame its touch lasts).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject
	{
		get { return Input.touched; }
	}
	public static RaycastHit lastHit;
}
