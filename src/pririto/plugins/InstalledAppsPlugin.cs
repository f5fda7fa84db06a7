/*
 * Knows the network's other games and which of them are installed on the device, and opens one.
 * The list of games comes from the bundled data file "moregames" (Resources "data/moregames"):
 *   {"games": [{"name": "Some Slots", "package": "com.example.someslots", "asset": "someslots"}, ...]}
 * No other app can be queried or opened from this build: none counts as installed, and opening a
 * game opens its store page instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririto.storage;

namespace pririto.plugins
{
	public class InstalledAppsPlugin
	{
		public class GameApp
		{
			private string gameName;
			private string packageName;
			private string assetName;

			public GameApp(string gameName, string packageName, string assetName)
			{
				this.gameName = gameName;
				this.packageName = packageName;
				this.assetName = assetName;
			}

			public string GetGameName()
			{
				return gameName;
			}

			public string GetPackageName()
			{
				return packageName;
			}

			public string GetAssetName()
			{
				return assetName;
			}
		}

		private const string DATA_FILE = "moregames";

		private static List<GameApp> networkGames;

		public static List<GameApp> GetNetworkGames()
		{
			if (networkGames == null)
			{
				networkGames = new List<GameApp>();
				JsonDictionary data = new JsonDictionary(new DataStoring().LoadFromResources(DATA_FILE));
				foreach (object entry in data.getList("games"))
				{
					JsonDictionary game = new JsonDictionary(entry as IDictionary);
					networkGames.Add(new GameApp(game.getString("name", string.Empty), game.getString("package", string.Empty), game.getString("asset", string.Empty)));
				}
			}
			return networkGames;
		}

		public static bool IsInstalled(string packageName)
		{
			return false;
		}

		/// <summary>
		/// Opens the game if it is installed, else its store page with the referrer.
		/// </summary>
		public static void OpenApp(string packageName, string referrer)
		{
			if (IsInstalled(packageName))
			{
				Debug.Log("InstalledAppsPlugin.OpenApp(): can't launch " + packageName);
				return;
			}
			Application.OpenURL("market://details?id=" + packageName + "&referrer=" + WWW.EscapeURL(referrer));
		}
	}
}
