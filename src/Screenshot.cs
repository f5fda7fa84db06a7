using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class ScreenShot : MonoBehaviour 
{
	public static void Save(int superSize = 2)
	{
		string path = "Screenshot--"+App.Config.gamePathName+"-"+string.Format("{0:yyyy-MM-dd_hh-mm-ss-tt}.png", DateTime.Now);
		
		DebugTweakPanel panel = Object.FindObjectOfType<DebugTweakPanel>();
		if(panel) NGUITools.SetActive(panel.gameObject, false);
		
		Application.CaptureScreenshot(path, superSize);
		
		if(panel)
		{
			ScreenShot host = new GameObject("ScreenShot").AddComponent<ScreenShot>();
			host.StartCoroutine(Reactivate(panel.gameObject, host.gameObject));
		}
	}
	
	private static IEnumerator Reactivate(GameObject go, GameObject host)
	{
		yield return null;
		NGUITools.SetActive(go, true);
		Destroy(host);
	}
}
