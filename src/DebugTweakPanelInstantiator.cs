using System.Collections;
using UnityEngine;

/// <summary>
/// You somtimes need debug tools in the middle of a session to test or
/// fix something, but sometimes developers gets confused as to how to
/// install these tweaks at runtime, so we will put the tweak panel on all
/// developer machines on the scene when it loads.  This is keyed off machine
/// to ensure a QA environment won't have it no matter if it's a real build or not.
/// </summary>
public class DebugTweakPanelInstantiator : MonoBehaviour
{
	private static float	loadAtTime;

	private void Start()
	{
		loadAtTime = 0;
		if (!AllowedDevices.CompanyDevice() || dontShow)
		{
			Destroy(gameObject);
			return;
		}
		StartCoroutine(Load(2));
	}
	
	private IEnumerator Load(float delayTime)
	{
		loadAtTime = Time.time + delayTime;
		while (Time.time < loadAtTime)
		{
			yield return null;
		}
		
		MonoSingletonSelfGenerating<LoadTimer>.Instance.StartTimer("DebugTweakPanel (company device)", true);
		
		ResourceRequest request = Resources.LoadAsync("prefabs/DebugTweakPanel", typeof(GameObject));
		
		yield return request;
		
		GameObject tweakPanelPrefab = null;
		
		if (request.asset == null)
		{
			Debug.Log("prefabs/DebugTweakPanel could not be loaded");
			yield break;
		}
		
		tweakPanelPrefab = request.asset as GameObject;
		GameObject		go = NGUITools.AddChild(gameObject, tweakPanelPrefab);

		MonoSingletonSelfGenerating<LoadTimer>.Instance.StopTimer("DebugTweakPanel (company device)");
	}
	
	public static void LoadInstantly()
	{
		loadAtTime = 0; 
	}

	static bool	dontShow = false;
	
	public void DontShow(bool state)
	{
		dontShow = state;
		if (state)
			transform.DestroyChildren();
	}
}
