// Stand-in for NGUI's UISlider: keeps its value, sizes the foreground to it and reports changes.
using UnityEngine;

/// <summary>
/// With fullSize at zero the foreground is never resized here, whereas NGUI's slider takes that
/// size from the foreground's own scale.
/// </summary>
public class UISlider : MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
		Vertical,
	}

	public delegate void OnValueChange(float val);

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	public Vector2 fullSize = Vector2.zero;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public OnValueChange onValueChange;

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (val == rawValue) return;
			rawValue = val;

			if (foreground != null && fullSize != Vector2.zero)
			{
				Vector3 scale = foreground.localScale;
				if (direction == Direction.Horizontal) scale.x = fullSize.x * val;
				else scale.y = fullSize.y * val;
				foreground.localScale = scale;
			}

			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, rawValue, SendMessageOptions.DontRequireReceiver);
			}
			if (onValueChange != null) onValueChange(rawValue);
		}
	}
}
