/*
 * Plays the key reward sound each time the window is enabled. OnKeyReachedDestination plays the
 * particles, waits hideDelay seconds and then deactivates the window.
 */
using System.Collections;
using UnityEngine;

public class KeyEarnedWindow : MonoBehaviour
{
	public ParticleSystem particles;
	public float hideDelay = 0.2f;

	private void OnEnable()
	{
		if (MonoSingleton<SlotsSounds>.Instance == null)
		{
			Debug.Log("NULL??!?!");
		}
		
		MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.rewards.getKey, "UI", false);
	}

	private IEnumerator OnKeyReachedDestination()
	{
		particles.Play();

		yield return new WaitForSeconds(hideDelay);
		NGUITools.SetActive(gameObject, false);
	}
}
