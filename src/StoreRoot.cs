/*
 * Keeps one persistent loader object that loads the store prefab from Resources asynchronously and
 * instantiates it once. Instance creates the loader on first access, Start begins the load, and
 * Update polls the request until it finishes.
 */
using System;
using UnityEngine;

public class StoreRoot : MonoBehaviour
{
	private ResourceRequest request;

	private DateTime start_time;

	private bool initialized;

	private bool loaded;

	private static StoreRoot _instance;

	public static StoreRoot Instance
	{
		get
		{
			if (StoreRoot._instance == null)
			{
				GameObject gameObject = new GameObject("StoreInstancer (self-instantiated)");
				StoreRoot._instance = gameObject.AddComponent<StoreRoot>();
			}
			return StoreRoot._instance;
		}
	}

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Start()
	{
		if (this.loaded)
		{
			return;
		}
		// When the editor has the scene named StoreRoot loaded, the loader destroys itself and
		// loads nothing.
		if (Application.isEditor && Application.loadedLevelName == "StoreRoot")
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		this.request = Resources.LoadAsync("prefabs/StoreRoot");
	}

	private void Update()
	{
		if (this.request != null && this.request.isDone && !this.initialized)
		{
			// Set before instantiating so the store is created only once; disabling the component
			// then stops further polling.
			this.initialized = true;
			GameObject gameObject = UnityEngine.Object.Instantiate(this.request.asset) as GameObject;
			gameObject.name = "Store (instanced)";
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			base.enabled = false;
			this.loaded = true;
		}
	}
}
