/*
 * Holds a place in the popup queue for an object shown outside it (e.g. the welcome message):
 * SetProxyAndEnable turns this window on, and it turns itself off once that object is no longer
 * active, so queued popups wait for it.
 */
using UnityEngine;

public class WindowQueueOccupier : MonoBehaviour
{
	private GameObject proxy;

	public void SetProxyAndEnable(GameObject proxy)
	{
		this.proxy = proxy;
		NGUITools.SetActive(gameObject, true);
	}

	private void Update()
	{
		if (proxy == null || !proxy.activeInHierarchy)
		{
			proxy = null;
			NGUITools.SetActive(gameObject, false);
		}
	}
}
