/*
 * Listens for spin notifications and hides its GameObject, optionally showing it again on spin
 * start. When onSpinEnd or onSpinEndEarly is set, a spin end schedules Hide after delay. A spin
 * start can show the object, and hides it if autospin is running. SetVisible applies the change by
 * alpha, by alpha fade or by active state.
 */
using UnityEngine;

public class HideOnSpinFinished : MonoBehaviour
{
	public enum HideType { HideByAlpha, HideByActive, HideByFadeAlpha };

	public HideType hideType;

	public bool onSpinEnd = true;
	
	public bool onSpinEndEarly;

	public float fadeTime = 1f;

	public float delay;

	public bool showOnSpinStart = false;

	public bool hideDuringAutoSpin = false;
	
	float originalAlpha = 1f;

	UIWidget widget;
	
	UIPanel panel;

	void Awake()
	{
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

	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
	}
		
	void OnSpinStarted()
	{
		if (showOnSpinStart)
		{
			Show();
		}
		
		// This runs after the optional Show, so during autospin hiding wins for the same
		// notification.
		if (hideDuringAutoSpin && ButtonAutoSpin.Instance != null && ButtonAutoSpin.Instance.autoSpinActive)
		{
			Hide();
		}
	}

	void OnSpinEnded(Notification notification)
	{
		if (onSpinEnd || onSpinEndEarly)
		{
			// Cancelling first means repeated spin ends restart the delay instead of queuing
			// several hides.
			CancelInvoke();
			Invoke("Hide", delay);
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
