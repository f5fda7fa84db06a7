// Stand-in for NGUI's Localization: reads "key = value" language files from Resources, else gives back the fallback or the key.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "en";
	public TextAsset[] languages;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;
	bool madeOnDemand;

	// A scene's Localization takes over from one made on demand before the scene held one.
	void Awake()
	{
		if (mInstance == null || mInstance.madeOnDemand) mInstance = this;
	}

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					Object.DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
					mInstance.madeOnDemand = true;
				}
			}
			return mInstance;
		}
	}

	public string currentLanguage
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage)) currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
			return mLanguage;
		}
		set
		{
			if (mLanguage == value) return;
			TextAsset asset = null;
			if (languages != null)
			{
				foreach (TextAsset t in languages)
				{
					if (t != null && t.name == value) asset = t;
				}
			}
			if (asset == null && !string.IsNullOrEmpty(value)) asset = Resources.Load<TextAsset>(value);

			// A language without a file still counts as chosen; its keys come back unchanged.
			mLanguage = value;
			mDictionary.Clear();
			if (asset != null)
			{
				PlayerPrefs.SetString("Language", value);
				Read(asset.text);
			}
			// As NGUI's UIRoot.Broadcast: every active object hears OnLocalize.
			Engine.SendToAll("OnLocalize", this);
		}
	}

	void Read(string text)
	{
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	public string Get(string key)
	{
		return Get(key, key);
	}

	public string Get(string key, string fallback)
	{
		if (string.IsNullOrEmpty(mLanguage)) currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
		string val;
		return (key != null && mDictionary.TryGetValue(key, out val)) ? val : fallback;
	}

	public static string Localize(string key)
	{
		return instance.Get(key);
	}

	public static string Localize(string key, string fallback)
	{
		return instance.Get(key, fallback);
	}
}
