// Stand-in for NGUI's UIButtonColor: keeps the button's colours; tints nothing.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;

	Color mColor = Color.white;

	public Color defaultColor { get { return mColor; } set { mColor = value; } }
}
