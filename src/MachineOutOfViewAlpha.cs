/*
 * Hides an NGUI panel, by setting its alpha to 0, whenever this object's collider bounds fall
 * outside the frustum of the camera named on the parent's MachineCamHolder. Checks start after a
 * delay when the object is enabled, and optionally again after a layout change.
 */
using UnityEngine;
using System.Collections;

public class MachineOutOfViewAlpha : MonoBehaviour 
{
	private Camera viewingCamera;
	private Collider myCollider;
	private Plane[] planes;
	private bool ready = false;
	
	public UIPanel panelToHide;
	
	/// <summary>
	/// When set, a RaiseLayoutChanged event from UISavedLayoutsManager restarts the check after 0.1
	/// seconds.
	/// </summary>
	public bool recalculateOnLayoutChange = false;

	void Start()
	{
		if (recalculateOnLayoutChange)
		{
			this.AddEventListener<IEventObject>("RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
		}
	}

	private void HandleOnLayoutChanged(IEventObject obj)
	{
		StartCoroutine(waitThenStartCheck(0.1f));
	}
	
	void OnEnable()
	{
		StartCoroutine(waitThenStartCheck());
	}
	
	/// <summary>
	/// The delay lets the parent's camera reference be in place before it is read; Update does
	/// nothing until ready is set.
	/// </summary>
	IEnumerator waitThenStartCheck(float seconds = 2f)
	{
		yield return new WaitForSeconds(seconds);
		
		viewingCamera = this.transform.parent.GetComponent<MachineCamHolder>().cameraThatDrawsItems;
		
		if (viewingCamera == null)
		{
			// With no camera the component removes itself, since there is nothing to test against.
			Destroy(this);
		}
		else
		{
			// Frustum planes are computed once here, so later camera moves are not reflected until
			// the check restarts.
			planes = GeometryUtility.CalculateFrustumPlanes(viewingCamera);
		}
		
		myCollider = this.collider;
		
		ready = true;
	}
	
	/// <summary>
	/// Visible when the bounds touch the frustum even partly; alpha is 1 or 0 with no fade between.
	/// </summary>
	void Update()
	{
		if (ready)
		{
			if (GeometryUtility.TestPlanesAABB(planes, myCollider.bounds))
			{
				panelToHide.alpha = 1;
			}
			else
			{
				panelToHide.alpha = 0;
			}
		}
	}

}
