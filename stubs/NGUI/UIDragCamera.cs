// Stand-in for NGUI's UIDragCamera: points at the draggable camera it drives; drags nothing.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
