/*
 * Swaps a level's symbol sprites into the scene by pointing a shared reference UIAtlas at that
 * level's own atlas. The atlas comes from the level definition, from Resources, from the editor's
 * asset folders or from a downloaded asset bundle. LoadAtlases chooses the level (the definition
 * passed in, or LevelManager's current level), resolves the atlas through LoadAsset, sets the
 * shader on downloaded atlases, and reports a null atlas or texture. ClearReplacementAtlases
 * undoes the swap. LoadTextureFromBundle fetches single textures through a similar chain of
 * fallbacks.
 */
using UnityEngine;

public class LevelAtlasLoader : MonoBehaviour
{
    private static LevelAtlasLoader _instance = null; // Holds a reference to the one true instance of the loader.
    /// <summary>
    /// Searches the scene for the loader on first access and caches what it finds; if none exists
    /// it logs the scene name, returns null and searches again on the next access.
    /// </summary>
    public static LevelAtlasLoader Instance
    {
        get {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(LevelAtlasLoader)) as LevelAtlasLoader; // Access the singleton instance of the LevelAtlasLoader

                if (_instance == null) // If we were unable to find an instance of the LevelAtlasLoader...
                {
                    Debug.Log("No LevelAtlasLoader present in " + Application.loadedLevelName);
                }
            }

            return _instance;
        }
    }

	public static bool loadedFromMenu = false;

	public LevelAtlasLoader.SlotGameDefaultLevelSettings defaultLevelInEditor;
	private int lastScreenHeight = Screen.height;
	private int lastScreenWidth = Screen.width;
	public static bool portraitScreen = false;
	[System.Serializable]
	public class SlotGameDefaultLevelSettings
	{
		public bool disableSymbolSwapInEditor = false;
	}

	private ScreenOrientation lastScreenOrientation;
	// Use this for initialization
	public void Awake() 
	{
		Init();
	}


	// Use this for initialization
	public void Init() 
	{
		// setup
		lastScreenOrientation = Screen.orientation;
	}

	/// <summary>
	/// LoadAtlases writes this atlas's replacement, so it must be assigned before LoadAtlases runs
	/// or that assignment throws.
	/// </summary>
	public UIAtlas symbolsReferenceAtlas = null;
	/// <summary>
	/// Holds the GameObject carrying the atlas resolved by the last LoadAtlases call;
	/// ClearReplacementAtlases checks it to see whether a swap happened.
	/// </summary>
	private GameObject symbolsReplacementAtlas = null;

	/// <summary>
	/// Returns true only when the reference atlas now points at an atlas that has a texture. The
	/// replacement is assigned before the null checks, so a false return can leave it set to null
	/// or to an atlas with no texture.
	/// </summary>
	public bool LoadAtlases(LevelDefinition levelDefinitionToLoad = null)
	{
		string symbolsFileSuffix = "_symbols";
		string levelName = string.Empty;
		string backgroundName = string.Empty;
		bool downloadOnly = false;

		if(levelDefinitionToLoad == null)
		{
			// lets also get the atlases at this point
			if(levelName == string.Empty && LevelManager.Instance == null)
			{
				Debug.LogError("Level manager is null");
				return false;
			}
			levelName = LevelManager.CurrentLevel.levelName;
			backgroundName = LevelManager.CurrentLevel.backgroundSetName;
			downloadOnly = LevelManager.CurrentLevel.downloadOnly;
		}
		else
		{
			// load levelDefinitionToLoad load
			levelName = levelDefinitionToLoad.levelName;
			// A passed definition's background name is derived from its level name, e.g. "Foo"
			// gives "Foo_BG".
			backgroundName = levelName + "_BG";
			downloadOnly = levelDefinitionToLoad.downloadOnly;
		}

		LevelDefinition levelToLoad = levelDefinitionToLoad != null ? levelDefinitionToLoad : LevelManager.CurrentLevel;
		// An atlas plugged into the definition is used directly unless the level is download-only;
		// otherwise LoadAsset gets bundle "Foo" and asset "Foo_symbols" for a level named "Foo".
		if (levelToLoad.symbolsAtlas && !downloadOnly)
		{
			symbolsReplacementAtlas = levelToLoad.symbolsAtlas.gameObject;
		}
		else
		{
			symbolsReplacementAtlas = LoadAsset(levelName, levelName + symbolsFileSuffix, downloadOnly);
		}

		if (!symbolsReplacementAtlas)
		{
			Debug.LogError("Could not load atlas " + levelName + "_symbols");
			return false;
		}

		UIAtlas symbolAtlas = symbolsReplacementAtlas.GetComponent(typeof(UIAtlas)) as UIAtlas;

		// On download-only atlases the shader "Shaders/Unlit - Transparent Colored" from Resources
		// is put on the material, but only when the shader, the atlas and its material all exist.
		if (downloadOnly)
		{
			Shader spriteShader = Resources.Load("Shaders/Unlit - Transparent Colored", typeof(Shader)) as Shader;
			if (spriteShader && symbolAtlas != null && null != symbolAtlas.spriteMaterial)
			{
				symbolAtlas.spriteMaterial.shader = spriteShader;
			}
		}
		symbolsReferenceAtlas.replacement = symbolAtlas;

		if (null == symbolAtlas || null == symbolAtlas.texture)
		{



			// A popup appears only when AllowedDevices.CompanyDevice() is true, and it names
			// LevelManager's current level even if another definition was passed; other devices
			// get only the log line.
			if(AllowedDevices.CompanyDevice())
			{
				if(symbolAtlas == null)
				{
					ErrorPopup.ShowErrorPopup("'" + LevelManager.CurrentLevel.levelName + "' atlas is null", GetAtlasErrorMessage(LevelManager.CurrentLevel), false, true);
				}
				else if (symbolAtlas.texture == null)
				{
					ErrorPopup.ShowErrorPopup("'" + LevelManager.CurrentLevel.levelName + "' atlas texture is null", GetTextureErrorMessage(LevelManager.CurrentLevel), false, true);
				}
			}


			Debug.Log("'"+ LevelManager.CurrentLevel.levelName+"' atlas or texture is null!");

			return false;
		}

		// A non-square texture, e.g. 1024x512, still loads and only logs a warning.
		if (symbolAtlas.texture.width != symbolAtlas.texture.height)
		{
			Debug.Log("Warning, " + levelName + " atlas (" + symbolAtlas.texture.width + "x" + symbolAtlas.texture.height + ") is not square! Please make it square to ensure it can be compressed on iOS");
		}

		return true;
	}

	/**
	 * GetAtlasErrorMessage
	 * 
	 * Display error text about DLC_Files not being in place, etc
	 * 
	 * @param LevelDefinition machine
	 * 
	 * @return string msg the message
	 * */
	private string GetAtlasErrorMessage(LevelDefinition machine)
	{
		// Get the DLC_Info file asset.mf 
		string msg = string.Empty;
		// Download-only levels get the bundle's meta info appended, or a fixed notice when that is
		// empty; [ffcc00] and [-] open and close colored text.
		if(machine.downloadOnly)
		{
			string metaInfo = LoadRemoteAsset.Instance.GetMetaInfo(machine.levelName);
			if(string.IsNullOrEmpty(metaInfo))
			{
				metaInfo = "No DLC Info in package";
			}
			msg += "[ffcc00]Downloadable Atlas is null.[-]\n* Check the device log for serialization layout error\n* Check if the information below is correct.\n" +
				"[ffcc00]DLC_Info:[-]\n" + metaInfo;
		}
		else
		{
			msg += "The atlas is null! This is a local (not download machine) - check that the LevelDefinition has a valid symbols atlas plugged in. Try using 'Find & Connect Assets' if its not connected properly.";
		}
		return msg;
	}

	/**
	 * GetTextureErrorMessage
	 * 
	 * Display error text about DLC_Files not being in place, etc
	 * 
	 * @param LevelDefinition machine
	 * 
	 * @return string msg the message
	 * */
	private string GetTextureErrorMessage(LevelDefinition machine)
	{
		// Get the DLC_Info file asset.mf 
		string msg = "[ffcc00]Texture or material in atlas is null.[-]\n";

		// Uses the same meta-info fallback as the atlas message, placed after the shared colored
		// heading.
		if(machine.downloadOnly)
		{
			string metaInfo = LoadRemoteAsset.Instance.GetMetaInfo(machine.levelName);
			if(string.IsNullOrEmpty(metaInfo))
			{
				metaInfo = "No DLC Info in package";
			}
			msg += "Check the material & textures connections are correct.\n" +
				"Check if the information below is correct.\n[ffcc00]DLC_Info:[-]\n" + metaInfo;
		}
		else
		{
			msg += "Check the material & textures connections in '" + machine.levelName + "_symbols atlas.\n";
		}
		return msg;
	}

	/// <summary>
	/// Clears the swap only when an atlas object was resolved. It leaves symbolsReplacementAtlas
	/// set, so a later call clears the reference atlas again.
	/// </summary>
	public void ClearReplacementAtlases()
	{
		if (symbolsReplacementAtlas != null)
		{
			symbolsReferenceAtlas.replacement = null;
			symbolsReferenceAtlas.spriteMaterial = null;
		}
	}

	/// <summary>
	/// Download-only in the editor looks in the game's MachineAtlases folder and then in Umbrella.
	/// Download-only on a device loads from the named downloaded bundle. Anything else comes from
	/// Resources. Every miss returns null, and errorOnNull only turns the two error logs on or off.
	/// </summary>
	private GameObject LoadAsset(string bundleName, string assetName, bool downloadOnly, bool errorOnNull = true)
	{
		GameObject asset = null;

		if (downloadOnly)
		{
			if (Application.isEditor)
			{
				//using 'LoadAssetAtPath' instead of Resource.Load because the asset is not necessarily in a Resources folder
				asset = Resources.LoadAssetAtPath("Assets/Game/Art/Machines/MachineAtlases/" + SlotsApp.getGame().ToString() + "/" + assetName + ".prefab", typeof(GameObject)) as GameObject;
				if (asset == null)
				{
					asset = Resources.LoadAssetAtPath("Assets/Game/Art/Machines/Umbrella/" + assetName + ".prefab", typeof(GameObject)) as GameObject;
				}

				return asset;
			}
			else
			{
				AssetBundle assetBundle = LoadRemoteAsset.Instance.GetBundle(bundleName);
				if (assetBundle == null)
				{
					if (errorOnNull)
					{
						Debug.LogError("Loading " + assetName + " stopped because the assetBundle " + bundleName + " was not found.");
					}
					return null;
				}

				return assetBundle.Load(assetName, typeof(GameObject)) as GameObject;
			}
		}

		// For example, game X and asset "Foo_symbols" give "atlas/X/Foo_symbols".
		string name = "atlas/" + SlotsApp.getGame().ToString() + "/" + assetName;
		asset = Resources.Load(name, typeof(GameObject)) as GameObject;

		if (null != asset)
		{
			return asset;
		}

		if (errorOnNull)
		{
			Debug.LogError("Loading " + name + " stopped because is null.");
		}
		return null;
	}

	/// <summary>
	/// Tries Resources at atlas/&lt;game&gt;/&lt;textureName&gt; first; a miss on a texture that is
	/// not downloadable returns null.
	/// </summary>
	public Texture LoadTextureFromBundle(string bundleName, string textureName, bool isDownloadable)
	{
		string name = "atlas/" + SlotsApp.getGame().ToString() + "/" + textureName;
		Texture texture = Resources.Load(name) as Texture;

		if (null != texture)
		{
			return texture;
		}

		if (null == texture && isDownloadable)
		{
			// Keeps only the last path segment, e.g. "sub/Foo_bg" becomes "Foo_bg", and the editor
			// folders and the bundle are then searched by that bare name.
			string[] split = textureName.Split('/');
			if (split.Length > 1)
			{
				textureName = split[split.Length - 1];
			}

			// Tries .png and then .psd in the game's MachineAtlases folder, then both in Umbrella;
			// on a miss the log shows the Umbrella path.
			if (Application.isEditor)
			{
				name = "Assets/Game/Art/Machines/MachineAtlases/" + SlotsApp.getGame().ToString() + "/" + textureName;
				texture = Resources.LoadAssetAtPath(name + ".png", typeof(Texture)) as Texture;

				if (texture == null)
				{
					texture = Resources.LoadAssetAtPath(name + ".psd", typeof(Texture)) as Texture;
				}

				if (texture == null)
				{
					name = "Assets/Game/Art/Machines/Umbrella/" + textureName;
					texture = Resources.LoadAssetAtPath(name + ".png", typeof(Texture)) as Texture;
					if (texture == null)
					{
						texture = Resources.LoadAssetAtPath(name + ".psd", typeof(Texture)) as Texture;
					}
				}

				if (texture == null)
				{
					Debug.LogError("Texture not in downloads??? " + name);
				}
				else
				{
					return texture;
				}
			}
			else
			{
				AssetBundle assetBundle = LoadRemoteAsset.Instance.GetBundle(bundleName);
				if (assetBundle == null)
				{
					Debug.Log("LoadTextureFromBundle " + bundleName + " stopped because asset bundle is null.");
					return null;
				}
				// If the bundle lacks the texture, control falls through and the method returns
				// null.
				Texture newTexture = assetBundle.Load(textureName, typeof(Texture)) as Texture;
				if (newTexture != null)
				{
					return newTexture;
				}
			}
		}

		return texture;
	}


}
