/*
 * Makes this object follow its place under its parent with a lag: it keeps its starting local
 * offset, but moves towards it at speed each frame instead of jumping with the parent.
 */
using UnityEngine;

public class LagPosition : MonoBehaviour
{
	public float speed = 10f;

	private Vector3 relative;
	private Vector3 position;

	private void Start()
	{
		relative = transform.localPosition;
		position = transform.position;
	}

	private void OnEnable()
	{
		position = transform.position;
	}

	private void LateUpdate()
	{
		if (transform.parent == null)
		{
			return;
		}
		Vector3 target = transform.parent.TransformPoint(relative);
		position = Vector3.Lerp(position, target, Mathf.Clamp01(Time.deltaTime * speed));
		transform.position = position;
	}
}
