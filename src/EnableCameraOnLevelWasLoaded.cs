/*
 * After each scene load, sets the target camera's enabled flag to enabledValue. It falls back to
 * this object's own camera and does nothing if there is none.
 */
using UnityEngine;

public class EnableCameraOnLevelWasLoaded : MonoBehaviour
{
	[SerializeField] private Camera targetCamera;
	[SerializeField] private bool enabledValue = true;

	private void OnLevelWasLoaded()
	{
		if (null == targetCamera)
		{
			targetCamera = GetComponent<Camera>();
		}

		if (null == targetCamera)
		{
			return;
		}

		targetCamera.enabled = enabledValue;
	}
}
