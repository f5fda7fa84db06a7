// Stand-in for Unity's standard-assets DragRigidbody script: a plain component (nothing is dragged).
using UnityEngine;

public class DragRigidbody : MonoBehaviour
{
}
