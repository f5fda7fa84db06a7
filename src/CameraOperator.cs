/*
 * Lets an overlay screen drive CameraManager. Enabling the object (unless ignoreOnEnable) opens
 * it, keeping the first camera in its own hierarchy on after openDelay. Closing reuses the camera
 * cached by TurnOn, so TurnOn must run first. TurnOff passes on the manager's refusal while a
 * switch is running; TurnOffImmediate uses no delay and ignores that result.
 */
using UnityEngine;

public class CameraOperator : MonoBehaviour {
	
	Camera camera;

	public bool ignoreOnEnable = false;

	public float openDelay 	=  0.7f;
	public float closeDelay	=  0.1f;
	
	void OnEnable()
	{
		if (!ignoreOnEnable)
		{
			TurnOn();
		}
	}

	public void TurnOn()
	{
		if (CameraManager.Instance == null)
		{
			Debug.LogError("CameraManager is missing from " + Application.loadedLevelName + ". Please check if it exists and/or add one. :3 [TurnOn()]");
			return;
		}

		NGUITools.SetActive(gameObject, true);
		camera = CameraManager.Instance.GetCameraInTransform(transform);

		CameraManager.Instance.DisableCamerasExcept(camera, openDelay, gameObject);
	}
	
	public bool TurnOff()
	{
		if (CameraManager.Instance == null)
		{
			Debug.LogError("CameraManager is missing from " + Application.loadedLevelName + ". Please check if it exists and/or add one. :3 [TurnOff()]");
			return false;
		}

		return CameraManager.Instance.EnableCamerasExcept(camera, closeDelay, gameObject);
	}

	public void TurnOffImmediate()
	{
		if (CameraManager.Instance == null)
		{
			Debug.LogError("CameraManager is missing from " + Application.loadedLevelName + ". Please check if it exists and/or add one. :3 [TurnOffImmediate()]");
			return;
		}

		CameraManager.Instance.EnableCamerasExcept(camera, 0f, gameObject);
	}
}
