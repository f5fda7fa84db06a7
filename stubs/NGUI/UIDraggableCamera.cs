// Stand-in for NGUI's UIDraggableCamera: a marker component; drags nothing.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}
