/*
 * Each time this component is enabled, it hides every listed object and starts PlaySequence. That
 * coroutine waits delay seconds, then waits interval before each activation, so with delay 0 and
 * interval 0.3, three objects appear at 0.3, 0.6 and 0.9 seconds.
 */
using UnityEngine;
using System.Collections;

public class ActivateSequence : MonoBehaviour 
{
	public GameObject[] gameObjects;
	public float delay = 0.0f;
	public float interval = 0.3f;
	public bool deactivateSelfWhenFinished = false;

	void OnEnable()
	{
		foreach (GameObject go in gameObjects)
			NGUITools.SetActive(go, false);
		
		StopCoroutine("PlaySequence");
		
		StartCoroutine(PlaySequence());
	}
	
	void OnDisable()
	{
		foreach (GameObject go in gameObjects)
			NGUITools.SetActive(go, false);
	}
	
	IEnumerator PlaySequence()
	{
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		
		foreach (GameObject go in gameObjects)
		{
			yield return new WaitForSeconds(interval);
			
			NGUITools.SetActive(go, true);
		}

		if (deactivateSelfWhenFinished)
			NGUITools.SetActive(gameObject, false);
	}
}
