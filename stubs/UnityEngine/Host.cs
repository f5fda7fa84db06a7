// The engine stand-in's host side (not part of Unity): start/ and tests reset the world, register scenes and prefabs, run frames, tap and press keys.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EngineHost
{
	public static class Host
	{
		static string resourcesFolder;

		// Folder that holds the game's Resources files (text read by Resources.Load); Application.dataPath is its parent.
		public static string ResourcesFolder
		{
			get { return resourcesFolder; }
			set
			{
				resourcesFolder = value;
				Application.dataPath = value == null ? null : Path.GetDirectoryName(Path.GetFullPath(value).TrimEnd('/', '\\'));
			}
		}

		// Web hosts the game names, each pointed at a folder on this machine: WWW reads a URL on such a host from the file
		// at the URL's path under that folder.
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();

		public static void Reset(string dataPath, int seed)
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Screen.screenWidth = 1280;
			Screen.screenHeight = 720;
			UnityEngine.Random.Seed(seed);
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = dataPath;
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			Application.openedURLs.Clear();
			Application.quit = false;
			AndroidJavaObject.calls.Clear();
		}

		// Seeds the random numbers again, so that what follows depends on this seed alone.
		public static void Seed(int seed)
		{
			UnityEngine.Random.Seed(seed);
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!Engine.scenes.ContainsKey(name))
				Engine.sceneNames.Add(name);
			Engine.scenes[name] = build;
		}

		public static void RegisterPrefab(string path, Func<UnityEngine.Object> make)
		{
			Engine.prefabs[path] = make;
			Engine.prefabCache.Remove(path);
		}

		public static void Frame()
		{
			Engine.Frame();
		}

		// Runs frames until this much time has passed on the unscaled clock (1/30 s per frame).
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.FrameLength);
			for (int i = 0; i < frames; i++)
				Engine.Frame();
		}

		public static bool Tap(GameObject go)
		{
			if (go == null || !go.activeInHierarchy)
				return false;
			Collider collider = go.GetComponent<Collider>();
			if (collider == null || !collider.enabled)
				return false;
			// A control the game has moved out of its camera's view is off the screen, out of a finger's reach.
			Camera camera = go.GetComponentInParent<Camera>();
			Vector3 view = camera != null ? camera.WorldToViewportPoint(go.transform.position) : new Vector3(0.5f, 0.5f, 0f);
			if (view.x < 0f || view.x > 1f || view.y < 0f || view.y > 1f)
				return false;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Input.Touch(go);
			return true;
		}

		public static bool Tap(string nameOrPath)
		{
			foreach (GameObject go in Engine.FindAll(nameOrPath, false))
				if (Tap(go))
					return true;
			return false;
		}

		// The player leaves (true) or returns to (false) the app: OnApplicationPause to every active object.
		public static void Pause(bool paused)
		{
			Engine.SendToAll("OnApplicationPause", paused);
		}

		// Types this text into the selected text inputs (NGUI's UIInput), in place of what they held.
		public static void Type(string text)
		{
			foreach (UIInput input in UnityEngine.Object.FindObjectsOfType<UIInput>())
				if (input.selected && input.gameObject.activeInHierarchy)
					input.text = text;
		}

		// The player turns the device: the screen's width and height swap.
		public static void TurnScreen()
		{
			int width = Screen.screenWidth;
			Screen.screenWidth = Screen.screenHeight;
			Screen.screenHeight = width;
		}

		public static void PressKey(KeyCode k)
		{
			Input.Press(k);
		}

		// The URLs the game opened (Application.OpenURL), oldest first.
		public static IList<string> OpenedURLs
		{
			get { return Application.openedURLs.AsReadOnly(); }
		}

		// The calls the game made on the device's services (method name, then arguments), oldest first.
		public static IList<string[]> DeviceCalls
		{
			get { return AndroidJavaObject.calls.AsReadOnly(); }
		}

		// Whether the game called Application.Quit.
		public static bool HasQuit
		{
			get { return Application.quit; }
		}

		// Live scene objects (not prefabs, not destroyed), active or not.
		public static GameObject[] AllObjects
		{
			get { return new List<GameObject>(Engine.LiveGameObjects()).ToArray(); }
		}

		// A live scene object by name or path ("Root/Child/Leaf"), active or not.
		public static GameObject Find(string nameOrPath)
		{
			return Engine.Find(nameOrPath, true);
		}
	}
}
