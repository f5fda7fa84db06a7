/*
 * A label that counts up from its start value to a new value over countDuration seconds after
 * startDelay, writing prefix, formatted number and suffix each frame and ending on the exact value.
 * Each count dispatches "OnCountUp" on its GameObject (PlayTweenOnCountUp listens).
 */
using System.Collections;
using UnityEngine;

public class CountUpLabel : MonoBehaviour
{
	public UILabel uiLabel;
	public float startDelay;
	public float countDuration = 2f;
	public string prefixString = "";
	public string formatString = "#,##0";
	public string suffixString = "";

	// The value the next count starts from; after a count it is the value counted to.
	public decimal mStartValue { get; set; }

	private UILabel UiLabel
	{
		get
		{
			if (uiLabel == null)
			{
				uiLabel = gameObject.GetComponent<UILabel>();
			}
			return uiLabel;
		}
	}

	public void SetText(decimal target)
	{
		if (!gameObject.activeInHierarchy)
		{
			mStartValue = target;
			UpdateLabel(target);
			return;
		}
		StopAllCoroutines();
		StartCoroutine(CountTo(target));
	}

	public void SetText(decimal target, decimal startValue)
	{
		mStartValue = startValue;
		UpdateLabel(startValue);
		SetText(target);
	}

	private IEnumerator CountTo(decimal target)
	{
		if (startDelay > 0f)
		{
			yield return new WaitForSeconds(startDelay);
		}
		gameObject.DispatchEvent("OnCountUp");

		decimal from = mStartValue;
		float elapsed = 0f;
		while (elapsed < countDuration)
		{
			// Kept as the shown value, so a new count started meanwhile goes on from here.
			mStartValue = from + (target - from) * (decimal)(elapsed / countDuration);
			UpdateLabel(mStartValue);
			yield return null;
			elapsed += Time.deltaTime;
		}
		mStartValue = target;
		UpdateLabel(target);
	}

	private void UpdateLabel(decimal value)
	{
		if (UiLabel != null)
		{
			UiLabel.text = prefixString + decimal.Round(value).ToString(formatString) + suffixString;
		}
	}
}
