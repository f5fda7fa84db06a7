/*
 * Loads the game's TransitionUI prefab asynchronously from Resources and instantiates it once,
 * keeping the copy across scenes. Reading Instance creates a host object carrying this component
 * if none exists yet. Start begins the request, and Update polls it each frame. When the request
 * completes, Update instantiates, renames and persists the asset, logs the elapsed milliseconds
 * and disables the component.
 */
using UnityEngine;
using System;

public class TransitionUILoader : MonoBehaviour 
{
    ResourceRequest request;
    DateTime start_time;
    bool initialized = false;
    bool loaded = false;

    static TransitionUILoader _instance = null;

    public static TransitionUILoader Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("TransitionUILoader (self-instantiated)");

                // Add the component & return the reference to it.
                _instance = go.AddComponent<TransitionUILoader>();
            }

            return _instance;
        }
    }
	void Awake()
	{
        DontDestroyOnLoad(gameObject);
	}
    void Start()
    {
		if (loaded)
		{
			return;
		}
        start_time = DateTime.UtcNow;
        // With gamePathName Foo, the path is game/Foo/TransitionUI_Foo, and Resources paths omit
        // the file extension.
        string prefabPath = "game/" + App.Config.gamePathName + "/TransitionUI_" + App.Config.gamePathName;
        request = Resources.LoadAsync(prefabPath);
    }

    void Update()
    {
        if(request.isDone && !initialized)
        {
            Debug.Log("\"I turn from a thief to a beggar, from a God to God save me!\"");
            initialized = true;

            GameObject TransitionUIResource = Instantiate(request.asset) as GameObject;
            TransitionUIResource.name = "TransitionUI (instanced)";   // keep unity naming convention and show that this is the instantiation
            DontDestroyOnLoad(TransitionUIResource);

            Debug.Log("VVVVVVV TransitionUI :: Loaded in " + (DateTime.UtcNow - start_time).TotalMilliseconds + "ms");
            enabled = false;
			loaded = true;
        }
    }
}
