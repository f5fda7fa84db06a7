/*
 * Plays a jackpot win. On enable it idles the lights and counts a label up from zero to the
 * claimed jackpot total over countDuration with a looping sound, then punches the label and plays
 * a final sound. After countDuration plus finalResultsDuration it deactivates itself, which stops
 * the lights through OnDisable, and posts UpdatePlayerStats.
 */
using System.Collections;
using UnityEngine;

public class JackPotWinEffect : MonoBehaviour
{
	public LightEffects lightEffects;
	public UILabel coinLabel;
	public float countDuration = 5f;
	public float finalResultsDuration = 1.5f;

	private decimal currentValue;

	public decimal CurrentValue
	{
		get
		{
			return this.currentValue;
		}
		set
		{
			this.currentValue = value;
			this.UpdateCoinLabel(this.currentValue);
		}
	}

	private AudioSource countUpSound;

	private void OnEnable()
	{
		this.lightEffects.Idle1();
		this.Play(Game.jackpot.ClaimedTotalValue);
	}

	private void OnDisable()
	{
		this.lightEffects.ForceStopAllAnimations();
	}

	public void Play(decimal targetValue)
	{
		StartCoroutine(this.DoEffect(targetValue));
		DailyGoalsManager.sendEvent(GoalType.Get, 3, new decimal(1), null, true, null);
	}

	public IEnumerator DoEffect(decimal targetValue)
	{
		this.StartCountUp(targetValue);
		yield return new WaitForSeconds(this.countDuration + this.finalResultsDuration);

		NGUITools.SetActive(this.gameObject, false);

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	private void UpdateCoinLabel(decimal currentValue)
	{
		this.coinLabel.text = currentValue.ToString(Game.numberFormatInt);
	}

	private void StartCountUp(decimal targetValue)
	{
		currentValue = new decimal(0);
		// The looping sound plays only when a count-up clip is assigned; the same check gates
		// stopping it.
		if (MonoSingleton<SlotsSounds>.Instance.wins.dalneVexCountUp)
		{
			this.countUpSound = SoundManager.PlaySFX(MonoSingleton<SlotsSounds>.Instance.wins.dalneVexCountUp, true, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		}
		
		StartCoroutine(this.CountUp(targetValue));
	}
	
	private IEnumerator CountUp(decimal targetValue)
	{
		// This is a rate per second, scaled by deltaTime each frame. For example, a target of 1000
		// with countDuration 5 gives 200 per second, about 3.3 per frame at 60 fps.
		var incrementPerFrame = (targetValue-currentValue) / (decimal)countDuration;
		while (currentValue < targetValue)
		{
			currentValue += incrementPerFrame * (decimal)Time.deltaTime;
			UpdateCoinLabel(currentValue);
			yield return null;
		}
		var punchConfiguration = new GoTweenConfig().localPosition(new Vector3(0, 10, 0), false).setEaseType(GoEaseType.PunchChaotic);
		Go.to(coinLabel.transform, 0.5f, punchConfiguration);
		if (MonoSingleton<SlotsSounds>.Instance.wins.dalneVexCountUp)
		{
			SoundManager.StopSFXObject(countUpSound);
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.dalneVexSound, "UI");

		}
		// The last frame's step can overshoot, so the value is snapped to the target; a target of
		// zero or less skips the loop entirely.
		currentValue = targetValue;
		UpdateCoinLabel(currentValue);
	}
}
