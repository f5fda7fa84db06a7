// Stand-in for NGUI's UIAnchor: keeps its settings; positions nothing.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public delegate void OnAnchor();

	public Side side = Side.Center;
	public UIWidget widgetContainer;
	public Transform transformObject;
	public OnAnchor onAnchor;

	public void InactiveInitialize() { }
}
