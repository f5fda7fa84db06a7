/*
 * Provides a lazy singleton. The first read of Instance creates a host object and loads the
 * Monolith prefab from Resources. Both the host and the prefab instance survive scene loads.
 */
using UnityEngine;
using System;
public class Monolith : MonoBehaviour
	{
	DateTime start_time;
	bool loaded;
	private static Monolith _instance;
	public static Monolith Instance
		{
			get
				{
					// _instance is assigned only here, so a Monolith placed in a scene does not
					// become the instance.
					if(_instance == null)
						{
							GameObject monolithInstantiator = new GameObject("MonolithInstantiator (self-instantiated)");
							_instance = monolithInstantiator.AddComponent<Monolith>();	
							// AddComponent has already run Awake by this point, so the host object
							// is marked as persistent before the prefab is loaded.
							if(!_instance.loaded) _instance.LoadMonolith();
						}
					return _instance;
				}
		}
	
	// Use this for initialization
	void Awake ()
		{
			DontDestroyOnLoad(this.gameObject);
		}
	
	void LoadMonolith()
		{
			UnityEngine.Object _monolith = Resources.Load("prefabs/Monolith");
			GameObject monolithInstance = Instantiate(_monolith) as GameObject;
			monolithInstance.name = "Monolith Singleton (self-instantiated)";
			DontDestroyOnLoad(monolithInstance);
			loaded = true;
			// After loading, the component is disabled.
			this.enabled = false;
		}
		
	string doDebugTimeCalculation()
		{
			start_time = System.DateTime.UtcNow;
			return ((System.DateTime.UtcNow - start_time).TotalMilliseconds / 1000).ToString();
		}
	}
