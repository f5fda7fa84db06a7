/*
 * Hides scene cameras behind an overlay screen and restores them when it closes. Opening activates
 * the overlay object and snapshots every enabled camera, along with any DragRigidbody on the same
 * object. After a delay it disables all snapshot cameras except the overlay's. Closing re-enables
 * that same snapshot, waits, then deactivates the overlay object, so an open must come before its
 * close. isRunning makes a close request refuse while either coroutine is mid-wait; opens are
 * never refused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour 
{
	//-------------------------------------------------------------------------------
	private static CameraManager 	mInstance;
	/// <summary>
	/// Found in the scene on first access and then cached; null when the scene has none.
	/// </summary>
	public 	static CameraManager 	Instance
	{
		get 
		{
			if (mInstance == null)
			{
				mInstance = (CameraManager) FindObjectOfType(typeof(CameraManager));

			}
			return mInstance;
		}
	}

	public 	Camera   	CurrentlyActiveCamera
	{ 
		get 
		{ 
			return currentActiveCamera;
		}

	}

	public 	GameObject  CurrentlyActiveGameObject
	{ 
		get 
		{ 
			return currentActiveGameobject;
		}

	}

	//--------------------------------------------------------------------------------
	
	Camera   currentActiveCamera;
	GameObject currentActiveGameobject;

	bool isRunning = false;

	DragRigidbody[] 	activeDragRigidbodies = new DragRigidbody[0];
	/// <summary>
	/// Parallel arrays filled by GetAllActiveCameras. Slot i of activeDragRigidbodies belongs to
	/// the camera in slot i, or is null.
	/// </summary>
	Camera[] 			activeCameras = new Camera[0];

	List<Camera> m_cameraList = new  List<Camera>();
	

	public void DisableCamerasExcept(Camera camException, float delay, GameObject go)
	{ 
		StartCoroutine(YieldOperateForward(camException, delay, go));
	}

	/// <summary>
	/// Returns false and starts nothing while a switch is still running, so callers can retry
	/// later.
	/// </summary>
	public bool EnableCamerasExcept(Camera camException, float delay, GameObject go)
	{ 
		if (isRunning) {
			return false;
		}

		StartCoroutine(YieldOperateReverse(camException, delay, go));

		return true;
	}

	/// <summary>
	/// Searches depth-first from t itself through its children and returns the first camera met, or
	/// null. m_cameraList is reused scratch.
	/// </summary>
	public Camera GetCameraInTransform(Transform t)
	{ 
		m_cameraList.Clear();
		RecursivelyAddCameras(t);

		Camera ret = null;
		if (m_cameraList.Count > 0) { 
			ret = m_cameraList[0];
		}

		return ret;
	}

	void RecursivelyAddCameras(Transform t) 
	{ 
		Camera cam = t.GetComponent<Camera>();
		if (cam != null) { 
			m_cameraList.Add(cam);
		}

		// Dig through children (if any)
		if (t.childCount > 0) { 
			foreach (Transform child in t) { 
				RecursivelyAddCameras(child);
			}
		}
	}
	
	IEnumerator YieldOperateForward(Camera cam, float delay, GameObject go)
	{ 
		isRunning = true;

		NGUITools.SetActive(go, true);
		
		GetAllActiveCameras();
		
		currentActiveCamera = cam;
		currentActiveGameobject = go;
		
		if (activeCameras == null ||  activeCameras.Length <= 0)
		{ 
			yield return 0;
		}
		
		yield return new WaitForSeconds(delay);
		
		for (int i = 0; i < activeCameras.Length; i++)
		{ 
			// The null check skips cameras destroyed since the snapshot.
			if (activeCameras[i] != null && activeCameras[i] != cam)
			{ 
				activeCameras[i].enabled = false;
				if (activeDragRigidbodies[i] != null)
				{ 
					activeDragRigidbodies[i].enabled = false;
				}
			}
		}

		isRunning = false; 
	}
	
	IEnumerator YieldOperateReverse(Camera cam, float delay, GameObject go)
	{ 
		isRunning = true;

		if (activeCameras == null ||  activeCameras.Length <= 0)
		{ 
			isRunning = false;
			yield return 0;
		}
		
		for (int i = 0; i < activeCameras.Length; i++)
		{ 
			if (activeCameras[i] != cam && activeCameras[i] != null)
			{ 
				activeCameras[i].enabled = true;
				if (activeDragRigidbodies[i] != null)
				{ 
					activeDragRigidbodies[i].enabled = true;
				}
			}
		}
		
		yield return new WaitForSeconds(delay);

		if (go != null)
		{
			NGUITools.SetActive(go, false);
		}
		
		currentActiveCamera = null;
		currentActiveGameobject = null;

		isRunning = false;
	}
	
	void GetAllActiveCameras()
	{ 
		// Camera.allCameras holds only enabled cameras, so cameras that were already off stay out
		// of the snapshot and are not turned back on by a close.
		activeCameras = Camera.allCameras;
		activeDragRigidbodies = new DragRigidbody[activeCameras.Length];
		
		for (int i = 0; i < activeDragRigidbodies.Length; i++)
		{ 
			DragRigidbody dragRigidbody = activeCameras[i].gameObject.GetComponent<DragRigidbody>();
			activeDragRigidbodies[i] = dragRigidbody;
		}		
	}
	
}
