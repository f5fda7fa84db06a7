// Stand-in for NGUI's UICamera: holds the touch statics the game reads; casts no rays.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	public static RaycastHit lastHit;
}
