// Stand-in for NGUI's UIButtonScale: a marker component; scales nothing.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
