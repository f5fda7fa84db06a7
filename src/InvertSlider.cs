/*
 * Wraps a UISlider so its value reads and writes reversed, and draws the foreground sprite
 * inverted to match.
 */
using UnityEngine;

public class InvertSlider : MonoBehaviour {

	private UISlider slider;

	void Start () {
		slider = gameObject.GetComponent<UISlider> ();
		slider.foreground.GetComponent<UISprite> ().invert = true;
	}

	public float sliderValue {
		get {
			return 1 - slider.sliderValue;
		}
		set {
			slider.sliderValue = 1 - value;
		}
	}
}
