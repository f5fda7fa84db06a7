/*
 * A lazily created, persistent loader that loads the game-specific SlotsSounds prefab from
 * Resources asynchronously. It then instantiates the prefab once, keeps it across scenes, logs the
 * load time and disables itself.
 */
using System;
using UnityEngine;

public class SlotsSoundsLoader : MonoBehaviour
{
	private ResourceRequest request;
	private DateTime start_time;
	
	bool initialized = false;
	bool loaded = false;
	
	static SlotsSoundsLoader _instance = null;
	
	public static SlotsSoundsLoader Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gObj = new GameObject("SlotsSoundsLoader (self-instantiated)");
				_instance = gObj.AddComponent<SlotsSoundsLoader>();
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
			return;
		
		start_time = DateTime.UtcNow;
		
		// For a gamePathName of "x", the path is game/x/SlotsSounds_x.
		string resName = string.Format("game/{0}/SlotsSounds_{0}", App.Config.gamePathName);
		request = Resources.LoadAsync(resName);
	}
	
	void Update()
	{
		// Polls every frame until the request finishes; disabling the component afterward stops
		// Update from running.
		if (request.isDone && !initialized)
		{
			Debug.Log("\"If I decide to be an idiot, then I will be an idiot on my own accord.\"");
			
			initialized = true;
			
			GameObject soundObj = Instantiate(request.asset) as GameObject;
			soundObj.name = "SlotsSounds (instanced)";
			
			DontDestroyOnLoad(soundObj);

			Debug.Log("VVVVVVV SlotsSounds :: Loaded in " + (DateTime.UtcNow - start_time).TotalMilliseconds + "ms");
			
			enabled = false;
			loaded = true;
		}
	}
}
