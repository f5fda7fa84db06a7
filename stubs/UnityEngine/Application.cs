// Stand-in for Unity's UnityEngine.Application: level loading through the host's scene builders, data paths and platform facts;
// it records the URLs the game opens and whether it quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		public static string dataPath { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		internal static readonly List<string> openedURLs = new List<string>();
		internal static bool quit;

		/// <summary>
		/// Platform, reachability and language are fixed values here. Unity reports those of the
		/// device the player runs on.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name, false);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.sceneNames.Count)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.LoadLevel(Engine.sceneNames[index], false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.LoadLevel(name, true);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			openedURLs.Add(url);
		}

		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit", null);
			quit = true;
		}

		/// <summary>
		/// Writes no file, unlike Unity, which saves a PNG screenshot.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
		}
	}
}
