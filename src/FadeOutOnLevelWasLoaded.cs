/*
 * After a scene loads, fades this object's alpha to fadeToAlpha over fadeTime, optionally after a
 * delay. Once the fade time has passed it can deactivate itself or its parent.
 */
using UnityEngine;

public class FadeOutOnLevelWasLoaded : MonoBehaviour
{
	public enum DisableWhenCompleteOptions
	{
		None,
		Self,
		Parent,
	}
	
	public float fadeToAlpha = 0.0f;
	public float fadeTime = 1.0f;
	public float delay = 0.0f;
	public DisableWhenCompleteOptions disableWhenComplete = DisableWhenCompleteOptions.None;

	private TweenAlpha tweenAlpha = null;

	private void OnEnable()
	{
	}

	public void FadeOut()
	{
		// This is an exact comparison: only a delay of exactly zero skips Invoke.
		if (delay == 0.0f)
		{
			FadeOutNow();
		}
		else
		{
			// Clears every pending Invoke on this component, including a DisableWhenComplete left
			// over from an earlier fade.
			CancelInvoke();
			Invoke("FadeOutNow", delay);
		}
	}

	public void DisableWhenComplete()
	{
		// FadeOutNow sets tweenAlpha before this invoke can fire.
		tweenAlpha.enabled = false;	

		if (disableWhenComplete == DisableWhenCompleteOptions.Self)
		{
			NGUITools.SetActive(gameObject, false);
		}
		else if (disableWhenComplete == DisableWhenCompleteOptions.Parent)
		{
			// Requires this object to have a parent transform.
			NGUITools.SetActive(transform.parent.gameObject, false);
		}
	}

	public void FadeOutNow()
	{
		// Inactive objects neither fade nor schedule the disable.
		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		if (disableWhenComplete != DisableWhenCompleteOptions.None)
		{			
			// Scheduled for the same length as the tween, so the disable happens as the fade
			// finishes.
			Invoke("DisableWhenComplete", fadeTime);			
		}
		tweenAlpha = TweenAlpha.Begin(gameObject, fadeTime, fadeToAlpha);				
	}

	private void CancelFadeOut()
	{
		CancelInvoke();
	}

	private void OnLevelWasLoaded()
	{
		FadeOut();
	}
}
