/*
 * Shrinks this object (e.g. the reel frame) on screens narrower than referenceAspect (width over
 * height), so that it still fits across: scale is min(1, screen aspect / referenceAspect), applied
 * to the object's starting scale. ViewportMatchReelFrame reads scale.
 */
using UnityEngine;

public class ScaleBasedOnAspectRatio : MonoBehaviour
{
	public float referenceAspect = 16f / 9f;
	public float scale = 1f;

	private Vector3 baseScale;

	private void Awake()
	{
		baseScale = transform.localScale;
	}

	private void Update()
	{
		if (Screen.height <= 0)
		{
			return;
		}
		float aspect = (float)Screen.width / (float)Screen.height;
		scale = Mathf.Min(1f, aspect / referenceAspect);
		transform.localScale = baseScale * scale;
	}
}
