/*
 * Downloads asset bundles one at a time through a lazily created singleton, keeping each loaded
 * bundle by name in a static dictionary. DownloadBundle starts the Execute coroutine or, while one
 * is running, queues the request; after each request Execute resets its fields and Dequeue starts
 * the next, clearing executing only when the queue is empty. Each finished load notifies
 * MachineStateManager, and callers then read bundles and their DLC_Info text by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class LoadRemoteAsset : MonoBehaviour {

	private const string ver_pref_key = "dlc_current_version";
    private static LoadRemoteAsset instance;
	public static LoadRemoteAsset Instance {
        get {
            if (instance == null) {
                instance = new GameObject("LoadRemoteAsset GameObject").AddComponent<LoadRemoteAsset>();
				string format = "https://cdn.slots-content.example/{0}/v{1}/";
                if (AllowedDevices.CompanyDevice())
                { 
                        format = "https://static.slots-content.example/{0}/v{1}/";
                }
                // The base URL embeds the resources path and LevelManager's DLC_Version; Execute
                // appends the bundle name and file extension per request.
                instance.urlToLoad = string.Format (format, App.Config.ResourcesDataPath, LevelManager.Instance.DLC_Version);

            }
            return instance;
        }
    }

    [SerializeField]
    private bool executing = false;

    [SerializeField]
    private string assetToLoad = "AdamEve";

    [SerializeField]
    private string urlToLoad = "The URL";

    [SerializeField]
    private int assetVersion = 1;

    private List<Dictionary<string, string>> RequestsQueue = new List<Dictionary<string, string>>();
    private static Dictionary<string, AssetBundle> loadedMachines = new Dictionary<string, AssetBundle>();
    private static string fileExtension = ".unity3d";

    void Awake() {
        DontDestroyOnLoad(gameObject);
		// Runs inside AddComponent in Instance, before urlToLoad is assigned.
		UpdateCurrentVersion ();
    }

	/// <summary>
	/// Compares the current cached version with the current version of the DLC
	/// If the cached version is older, would launch Caching.CleanCache(), which clears all the cache
	/// </summary>
	private void UpdateCurrentVersion() {
		int cachedVersion = 0;
		// Defaulting to the current version means a first run never clears the cache; with 3
		// stored and DLC_Version 4, the whole cache is cleared and 4 is saved.
		cachedVersion = PlayerPrefs.GetInt (ver_pref_key, LevelManager.Instance.DLC_Version);
		if (cachedVersion < LevelManager.Instance.DLC_Version) {
			Caching.CleanCache();
		}			
		PlayerPrefs.SetInt (ver_pref_key, LevelManager.Instance.DLC_Version);
		PlayerPrefs.Save ();
	}

	public void DownloadBundle(string bundleName, int bundleVersion) {
		// Only one Execute runs at a time; requests arriving meanwhile wait in RequestsQueue in
		// arrival order.
		if (executing) {
			EnqueueRequest(bundleName, bundleVersion);
			return;
		}
		assetToLoad = bundleName;
		assetVersion = bundleVersion;
		StartCoroutine(Execute());
	}

    public AssetBundle GetBundle(string bundleName) {
        if (loadedMachines.ContainsKey(bundleName)) {
            return loadedMachines[bundleName];
        }
        return null;
    }

    public bool AssetLoaded(string bundleName, int version = -1) {
        if (loadedMachines.ContainsKey(bundleName)) {
            return true;
        }
        return false;
    }

    private void EnqueueRequest(string assetToLoad, int assetVersion) {
        RequestsQueue.Add(new Dictionary<string, string>{
            { "asset", assetToLoad },
            { "assetVersion", assetVersion.ToString() }
        });
    }

    private IEnumerator Execute() {
        int desiredVersion = assetVersion;
        // A bundle already loaded skips the download but still notifies and advances the queue.
        if (loadedMachines.ContainsKey(assetToLoad)) {
            NotifyAssetDownloaded();
        } else {
            executing = true;
            // The version passed here selects the cached copy, so a different version number makes
            // Unity download the bundle again.
            WWW loadingClass = WWW.LoadFromCacheOrDownload(urlToLoad + assetToLoad + fileExtension, desiredVersion);
            yield return loadingClass;
            // On error nothing is stored or notified, but the queue still advances.
            if (loadingClass.error != null) {
                Debug.LogWarning("LoadRemoteAssets :: Error loading: " + assetToLoad + ": " + loadingClass.error);
            } else {
                if (!loadedMachines.ContainsKey(assetToLoad))
                {
                    loadedMachines.Add(assetToLoad, loadingClass.assetBundle);
                }
                NotifyAssetDownloaded();
            }
            loadingClass.Dispose();
        }

        Cleanup();
        Dequeue();
    }

    public string GetMetaInfo(string machineName) {
        if (!loadedMachines.ContainsKey(machineName))
            return string.Empty;
        return GetMetaInfo(loadedMachines[machineName]);
    }

    public string GetMetaInfo(AssetBundle bundle) {
        TextAsset bundleInfo = bundle.Load("DLC_Info", typeof(TextAsset)) as TextAsset;
        if (bundleInfo != null) {
            return bundleInfo.text;
        }
        return null;
    }

    private void NotifyAssetDownloaded() {
        if (MachineStateManager.Instance != null) {
            MachineStateManager.Instance.NotifyMachineDownloaded(assetToLoad);
        }
    }

    private void Cleanup() {
        assetVersion = 0;
        assetToLoad = null;
    }

    private void Dequeue()
    {
        if (RequestsQueue.Count > 0)
        {
            var request = RequestsQueue[0];
            RequestsQueue.RemoveAt(0);
            assetToLoad = request["asset"];
            assetVersion = int.Parse(request["assetVersion"]);
            StartCoroutine(Execute());
        }
        else
        {
            executing = false;
        }
    }

}
