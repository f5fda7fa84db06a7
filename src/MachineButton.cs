/*
 * Gates clicks on a machine node and forwards accepted ones to displayRoot.DoClick. NGUI's OnPress
 * resets a drag total and OnDrag adds to it. OnClick rejects the click when that total is too
 * large, or, when disallowClickIfPartiallyInView is set and a camera is known, when checkOutOfView
 * finds the node off screen or turned sideways.
 */
using UnityEngine;

public class MachineButton : MachineDisplay
{
	private Vector2 draggedAmountSincePressed;
	
	[HideInInspector] private Camera _viewingCamera;

	/// <summary>
	/// Fetched lazily from the MachineStateManager singleton and cached once found; stays null
	/// until the manager has a camera.
	/// </summary>
	private Camera viewingCamera {
		get 
		{
			if (_viewingCamera == null && MonoSingleton<MachineStateManager>.Instance.viewingCamera)
			{
				_viewingCamera = MonoSingleton<MachineStateManager>.Instance.viewingCamera;
			}
			return _viewingCamera;
		}
	}

	public bool disallowClickIfPartiallyInView = false;
	[Tooltip("Uses a more extreme check, if any cornerns of bounding box outside of view then filter")]
	public bool useCorners = false;

	/// <summary>
	/// A click is dropped when the summed drag since press is longer than this, in the same units
	/// as the OnDrag deltas.
	/// </summary>
	[SerializeField] private float accidentalDragMagnitude = 16f;

	[Tooltip("How close to facing prependicular from camera should it cut off? Use Steps in Carousel, divide by 360, then multiply this by number of nodes -1 you want to be visible, plus some degrees extra wedge room")]
	public float maxAngle = 50f;

	/// <summary>
	/// Reused scratch buffer for the eight collider corners, so checkOutOfView allocates no array.
	/// </summary>
	Vector3[] boundPoints = new Vector3[8];
	
	
	public void OnClick()
	{
		if (disallowClickIfPartiallyInView && 
		viewingCamera != null && checkOutOfView())
		{
			return;
		}
		
		if(draggedAmountSincePressed.magnitude > accidentalDragMagnitude)
		{
			return;
		}
		
		displayRoot.DoClick();
	}

	/// <summary>
	/// Runs up to three tests in order and returns true at the first that fails: pivot outside the
	/// viewport, node turned too far sideways, then (only with useCorners) too many bounding-box
	/// corners outside.
	/// </summary>
	private bool checkOutOfView()
	{
		Vector3 viewportPoint = viewingCamera.WorldToViewportPoint(transform.position);
		
		if (viewportPoint.x < 0 ||
		    viewportPoint.x > 1 ||
		    viewportPoint.y < 0 ||
		    viewportPoint.y > 1)
		{
			return true;
		}

		viewportPoint = viewingCamera.WorldToViewportPoint(transform.position);
		// A node right of the viewport centre is compared with the camera's left axis, and one on
		// the left with its right axis. For example, with maxAngle 50, a forward vector 30 degrees
		// from that axis gives 30 < 50, so the node counts as out of view.
		Vector3 checkPastForViewDir = (viewportPoint.x > .5) ? -viewingCamera.transform.right : viewingCamera.transform.right;
		float maxAngleCheck = Vector3.Angle(checkPastForViewDir, transform.forward);

		if (maxAngleCheck < maxAngle)
		{
			return true;
		}

		if (useCorners)
		{
			// Min and max are two opposite corners; the six vectors below mix their components to
			// fill in the other corners of the axis-aligned box.
			boundPoints[0] = collider.bounds.min;
			boundPoints[1] = collider.bounds.max;

			boundPoints[2] = new Vector3(boundPoints[0].x, boundPoints[0].y, boundPoints[1].z);
			boundPoints[3] = new Vector3(boundPoints[0].x, boundPoints[1].y, boundPoints[0].z);
			boundPoints[4] = new Vector3(boundPoints[1].x, boundPoints[0].y, boundPoints[0].z);
			boundPoints[5] = new Vector3(boundPoints[0].x, boundPoints[1].y, boundPoints[1].z);
			boundPoints[6] = new Vector3(boundPoints[1].x, boundPoints[0].y, boundPoints[1].z);
			boundPoints[7] = new Vector3(boundPoints[1].x, boundPoints[1].y, boundPoints[0].z);
			
			int outOfViewCount = 0;
			foreach(Vector3 item in boundPoints)
			{	
				viewportPoint = viewingCamera.WorldToViewportPoint(item);
				if (viewportPoint.x < 0 ||
				    viewportPoint.x > 1 ||
				    viewportPoint.y < 0 ||
				    viewportPoint.y > 1)
				{
					outOfViewCount++;
				}
			}
			 
			// More than three of the eight corners outside counts as out of view, so four outside
			// rejects the click and three do not.
			if (outOfViewCount > 3)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Only a press-down clears the total; a release keeps it so OnClick can still read how far the
	/// pointer moved.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			draggedAmountSincePressed = Vector2.zero;
		}
	}

	void OnDrag(Vector2 delta)
	{
		draggedAmountSincePressed += delta;
	}
	
	/// <summary>
	/// Has no visual state to refresh; its only job is click handling.
	/// </summary>
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		
	}
}
