/*
 * Each frame, fits this camera's viewport to the screen rectangle between two world-space corner
 * transforms as seen by sourceCamera, and sets its orthographic size from the viewport's width
 * alone. sourceCamera defaults to the main camera in Start.
 */
using UnityEngine;

/// <summary>
/// This script makes it easy to scale 3D objects that have to fit within a certain orthographic width (regardless of its height).
/// Attach it to an empty scene object and assign the specific corners to anchor the viewport within, then reference the viewport and use viewport.OrthographicSize and viewport.rect.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera By Width")]
public class UIViewportByWidth : UIViewport
{
	private Camera _localCamera;
	
	void Start()
	{
		_localCamera = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// The corner screen points are normalised by the screen size. On a 1000x500 screen,
			// topLeft at (200, 400) and bottomRight at (600, 100) give the rect (0.2, 0.2, 0.4,
			// 0.6).
			Rect finalRect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height, (bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);
			
			// The size follows only the width fraction, so with fullSize 10 and width 0.4 the
			// orthographic size is 4, whatever the height.
			float targetOrthographic = fullSize * finalRect.width;

			//Always update port rect
			if (finalRect != _localCamera.rect)
			{
				_localCamera.rect = finalRect;
			}

			//Only update orthographic size if needed
			if (_localCamera.orthographicSize != targetOrthographic)
			{
				_localCamera.orthographicSize = targetOrthographic;
			}
		}
	}
}
