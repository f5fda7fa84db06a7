/*
 * Turns its GameObject off time seconds after it is enabled.
 */
using UnityEngine;

public class DisableSelfTimer : MonoBehaviour
{
	public float time = 1f;

	private float elapsed;

	private void OnEnable()
	{
		elapsed = 0f;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
