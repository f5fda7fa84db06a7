/*
 * Shows and hides the full-screen help. On the first request it loads the help prefab
 * asynchronously from Resources and adds it as a child. helpWanted keeps the latest request, so
 * the contents end up in the right state once loading finishes.
 */
using UnityEngine;
using System.Collections;

public class FullScreenHelpInstantiator : MonoSingleton<FullScreenHelpInstantiator> 
{	
	private FullScreenHelpContents helpContents;
	/// <summary>
	/// Holds the latest request from ShowHelp or HideHelp and is read after loading completes.
	/// </summary>
	private bool helpWanted = false;
	public UIPanel loadingScreen = null;
	
	void Start () 
	{
		ShowLoadScreen(false);
	}
	
	//----------------------------------
	
	public void ShowHelp()
	{
		helpWanted = true;
		// This public parameterless ShowHelp records the request; the private bool overload only
		// toggles contents that are already loaded.
		if (helpContents)
		{
			ShowHelp(true);
		}
		else
		{
			StartCoroutine(LoadHelpContents());
		}
	}
	
	//----------------------------------
	
	public void HideHelp()
	{
		helpWanted = false;
		ShowHelp(false);
	}
	
	//----------------------------------
	
	private IEnumerator LoadHelpContents()
	{		
		ShowLoadScreen(true);
		// Gives the loading screen 0.1 s before the load starts.
		yield return new WaitForSeconds(0.1f);
		
		LoadTimer.Instance.StartTimer("Load FullScreenHelp", true);

		ResourceRequest request = Resources.LoadAsync("prefabs/HelpContents", typeof(GameObject));
		
		
		yield return request;

		GameObject helpPrefab = null;
		
		if (request.asset == null)
		{
			Debug.Log ("prefabs/HelpContents could not be loaded");
			ShowLoadScreen(false);
			// helpContents stays null here, so the next ShowHelp tries loading again.
			yield break;
		}
		else
		{
			helpPrefab = (GameObject)request.asset;
		}

		GameObject go = NGUITools.AddChild(gameObject, helpPrefab);
		helpContents = go.GetComponent<FullScreenHelpContents>();

		ShowLoadScreen(false);		
		// If HideHelp ran during loading, the new contents start hidden.
		ShowHelp(helpWanted);

		LoadTimer.Instance.StopTimer("Load FullScreenHelp");
	}
	
	private void ShowHelp(bool state)
	{
		if (helpContents != null)
		{
			NGUITools.SetActiveSelf(helpContents.gameObject, state);
		}
	}

	private void ShowLoadScreen(bool state)
	{
		if (loadingScreen != null)
		{
			NGUITools.SetActiveSelf(loadingScreen.gameObject, state);
		}
	}	
}
