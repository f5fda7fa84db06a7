// The start's session: boots the engine stand-in in a data folder with a seed, registers the
// scenes built in code, loads the first scene, and acts as a player would (tap, wait, key, show).
using System;
using System.IO;
using System.Text;
using EngineHost;
using UnityEngine;

namespace Start
{
	public class Session
	{
		public const string FirstScene = "Boot";

		public static Session Boot(string dataPath, int seed)
		{
			Host.Reset(dataPath, seed);
			Host.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
			Scenes.Register();
			ApplicationConfigPrefab.Register(GameServer.Server.Start());
			Application.LoadLevel(FirstScene);
			// Long enough for the splash to load the main menu and for the lobby to spawn its machine buttons.
			Host.Run(4f);
			return new Session();
		}

		public bool Tap(string nameOrPath)
		{
			bool tapped = Host.Tap(nameOrPath);
			Host.Frame();
			return tapped;
		}

		public void Wait(float seconds)
		{
			Host.Run(seconds);
		}

		public void Type(string text)
		{
			Host.Type(text);
			Host.Frame();
		}

		public void Key(string keyCode)
		{
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), keyCode, true));
			Host.Frame();
		}

		// The active windows (root children that are shown) and the text of every active label.
		public string Show()
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("scene " + Application.loadedLevelName);
			foreach (GameObject go in Host.AllObjects)
			{
				UILabel label = go.GetComponent<UILabel>();
				if (go.activeInHierarchy && label != null && !string.IsNullOrEmpty(label.text))
				{
					text.AppendLine(PathOf(go.transform) + ": " + label.text);
				}
			}
			return text.ToString();
		}

		// The text of the active label at this name or path, or null.
		public string Label(string nameOrPath)
		{
			GameObject go = Host.Find(nameOrPath);
			UILabel label = go != null && go.activeInHierarchy ? go.GetComponent<UILabel>() : null;
			return label != null ? label.text : null;
		}

		public void Quit()
		{
			foreach (GameObject go in Host.AllObjects)
			{
				go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
			}
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}
	}
}
