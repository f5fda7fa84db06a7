/*
 * Tints a firework's particle systems with one new random colour at a fixed interval while the
 * object is enabled, and switches the object off once the main system has played out. Disabling,
 * from that shut-off or elsewhere, cancels the repeating tint and the shut-off coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireworkColorChanger : MonoBehaviour
{
	public ParticleSystem PS;
	public ParticleSystem[] exception = new ParticleSystem[0];
	public float colorChangeTime = 0.7f;
	private Color GetRandomColor
	{
		get
		{
			Color result = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
			return result;
		}
	}

	private void Awake()
	{
		PS.playOnAwake = true;
	}

	private void OnEnable()
	{
		InvokeRepeating("ApplyColorChange", 0f, colorChangeTime);
		StartCoroutine(ShutOff());
	}

	private void OnDisable()
	{
		CancelInvoke();
		StopAllCoroutines();
	}

	private void ApplyColorChange()
	{
		Color topColor = GetRandomColor;
		// Includes inactive children, so systems not yet playing also get the colour.
		ParticleSystem[] componentsInChildren = base.transform.GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (!isException(componentsInChildren[i]))
			{
				componentsInChildren[i].startColor = topColor;
			}
		}
	}

	private bool isException(ParticleSystem p)
	{
		bool result = false;
		// Checks every entry without stopping early; true if p matches any of them.
		for (int i = 0; i < exception.Length; i++)
		{
			if (p == exception[i])
			{
				result = true;
			}
		}
		return result;
	}

	private IEnumerator ShutOff()
	{
		yield return new WaitForSeconds(PS.duration);
		while (PS.IsAlive())
		{
			yield return null;
		}
		NGUITools.SetActive(base.gameObject, false);
	}
}
