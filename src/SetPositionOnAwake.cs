/*
 * Moves the object to a fixed position once on Awake, in either parent-local or world space.
 */
using UnityEngine;

public class SetPositionOnAwake : MonoBehaviour
{
	public bool localPosition = true;
	public Vector3 position = new Vector3(0f, 0f, 0f);

	private void Awake()
	{
		if (localPosition)
		{
			transform.localPosition = position;
			return;
		}
		transform.position = position;
	}
}
