/*
 * Keeps this object at the world scale it had when it started, whatever its parents' scale does.
 * Rescale takes the current world scale as the one to keep (after the object was resized on
 * purpose, e.g. a sprite made pixel-perfect).
 */
using UnityEngine;

public class FreezeScale : MonoBehaviour
{
	private Vector3 worldScale;
	private bool started;

	private void Start()
	{
		Rescale();
	}

	public void Rescale()
	{
		worldScale = transform.lossyScale;
		started = true;
	}

	private void LateUpdate()
	{
		if (!started || transform.parent == null)
		{
			return;
		}
		Vector3 parentScale = transform.parent.lossyScale;
		if (parentScale.x == 0f || parentScale.y == 0f || parentScale.z == 0f)
		{
			return;
		}
		transform.localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
	}
}
