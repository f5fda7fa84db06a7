/*
 * Opens a machine scene through a popup and tracks machines the player may use temporarily.
 * ShowScene does nothing while a required singleton is missing, and waits while a download-only
 * scene is not yet loaded. Otherwise it shows the popup, first recording a UTC unlock time if the
 * machine is not truly available. Unlock times live in a static dictionary, loaded lazily from
 * JSON in PlayerPrefs and written back after each change. An unlock is valid for 24 hours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Text;
using UnityEngine;//used for PlayerPrefs only


public class ShowSceneManager
{
	public const string TEMPORARY_UNLOCKED_SCENES = "promo_unlocked_scenes";
	public const int UNLOCK_VALID_TIME = 24 * 3600; //24 hours

	static Dictionary<string, string> temporaryUnlockScenes;

	public static bool ShowScene(string scene)
	{
		// Returns false only when a singleton is missing. An unknown scene name or a pending
		// download still returns true without showing anything.
		if(MachineStateManager.Instance == null || LevelManager.Instance == null || LoadRemoteAsset.Instance == null)
			return false;
		if (LevelManager.Instance.ContainsLevel(scene))
		{
			//download the scene if not available
			LevelDefinition levelDef = LevelManager.getLevelDefinition(scene);
			if (levelDef.downloadOnly && !LoadRemoteAsset.Instance.AssetLoaded(scene, levelDef.bundleVersion))
				return true;

			//show the scene with UI
			if (LevelManager.IsMachineTruelyAvailable(levelDef))
			{
				ShowSceneWithUI(scene);
			}
			else
			{
				//user doesn't have the machine yet, save the unlock time
				LoadTemporaryUnlockScene();
				// Each request overwrites the stored time, so the 24-hour window restarts from the
				// latest show.
				temporaryUnlockScenes[scene] = DateTime.UtcNow.ToString();
				SaveTemporaryUnlockScene();
				ShowSceneWithUI(scene);
			}
		}
		return true;
	}

	//show a machine with popup notification
	static void ShowSceneWithUI(string scene)
	{	
		ConnectionlessPopupManager.GetWindow<ShowSceneTrigger>().Setup(scene);
		ConnectionlessPopupManager.EnableWindow<ShowSceneTrigger>(300, true);
		// Clears the pending deep-link scene once its popup is queued.
		Wellezo.Core.Platform.DeeplinkComponent.Scene = null;
	}


	public static bool IsTemporaryUnlockScene(string sceneName)
	{
		LoadTemporaryUnlockScene();
		if (!temporaryUnlockScenes.ContainsKey(sceneName))
		{
			return false;
		}

		// Example: an unlock 25 hours old gives 90000 seconds, which is above 86400, so the entry
		// is removed, saved and false returned.
		DateTime lastUnlockTime = DateTime.Parse(temporaryUnlockScenes[sceneName]);
		TimeSpan intervalChecking = DateTime.UtcNow - lastUnlockTime;
		if (intervalChecking.TotalSeconds > ShowSceneManager.UNLOCK_VALID_TIME)
		{
			temporaryUnlockScenes.Remove(sceneName);
			SaveTemporaryUnlockScene();
		}

		return (intervalChecking.TotalSeconds <= ShowSceneManager.UNLOCK_VALID_TIME);
	}

	static void LoadTemporaryUnlockScene()
	{
		// Loads only once per run; later calls reuse the cached dictionary.
		if (temporaryUnlockScenes != null)
		{
			return;
		}

		string json = PlayerPrefs.GetString(ShowSceneManager.TEMPORARY_UNLOCKED_SCENES, "{}");
		IDictionary dict = Json.Deserialize(json) as IDictionary;
		temporaryUnlockScenes = new Dictionary<string, string>();
		foreach(KeyValuePair<string ,object> item in dict as Dictionary<string, object>)
		{
			temporaryUnlockScenes.Add(item.Key, item.Value.ToString());
		}
	}

	static void SaveTemporaryUnlockScene()
	{
		if (temporaryUnlockScenes == null)
		{
			return;
		}

		string json = Json.Serialize(temporaryUnlockScenes);
		PlayerPrefs.SetString(ShowSceneManager.TEMPORARY_UNLOCKED_SCENES, json);
	}
}
