// Stand-in for NGUI's UIButton: isEnabled switches the button's collider, so taps stop reaching it.
using UnityEngine;

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null && col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}

	public virtual void OnPress(bool isPressed) { }
}
