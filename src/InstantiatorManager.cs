/*
 * Keeps one component per string id in static dictionaries and hands it out either at once or
 * later through callbacks. GetInstanceOfType builds the component on a new empty GameObject right
 * away. GetInstanceOfTypeFromResources queues the id instead, and this component's Update starts a
 * coroutine that loads the first matching prefab from Resources. RegisterInstance lets an existing
 * component claim its id. Nothing loads or gets parented under this object until an
 * InstantiatorManager runs Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class InstantiatorManager : PersistentGameObject 
{
	/// <summary>
	/// Static scratch references shared by the creation paths; each holds only the latest object
	/// made.
	/// </summary>
	private static GameObject goScratch;
	private static Component compScratch;
	/// <summary>
	/// Gathers one line per failed path, so all attempts are logged together if every path fails.
	/// </summary>
	private string loadAttemptsStrings;
	private int len;
	private int i;
	// Arrays can't be readonly because we reset it when needing to load resources for different games
	string[] paths = new string[6];

	/// <summary>
	/// Maps an id to its component. A null value means either a pending load or a destroyed
	/// component, since Unity's == treats destroyed components as null.
	/// </summary>
	private static Dictionary<string, Component> compIdToComponentHash = new Dictionary<string, Component>();
	/// <summary>
	/// Callbacks waiting for an id's component, run in list order when the component arrives.
	/// </summary>
	private static Dictionary< string, List <Action<Component>> > compIdToCallbackHash = new Dictionary< string, List<Action<Component>> > ();
	
	private static List<Component> delayedParentingList = new List<Component>();
	/// <summary>
	/// Ids whose Resources load Update must start, since StartCoroutine needs an instance.
	/// </summary>
	private static List<string> delayedIdsToCoroutineLoad = new List<string>();
	
	// When this guy is actually instantiated we use this to cache if we are parenting him to instantiator root
	// Key is id 
	private static Dictionary<string, bool> delayedParentToInstantiatorRootList = new Dictionary<string, bool>();
	
	// Set this to false to keep callback after ! this is an O(n)) it could be better with a different structure!
	public static bool deleteCallbacksAfterUse = true;
	
	public static void RegisterInstance(string typeId, Component comp)
	{
		RegisterInstance(typeId, comp, true, false);
	}
	
	public static void RegisterInstance(string typeId, Component comp, bool destroyDuplicates, bool parentToInstantiatorRoot)
	{
		// A live component already holds this id, so the newcomer is not stored. With
		// destroyDuplicates, its whole GameObject is destroyed.
		if (compIdToComponentHash.ContainsKey(typeId) && compIdToComponentHash[typeId] != null)
		{
			Debug.LogWarning ("InstantiatorManager: Tried to Register Instance of " + typeId +  " , but instance is already registered !");
			if(destroyDuplicates)
			{
				Debug.LogWarning ("InstantiatorManager: Deleting duplicate of "+ typeId + " !");
				UnityEngine.Object.Destroy(comp.gameObject);
			}
			
			return;
		}
		
		if(compIdToComponentHash.ContainsKey(typeId))
		{
			compIdToComponentHash[typeId] = comp;
		}
		else
		{
			compIdToComponentHash.Add(typeId, comp);	
		}
		
		if(parentToInstantiatorRoot)
		{
			delayedParentingList.Add(comp);
		}
		
		if(compIdToCallbackHash.ContainsKey(typeId) && compIdToCallbackHash[typeId] != null)
		{
			// The count is read once, so only callbacks present when the loop starts are called.
			int callbackCount = compIdToCallbackHash[typeId].Count;
			
			for (int i = 0; i < callbackCount; i ++)
			{
				if(compIdToCallbackHash[typeId][i] != null)
				{
					compIdToCallbackHash[typeId][i](comp);
				}
			}
			
			// When this is false the list stays, and every later supply of this id calls it again.
			if(deleteCallbacksAfterUse) 
			{
				compIdToCallbackHash[typeId].Clear();
				compIdToCallbackHash.Remove(typeId);
			}
		}
	}
	
	public static Component GetInstanceOfTypeFromResources(string typeId, bool createIfDoesntExist, Action<Component> callback, bool parentToInstantiatorRoot)
	{
		if (compIdToComponentHash.ContainsKey(typeId) && compIdToComponentHash[typeId] != null)
		{
			return compIdToComponentHash[typeId];
		}
		
		// The null placeholder makes later calls for this id only queue their callback, so each id
		// is loaded once. An id that already holds a null or destroyed entry goes to that branch
		// too and is not loaded again.
		if(!compIdToComponentHash.ContainsKey(typeId) && createIfDoesntExist)
		{
			// If there is no type for it yet....we cant pass out null yet... we need to hold onto it until its finished async ;_;
			compIdToComponentHash.Add (typeId, null);
			
			// ADd callback for later 
			if(!compIdToCallbackHash.ContainsKey(typeId))
			{
				compIdToCallbackHash.Add(typeId, new List<Action<Component>>());
				compIdToCallbackHash[typeId].Add(callback);
			}
			else
			{
				compIdToCallbackHash[typeId].Add(callback);
			} 
			
			delayedParentToInstantiatorRootList.Add(typeId, parentToInstantiatorRoot);
			
			delayedIdsToCoroutineLoad.Add(typeId);
		}
		else if(callback != null)
		{
			// ADd callback for later 
			if(!compIdToCallbackHash.ContainsKey(typeId))
			{
				compIdToCallbackHash.Add(typeId, new List<Action<Component>>());
				compIdToCallbackHash[typeId].Add(callback);
			}
			else
			{
				compIdToCallbackHash[typeId].Add(callback);
			} 
		}
		
		return null;
	}
	
	IEnumerator DoAttemptAsynchLoadFromPaths(string typeId)
	{
		int i = 0;
		
		
		string[] paths = (string[])GetLoadPaths(typeId).Clone();
		
		loadAttemptsStrings = string.Empty;
		
		while(true)
		{
			ResourceRequest r = Resources.LoadAsync(paths[i]);
			yield return r.isDone;
			
			if(r.asset != null)
			{
				goScratch = GameObject.Instantiate(r.asset) as GameObject;
				// The component is found by type name, so the prefab must carry a component whose
				// type is named typeId.
				compScratch = goScratch.GetComponent(typeId);
				goScratch.name += "(InstantiatorManager Loaded)";
				
				if(delayedParentToInstantiatorRootList[typeId])
				{
					delayedParentingList.Add(compScratch);
				}
				
				// The instance goes only to waiting callbacks and is not written into
				// compIdToComponentHash, so the id keeps its null placeholder unless
				// RegisterInstance is called for it.
				if(compIdToCallbackHash.ContainsKey(typeId))
				{
					int callbacksCount = compIdToCallbackHash[typeId].Count; 
					i=0;
					while(i < callbacksCount)
					{
						if(compIdToCallbackHash[typeId][i] != null)
						{
							compIdToCallbackHash[typeId][i](compScratch);
						}
						
						i++;
					}
					
					if(deleteCallbacksAfterUse) 
					{
						compIdToCallbackHash[typeId].Clear();
						compIdToCallbackHash.Remove(typeId);
					}
				}
				break;
			}
			else
			{
				loadAttemptsStrings += "InstantiatorManager: Could not find resource at path: " + paths[i] + "\n";
			}
			
			i++;
			
			// Once all six paths fail, the collected messages are logged, and the id keeps both
			// its placeholder and its queued callbacks.
			if(i == paths.Length)
			{
				Debug.LogWarning(loadAttemptsStrings + "\n InstantiatorManager: Could not find resource: " + typeId + " from paths given!");
				break;
			}
		}	
	}
	
	public static Component GetInstanceOfType(string typeId, bool createIfDoesntExist, Action<Component> callback)
	{
		return GetInstanceOfType(typeId, createIfDoesntExist, callback, true);
	}
	
	public static Component GetInstanceOfType(string typeId, bool createIfDoesntExist, Action<Component> callback, bool parentToInstantiatorRoot)
	{
		if (compIdToComponentHash.ContainsKey(typeId) && compIdToComponentHash[typeId] != null)
		{
			return compIdToComponentHash[typeId];
		}
		
		// Creates when asked and the id is absent, or present but null or destroyed, so a
		// destroyed component is replaced on the next call.
		if(createIfDoesntExist && !compIdToComponentHash.ContainsKey(typeId) 
			|| createIfDoesntExist && compIdToComponentHash.ContainsKey(typeId) && compIdToComponentHash[typeId] == null)
		{
			// If instance exists but its null ( gameobject was deleted ) then reinstantiate it
			goScratch = new GameObject(typeId + "(InstantiatorManager Createad)");
			
			compScratch = goScratch.AddComponent(typeId);
			
			if(compIdToComponentHash.ContainsKey(typeId))
			{
				compIdToComponentHash[typeId] = compScratch;
			}
			else
			{
				compIdToComponentHash.Add (typeId, compScratch);
			}
			
			if(parentToInstantiatorRoot)
			{
				delayedParentingList.Add (compScratch);
			}
			
			if(compIdToCallbackHash.ContainsKey(typeId) && compIdToCallbackHash[typeId] != null)
			{
				int callbackCount = compIdToCallbackHash[typeId].Count;
				
				for (int i = 0; i < callbackCount; i ++)
				{
					if(compIdToCallbackHash[typeId][i] != null)
					{
						compIdToCallbackHash[typeId][i](compScratch);
					}
				}
				
				if(deleteCallbacksAfterUse) 
				{
					compIdToCallbackHash[typeId].Clear();
					compIdToCallbackHash.Remove(typeId);
				}
			}
			
			// Built synchronously, so the caller gets the component and the waiting callbacks have
			// already run.
			return compScratch;
		}
		else if(callback != null)
		{
			// ADd callback for later 
			if(!compIdToCallbackHash.ContainsKey(typeId))
			{
				compIdToCallbackHash.Add(typeId, new List<Action<Component>>());
				compIdToCallbackHash[typeId].Add(callback);
			}
			else
			{
				compIdToCallbackHash[typeId].Add(callback);
			} 
		}
		
		// With createIfDoesntExist false the caller gets null, and the callback waits until
		// another call creates or registers the id.
		return null;
	}

	/// <summary>
	/// Overwrites and returns the shared paths field in search order. For example, typeId Reels
	/// with gamePathName Ocean gives game/Ocean/Reels, game/Ocean/Reels_Ocean, Reels, Reels_Ocean,
	/// Prefabs/Reels, Prefabs/ReelsOcean.
	/// </summary>
	string[] GetLoadPaths(string typeId)
	{
		//Gets regular game first ! then goes to more defaults
		paths[0] = "game/" + App.Config.gamePathName + "/" + typeId;
		paths[1] = "game/" + App.Config.gamePathName + "/" + typeId + "_" + App.Config.gamePathName;
		paths[2] = typeId;
		paths[3] = typeId + "_" + App.Config.gamePathName;
		paths[4] = "Prefabs/" + typeId;
		paths[5] = "Prefabs/" + typeId + App.Config.gamePathName;
		return paths;
	}
	
	void Update()
	{
		len = delayedIdsToCoroutineLoad.Count;
		
		if(len > 0)
		{
			for(int index = len - 1; index > -1; index --)
			{
				StartCoroutine(DoAttemptAsynchLoadFromPaths(delayedIdsToCoroutineLoad[index]));	
				delayedIdsToCoroutineLoad.Remove(delayedIdsToCoroutineLoad[index]);
			}
		}
		
		len = delayedParentingList.Count;
		
		
		
		if(len > 0)
		{
			
			for(i = len - 1; i > -1; i --)
			{
				
				// Components destroyed since they were queued are dropped with a warning instead
				// of parented.
				if(delayedParentingList[i] == null)
				{
					delayedParentingList.RemoveAt(i);
					Debug.LogWarning("InstantiatorManager: component was deleted before GameObject could be parented!");
					continue;
				}
				
				// Each survivor goes under this object with identity local position, rotation and
				// scale.
				delayedParentingList[i].transform.parent = this.transform;
				
				delayedParentingList[i].transform.localPosition = Vector3.zero;
				delayedParentingList[i].transform.localRotation = Quaternion.identity;
				delayedParentingList[i].transform.localScale = Vector3.one;
				
				delayedParentingList.Remove(delayedParentingList[i]);
			}
		}
	}
	
	/// <summary>
	/// Removes one matching delegate so that a listener being torn down is not called later.
	/// </summary>
	public static void RemoveCallback(string typeId, Action<Component> callback)
	{
		if(compIdToCallbackHash.ContainsKey(typeId) && compIdToCallbackHash[typeId] != null)
		{
			compIdToCallbackHash[typeId].Remove(callback);
		}
	}
}
