/*
 * Fades this object's UIWidget out when a spin starts and back to its starting alpha when the spin
 * ends, using TweenAlpha on the spin notifications registered in Start. If no widget is found,
 * Start logs an error and disables the component.
 */
using UnityEngine;

// helper script to toggle a widget off as well as on when the reels are spinning/not spinning
public class TweenWidgetAlphaOnSpin : MonoBehaviour
{
	private UIWidget widget;
	private bool toggled;
	private float originalAlpha = 1f;
	
	public float fadeInSpeed = 0.7f;
	public float fadeOutSpeed = 0.3f;
	


	public void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");

		widget = this.gameObject.GetComponent<UIWidget>();
		if (!widget)
		{
			Debug.LogError("No widget attached to " + this.gameObject.name, this.gameObject);
			this.enabled = false;
			return;
		}

		// The alpha is read once here, so the fade-in restores whatever alpha the widget had at
		// Start.
		originalAlpha = widget.color.a;
	}

	
	public void OnSpinStarted(Notification notification)
	{
		TweenAlpha.Begin(widget.gameObject, fadeOutSpeed, 0.0f);	
	}
	
	public void OnSpinEnded(Notification notification)
	{
		TweenAlpha.Begin(widget.gameObject, fadeInSpeed, originalAlpha);
	}
	

}
