// Stand-in for NGUI's UIButtonSound: a marker component; plays nothing.
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
}
