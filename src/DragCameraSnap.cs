/*
 * On release, springs the draggable camera taken from the UIDragCamera on this object to a fixed
 * local x of minus half snapSize, for example -160 for 320, keeping its y and z.
 */
using UnityEngine;

public class DragCameraSnap : MonoBehaviour {

	private UIDraggableCamera dragCamera;

	public int snapSize = 320;
	
	public void Start()
	{
		UIDragCamera tempDragCam = GetComponent<UIDragCamera>();
		dragCamera = tempDragCam.draggableCamera;
		
	}
	
	public void OnPress (bool isPressed)
	{
		if (!isPressed){
			if ( dragCamera != null){
				Vector3 snapSpot = dragCamera.transform.localPosition;
				
				snapSpot.x = 0.5f * -snapSize;
				
				SpringPosition spring = SpringPosition.Begin(dragCamera.gameObject, snapSpot, 13);
				spring.enabled = true;
				spring.worldSpace = false;
			}
		}
	}
}
