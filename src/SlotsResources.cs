/*
 * Loads typed assets through Resources from a folder specific to the configured machine, logging
 * the full path when nothing is found.
 */
using UnityEngine;

public static class SlotsResources
{
	static public T Load<T>(string fileName, string extension = ".prefab", bool errorLog = true) where T : Object
	{
	    // For example, gamePathName "abc" and fileName "Reel" give "game/abc/Reel".
	    fileName = gameResourcesPath + fileName;
		// A null result leads to the error log below, unless errorLog is false.
		T resource = Resources.Load(fileName, typeof(T)) as T;
        if (errorLog && (resource == null))
        {
            Debug.LogError("SlotsResources: Could not load " + fileName);
        }
		return resource;
	}

	static public string gameResourcesPath
    {
        get { return "game/" + App.Config.gamePathName + "/"; }
    }
}
