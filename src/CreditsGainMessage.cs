/*
 * Shows a credits-gained message that hides itself once its longest child tween should be done.
 * Awake raises duration to the longest UITweener duration below it, never below 1 s, and each
 * enable restarts the hide timer.
 */
using UnityEngine;

public class CreditsGainMessage : MonoBehaviour 
{
	public UILabel label;
	public UILabel extraMessage;
	
	[HideInInspector]
	public float duration = 1f;
	
	
	public void Awake()
	{
		UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
		for (int i = 0; i < tweens.Length; i++)
		{
			if (tweens[i].duration > duration)
			{
				duration = tweens[i].duration;
			}
		}
	}
	
	public void OnEnable()
	{
		// Cancels a pending hide from an earlier enable, so a re-shown message gets the full
		// duration.
		CancelInvoke();
		Invoke("HideSelf", duration);
	}
	
	private void HideSelf()
	{
		NGUITools.SetActive(gameObject, false);
		if( extraMessage != null )
		{
			// Only the automatic hide clears the extra message; close leaves it.
			extraMessage.text = string.Empty;
		}
	}
	
	public void SetValue(float val)
	{
		label.text = val.ToString(Game.numberFormatInt);
	}
	
	public void SetExtraMessage(string msg)
	{
		if( extraMessage != null )
		{
			extraMessage.text = msg;
		}
	}
	
	public void close()
	{
		NGUITools.SetActive(gameObject, false);	
	}
}
