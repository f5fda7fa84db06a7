// Stand-in for NGUI's UIScrollBar: a marker component; scrolls nothing.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
