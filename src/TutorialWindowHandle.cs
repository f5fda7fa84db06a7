/*
 * Shows the queued tutorial when enabled, switches itself off if that fails, and hides again on
 * "OnTutorialComplete".
 */
using UnityEngine;

public class TutorialWindowHandle : MonoBehaviour 
{
	void Start () 
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnTutorialComplete");
	}
	
	private void OnEnable()
	{
		if (!UITutorialManager.Instance.ShowQueued())
		{
			Debug.LogWarning("CS::: Tried to show TutorialWindowHandle while showing queued tutorial failed!");
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	private void OnTutorialComplete()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
