/*
 * While enabled, moves the lightened marker to the next darkened slot every half second, wrapping
 * around, and resets when disabled.
 */
using UnityEngine;
using System.Collections;

public class LoadingAnimation : MonoBehaviour
{
	[SerializeField]
	private GameObject[] darkened;

	[SerializeField]
	private GameObject lightened;

	private int currentIndex = -1;

	void OnEnable()
	{
		Cleanup();
		StartCycle();
	}

	void Cleanup()
	{
		// Range(-1, Length) yields -1 to Length-1, so after the first increment and wrap any slot
		// can be lit first; until then the marker sits on slot 0.
		currentIndex = UnityEngine.Random.Range(-1, darkened.Length);
		NGUITools.SetActive(lightened, false);
		lightened.transform.localPosition = darkened[0].transform.localPosition;
	}

	void StartCycle()
	{
		NGUITools.SetActive(lightened, true);
		StartCoroutine(UpdateLightened());
	}

	IEnumerator UpdateLightened()
	{
		yield return new WaitForSeconds(0.5f);
		currentIndex = ++currentIndex % darkened.Length;
		lightened.transform.localPosition = darkened[currentIndex].transform.localPosition;
		// Each coroutine starts the next one, so the cycle runs until OnDisable stops all
		// coroutines.
		StartCoroutine(UpdateLightened());
	}

	void OnDisable()
	{
		Cleanup();
		StopAllCoroutines();
		CancelInvoke();
	}
}
