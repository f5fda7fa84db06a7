// Stand-in for Unity's UnityEngine.Camera: keeps its settings and maps points orthographically
// (camera position at the screen centre, orthographicSize = half the view height); draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.activeInHierarchy)
					{
						cameras.Add(camera);
					}
				}
				return cameras.ToArray();
			}
		}

		public static Camera main
		{
			get
			{
				Camera[] cameras = allCameras;
				foreach (Camera camera in cameras)
				{
					if (camera.tag == "MainCamera")
					{
						return camera;
					}
				}
				// Falls back to the first enabled camera, where Unity gives null when no camera is
				// tagged MainCamera.
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		/// <summary>
		/// The orthographic flag is never read, so points map orthographically even when it is
		/// false. Unity projects them in perspective in that case.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Rect pixels = pixelRect;
			float halfHeight = orthographicSize;
			float halfWidth = pixels.height > 0f ? halfHeight * pixels.width / pixels.height : halfHeight;
			Vector3 local = position - transform.position;
			return new Vector3(0.5f + local.x / (2f * halfWidth), 0.5f + local.y / (2f * halfHeight), local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect pixels = pixelRect;
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(pixels.x + viewport.x * pixels.width, pixels.y + viewport.y * pixels.height, viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect pixels = pixelRect;
			float halfHeight = orthographicSize;
			float halfWidth = pixels.height > 0f ? halfHeight * pixels.width / pixels.height : halfHeight;
			float vx = pixels.width > 0f ? (position.x - pixels.x) / pixels.width : 0.5f;
			float vy = pixels.height > 0f ? (position.y - pixels.y) / pixels.height : 0.5f;
			return transform.position + new Vector3((vx - 0.5f) * 2f * halfWidth, (vy - 0.5f) * 2f * halfHeight, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The ray always points along world forward whatever the camera's rotation, where
			// Unity uses the camera's view direction.
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
		}
	}
}
