/*
 * Moves a UISlider smoothly to a new value: SetSliderValue waits delay seconds, slides the value
 * over duration seconds, then sends "OnProgressTweenComplete" to the given receiver (if any).
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class SmoothUISlider : MonoBehaviour
{
	public float duration = 0.5f;

	private UISlider slider;

	private UISlider Slider
	{
		get
		{
			if (slider == null)
			{
				slider = GetComponent<UISlider>();
			}
			return slider;
		}
	}

	public void SetSliderValue(float value, float delay, GameObject eventReceiver)
	{
		StopAllCoroutines();
		if (!gameObject.activeInHierarchy)
		{
			Slider.sliderValue = value;
			return;
		}
		StartCoroutine(Slide(value, delay, eventReceiver));
	}

	private IEnumerator Slide(float value, float delay, GameObject eventReceiver)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		float from = Slider.sliderValue;
		float elapsed = 0f;
		while (elapsed < duration)
		{
			Slider.sliderValue = Mathf.Lerp(from, value, elapsed / duration);
			yield return null;
			elapsed += Time.deltaTime;
		}
		Slider.sliderValue = value;
		if (eventReceiver != null)
		{
			eventReceiver.SendMessage("OnProgressTweenComplete", SendMessageOptions.DontRequireReceiver);
		}
	}
}
