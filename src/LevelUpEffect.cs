/*
 * Level-up popup: SetInfo fills the labels and ShowLevelUp queues it with the window manager. Each
 * enable shakes, waits out the black-bar tween and plays the sound after 0.35 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpEffect : MonoBehaviour
{
	public UILabel oldLevel;
	public UILabel newLevel;
	public UILabel reward;
	public shake shaker;
	public TweenAlpha blackBar;

	void OnEnable()
	{
		StartCoroutine(DoEffect());

		// Clears any PlaySound still pending from an earlier enable.
		CancelInvoke();
		Invoke("PlaySound", 0.35f);
	}

	public void ShowLevelUp()
	{
		WindowsManager.Instance.AddToQueue(gameObject);
	}
		
	public void CloseWindow()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void SetInfo(int oldLvl, int newLvl, int rewardAmount)
	{
		if (null != oldLevel)
			oldLevel.text = oldLvl.ToString();
		newLevel.text = newLvl.ToString();
		reward.text = "+" + rewardAmount.ToString();
	}

	public IEnumerator DoEffect()
	{
		if(shaker != null)
		{
			shaker.Shake();
		}

		if( null != blackBar )
		{
			yield return new WaitForSeconds(blackBar.duration + blackBar.delay);
		}
	}

	private void PlaySound()
	{
		Debug.Log ("PlaySound");
		MonoSingleton<SlotsSounds>.Instance.PlaySound (MonoSingleton<SlotsSounds>.Instance.rewards.levelUp);
	}
}
