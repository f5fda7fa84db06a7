/*
 * Hides its GameObject immediately on every OnSpinStarted notification, with a choice of three
 * visibility modes. Nothing here shows it again.
 */
using UnityEngine;

public class HideOnSpinStart : MonoBehaviour
{
	public enum HideType { HideByAlpha, HideByActive, HideByFadeAlpha };

	public HideType hideType;
	
	public float fadeTime = 1f;

	public float delay;

	float originalAlpha = 1f;

	UIWidget widget;

	UIPanel panel;

	void Start()
	{
		// Registration happens in Start, so spin starts posted before Start are not received.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		
		widget = gameObject.GetComponent(typeof(UIWidget)) as UIWidget;
		if (widget)
		{
			originalAlpha = widget.alpha;
		}
		panel = gameObject.GetComponent<UIPanel>();
		if (panel)
		{
			originalAlpha = panel.alpha;
		}
	}

	void OnSpinStarted(Notification notification)
	{
		Hide();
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

		// HideByAlpha sets the widget if there is one and falls back to the panel; with neither,
		// nothing changes.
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
			TweenAlpha.Begin(gameObject, fadeTime, alphaValue);
		}
		else 
		if (hideType == HideType.HideByActive)
		{
			NGUITools.SetActive(gameObject, state);
		}
	}
}
