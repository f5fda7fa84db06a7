/*
 * Holds the camera that MachineOutOfViewAlpha reads from its parent object.
 */
using UnityEngine;

public class MachineCamHolder : MonoBehaviour 
{
	public Camera cameraThatDrawsItems;
}
