/*
 * Toggles whoToHide, or its own transform, around spins. whenSpinning picks whether the object is
 * shown or hidden while spinning, and the opposite is applied at spin end. Each change is
 * scheduled delay seconds later and replaces any change still pending.
 */
using UnityEngine;

public class HideOrShowBasedOnSpinState : MonoBehaviour
{
	public enum HideType { HideByAlpha, HideByActive, HideByFadeAlpha };
	
	public enum ShowOrHide { Show, Hide };

	[Tooltip("(Optional) - If defined, this will the object that is hidden")]
	public Transform whoToHide;
	
	public HideType hideType;

	public ShowOrHide whenSpinning;
	
	public float fadeTime = 1f;
	
	public float delay;

	float originalAlpha = 1f;

	UIWidget widget;

	UIPanel panel;
	
	void Awake()
	{
		if (whoToHide == null)
		{
			whoToHide = transform;
		}
		
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");

		// The widget and panel come from whoToHide, not from this object.
		widget = whoToHide.gameObject.GetComponent(typeof(UIWidget)) as UIWidget;
		if (widget)
		{
			originalAlpha = widget.alpha;
		}
		panel = whoToHide.gameObject.GetComponent<UIPanel>();
		if (panel)
		{
			originalAlpha = panel.alpha;
		}
	}

	void OnSpinStarted()
	{
		if (whenSpinning == ShowOrHide.Show)
		{
			// Example with whenSpinning Show and delay 1: a start at t=0 queues Show for t=1; an
			// end at t=0.5 cancels it and queues Hide for t=1.5, so the object never shows.
			CancelInvoke();
			Invoke("Show", delay);
		}
		else
		{
			CancelInvoke();
			Invoke("Hide", delay);
		}
	}
	
	void OnSpinEnded()
	{
		if (whenSpinning == ShowOrHide.Show)
		{
			CancelInvoke();
			Invoke("Hide", delay);
		}
		else
		{
			CancelInvoke();
			Invoke("Show", delay);
		}
	}

	void Hide()
	{
		SetVisible(false);
	}

	void Show()
	{
		SetVisible(true);
	}

	void SetVisible(bool state)
	{
		float alphaValue = 0f;
		if (state)
		{
			alphaValue = 1f;
		}

		// Alpha is set on the widget first, and on the panel only when no widget exists.
		if (hideType == HideType.HideByAlpha)
		{
			if (widget)
			{
				widget.alpha = alphaValue;
			}
			else if (panel)
			{
				panel.alpha = alphaValue;
			}
		}
		else 
		if (hideType == HideType.HideByFadeAlpha)
		{
			TweenAlpha.Begin(whoToHide.gameObject, fadeTime, alphaValue);
		}
		else 
		if (hideType == HideType.HideByActive)
		{
			NGUITools.SetActive(whoToHide.gameObject, state);
		}
	}
}
