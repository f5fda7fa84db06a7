// The start's session: boots the engine stand-in in a data folder with a seed, registers the
// scenes built in code, loads the first scene, and acts as a player would (tap, wait, key, show).
using System;
using System.IO;
using System.Reflection;
using System.Text;
using EngineHost;
using UnityEngine;

namespace Start
{
	public class Session
	{
		public const string FirstScene = "Boot";

		// A server folder (or null: the game server's memory, as it is) is read by the game server as a start of its own.
		public static Session Boot(string dataPath, int seed, string serverPath = null)
		{
			Host.Reset(dataPath, seed);
			// A fresh start's spin count to the next precog roll and its favoured spins (statics, which the earlier boots of this process counted down).
			SlotsRNGGod.resetPrecog();
			SlotsRNGGod.recentPurchaseSpins = 0;
			SlotsRNGGod.earlySessionSpins = 0;
			// The biggest wins kept per machine, which the first collections manager of a start reads from the saved data.
			DalneVexCollectionsManager.isReady = false;
			// The start of each new machine's two-day loan, which the first lobby of a start reads from the saved data.
			MachineNewTemporaryUnlock.machineNameToTemporaryTestTime.Clear();
			typeof(MachineNewTemporaryUnlock).GetField("dataLoaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			// The multiplier wheel's statics, which its managers' OnDestroy clears (the reset calls none): the bound feature of a wheel
			// left open, and the handlers of the managers gone with the old world.
			typeof(MultiplierWheelManager).GetField("boundFeatureCallbacks", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			MultiplierWheelManager.ShowMultiplierWheel = delegate
			{
			};
			// The machines' progressive jackpots, which throttle their recalculation by the frame count of the old world.
			JackPots.jackpotTable.Clear();
			Game.jackpot = null;
			Host.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
			// The CDN host that LoadRemoteAsset names, pointed at the machines' bundles in start/cdn.
			Host.Hosts["cdn.slots-content.example"] = Path.Combine(AppContext.BaseDirectory, "cdn");
			// The network's host of its games' icons (more games, game of the week), pointed at their placeholders in start/gamenetwork.
			Host.Hosts["cdn.gamenetwork.example"] = Path.Combine(AppContext.BaseDirectory, "gamenetwork");
			Scenes.Register();
			GameServer.Server.Open(serverPath);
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

		// Hands the game a deeplink as the platform does when one opens the app ("update", "scene=MACHINE",
		// "modifier=unlock|house_prize|tournaments", "promo=SALETYPE" or "reward=CONSUMABLE:AMOUNT"), and tells it;
		// false for a reward it can't read, which the game is not handed.
		public bool Deeplink(string link)
		{
			string[] pair = link.Split(new[] { '=' }, 2);
			string value = pair.Length > 1 ? pair[1] : null;
			switch (pair[0])
			{
				case "update":
					DeeplinkComponent.MustUpdate = true;
					break;
				case "scene":
					DeeplinkComponent.Scene = value;
					break;
				case "modifier":
					DeeplinkComponent.Modifier = value;
					break;
				case "promo":
					DeeplinkComponent.Promo = value;
					break;
				case "reward":
					string[] reward = (value ?? string.Empty).Split(':');
					Consumable consumable;
					decimal amount;
					if (reward.Length != 2 || !Enum.TryParse(reward[0], true, out consumable) || !Enum.IsDefined(typeof(Consumable), consumable)
						|| !decimal.TryParse(reward[1], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out amount))
					{
						return false;
					}
					DeeplinkComponent.CurrentReward = new System.Collections.Generic.List<ConsumableAmountPair> { new ConsumableAmountPair(consumable, amount, 1, ReceiptType.AWARD) };
					break;
			}
			NotificationCenter.DefaultCenter.PostNotification(null, "OnDeeplinkNotification");
			Host.Frame();
			return true;
		}

		// The player turns the device (portrait and landscape).
		public void Turn()
		{
			Host.TurnScreen();
			Host.Frame();
		}

		public void Key(string keyCode)
		{
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), keyCode, true));
			Host.Frame();
		}

		// The scene, the song that plays and the sound effects started since the last show, then the text of every
		// active label.
		public string Show()
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("scene " + Application.loadedLevelName);
			SoundManager sound = SoundManager.Instance;
			if (sound.currentSong != null && !sound.musicMuted)
			{
				text.AppendLine("music " + sound.currentSong.name);
			}
			if (sound.startedSFX.Count > 0)
			{
				text.AppendLine("sounds " + string.Join(", ", sound.startedSFX.ConvertAll(clip => clip.name)));
				sound.startedSFX.Clear();
			}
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
