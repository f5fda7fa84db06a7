/*
 * Singleton last-win label that starts invisible. A positive win appears after half a second in a
 * highlight color that tweens to the normal color over five seconds. A zero or negative win stops
 * that and hides the label. On each spin start a visible label fades out.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LastWinLabel : MonoSingleton<LastWinLabel>
{
	private UILabel lastWinLabel;
	private TweenColor tweenColor;
	private IEnumerator lastWinRoutine;
	public Color winFontHighlightColor = new Color(1f, 0.8f, 0.3f);
	private Color winFontNormalColor = new Color(0.5f, 0.6f, 1f);

	void Awake()
	{
		lastWinLabel = gameObject.GetComponent<UILabel>();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
	}

	void Start()
	{
		lastWinLabel.alpha = 0f;
	}

	public void UpdateLastWin(decimal val)
	{
		if (val > 0)
		{
			// Only the latest routine is kept here, and that is the one a later non-positive call
			// stops.
			lastWinRoutine = UpdateLastWinDelayed(val);
			StartCoroutine(lastWinRoutine);
		}
		else
		{
			if (lastWinRoutine != null) StopCoroutine(lastWinRoutine);
			if (tweenColor) 
			{
              	tweenColor.Reset();
			  	tweenColor.enabled = false;
			}
			lastWinLabel.alpha = 0f;
		}
	}

	private IEnumerator UpdateLastWinDelayed(decimal val)
	{
		yield return new WaitForSeconds(0.5f);
		string lastWinString = val.ToString(Game.numberFormatInt);
		lastWinLabel.text = lastWinString;
		// The highlight color has full alpha, so this also makes a faded label visible again.
		lastWinLabel.color = winFontHighlightColor;

		tweenColor = TweenColor.Begin(lastWinLabel.gameObject, 5f, winFontNormalColor);
		tweenColor.delay = 0.1f;
		tweenColor.method = UITweener.Method.EaseOut;
		tweenColor.ignoreTimeScale = false;
	}
	
	private void AlphaFade()
	{
		if (tweenColor != null) tweenColor.enabled = false;
		lastWinLabel.alpha = 1f;
		tweenColor = TweenColor.Begin(lastWinLabel.gameObject, 0.8f, new Color(lastWinLabel.color.r, lastWinLabel.color.g, lastWinLabel.color.b, 0f));
		// The fade begins 1.2 s after spin start during autospin, and 0.5 s after otherwise.
		tweenColor.delay = (MonoSingletonSelfGenerating<SlotsEngine>.Instance.HasState(SlotsEngine.State.AUTOSPIN)) ? 1.2f : 0.5f;
		tweenColor.ignoreTimeScale = false;
	}

	private void OnSpinStarted()
	{
		if (lastWinLabel.alpha > 0f)
		{
			AlphaFade();
		}
	}

}
