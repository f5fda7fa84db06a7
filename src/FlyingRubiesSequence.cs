/*
 * On each enable, hides every ruby object and then reveals up to rubyPerSymbol of them, one per
 * interval. It then reveals lastGameObject and tells FlyingExpSymbolHandler the animation has
 * ended, passing one more interval plus the fly time as the delay.
 */
using UnityEngine;
using System.Collections;

public class FlyingRubiesSequence : MonoBehaviour
{ 
	public GameObject[] gameObjects = null;
	public GameObject lastGameObject = null;
	public float interval = 0.083f;
	public bool deactivateSelfWhenFinished = false;

	private float flyTime = 0.0f;
	private int numberOfRubiesToShow = 1;

	//----------------------------------------------

	void OnEnable()
	{
		// All rubies are assumed to share the first one's FlyToTarget time.
		flyTime = gameObjects[0].GetComponent<FlyToTarget>().time;

		// The count is capped by the array length: with rubyPerSymbol 3, five objects show three
		// and two objects show two.
		numberOfRubiesToShow = (int)System.Math.Min(Economy.rubyPerSymbol, gameObjects.Length);

		foreach (GameObject g in gameObjects)
		{
			NGUITools.SetActive(g, false);
		}
		NGUITools.SetActive(lastGameObject, false);

		// Restarting by name stops any sequence still running from an earlier enable.
		StopCoroutine("PlaySequence");
		StartCoroutine("PlaySequence");
	}

	//----------------------------------------------

	void OnDisable()
	{
		foreach (GameObject g in gameObjects)
		{
			NGUITools.SetActive(g, false);
		}
	}

	//----------------------------------------------

	private IEnumerator PlaySequence()
	{
		for (int i=0; i < numberOfRubiesToShow; i++)
		{
			NGUITools.SetActive(gameObjects[i], true);
			// With interval 0.083 and three rubies, they appear at 0, 0.083 and 0.166 s, and
			// lastGameObject appears at 0.249 s.
			yield return new WaitForSeconds(interval);
		}

		NGUITools.SetActive(lastGameObject, true);
		FlyingExpSymbolHandler.Instance.OnAnimationEnd(interval + flyTime);
		
		if (deactivateSelfWhenFinished)
		{
			// Deactivating runs OnDisable, which hides the rubies again.
			NGUITools.SetActive(gameObject, false);
		}
	}
		
	//----------------------------------------------
}
