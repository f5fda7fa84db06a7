/*
 * Base of the app components App creates at start. App calls onStartApp, then
 * initializeOnMainThread for components that ask for it, onInitialServerUpdate once the data is
 * ready, onServerUpdate after later updates and onApplicationPause when the app pauses or resumes.
 */
using UnityEngine;

public class AppComponent
{
	public string componentName = "AppComponent";
	public string gameName;
	public string GAME_OBJECT_NAME;

	public AppComponent(string gameName, string gameObjectName)
	{
		this.gameName = gameName;
		this.GAME_OBJECT_NAME = gameObjectName;
	}

	public virtual bool RunInMainThread
	{
		get
		{
			return false;
		}
	}

	public virtual void onStartApp()
	{
	}

	public virtual void initializeOnMainThread()
	{
	}

	public virtual void onInitialServerUpdate()
	{
	}

	public virtual void onServerUpdate()
	{
	}

	public virtual void onApplicationPause(bool pauseStatus)
	{
	}

	public void Log(string message)
	{
		Debug.Log("[" + componentName + "] " + message);
	}
}
