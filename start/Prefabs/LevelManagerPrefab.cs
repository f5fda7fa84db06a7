// The LevelManager prefab that LevelManager.Instance loads from Resources "game/<gamePathName>/LevelManager_<gamePathName>":
// one LevelDefinition per machine class; and each level's blank symbols atlas, which LevelAtlasLoader loads from
// Resources "atlas/<game>/<level>_symbols" (the download-only machine's from its bundle).
using System;
using System.Collections.Generic;
using System.Globalization;
using EngineHost;
using UnityEngine;

namespace Start
{
	public static class LevelManagerPrefab
	{
		// ApplicationConfig's default gamePathName.
		public const string Path = "game/Slots/LevelManager_Slots";

		public static void Register()
		{
			Host.RegisterPrefab(Path, Build);
			foreach (SlotMachine.MachineType type in Enum.GetValues(typeof(SlotMachine.MachineType)))
			{
				string atlas = type + "_symbols";
				Host.RegisterPrefab("atlas/" + ApplicationConfigPrefab.Game + "/" + atlas, () => BlankAtlas(atlas).gameObject);
			}
			// The download-only machine's atlas, in its bundle (start/cdn/Slots/v2/AdamEve.unity3d).
			Host.RegisterPrefab("AdamEve.unity3d/AdamEve_symbols", () => BlankAtlas("AdamEve_symbols").gameObject);
		}

		// Machines 1-4 open at level 1; each later one opens two levels after the one before (2, 4, 6 ...).
		public static int UnlockLevel(int index)
		{
			return index < 4 ? 1 : 2 + (index - 4) * 2;
		}

		// The machines that place jackpot symbols of their own (AddJackpotSymbols) have the progressive jackpot.
		static readonly List<SlotMachine.MachineType> JackpotMachines = new List<SlotMachine.MachineType> { SlotMachine.MachineType.BlazingSevens, SlotMachine.MachineType.DoubleDiamond, SlotMachine.MachineType.Pits };

		// Each machine's name (displayName: the collection window and the daily goals show it), as the language files have it.
		static readonly string[] Names = { "Reels One", "Stacked", "Tumble", "Blazing Sevens", "Five Star", "Knight", "Pyramid", "Starburst",
			"Atlantis City", "Birthday Party", "Plato", "Werewolf", "Casino", "Chicken", "Fortunate Wheel", "Ways One", "Mystery Stacks",
			"Age 1", "Age 2", "Age 3", "Age 4", "Wealth God", "Golden Dragon", "Flaming Phoenix", "Thunder Buffalo", "Super Woman",
			"Woman Deluxe", "Double Diamond", "Pits", "Adam & Eve", "Werewolf 2", "Melty Reels", "Phoenix Deluxe", "The Fruit", "Casino Deluxe" };

		static UnityEngine.Object Build()
		{
			GameObject go = new GameObject("LevelManager_Slots");
			LevelManager levelManager = go.AddComponent<LevelManager>();
			List<LevelDefinition> levels = new List<LevelDefinition>();
			// The blank column that ReelColumnsBG lays out behind each reel (a prefab of its own, not under the LevelManager).
			GameObject column = new GameObject("ReelColumnBG");
			column.AddComponent<UISprite>();
			foreach (SlotMachine.MachineType type in Enum.GetValues(typeof(SlotMachine.MachineType)))
			{
				LevelDefinition level = ScriptableObject.CreateInstance<LevelDefinition>();
				level.name = type.ToString();
				level.levelName = type.ToString();
				level.displayName = Names[levels.Count];
				level.machineType = type;
				level.reelColumnBGPrefab = column;
				level.unlockLevel = UnlockLevel(levels.Count);
				level.specialSymbolColors = new List<LevelDefinition.SpecialSymbolColor>();
				level.progressiveJackPot = JackpotMachines.Contains(type);
				level.gameLogo = new Texture2D(2, 2);
				level.soundSet = ServiceUI.SoundSet(level.levelName);
				level.miniGame = MiniGame(type);
				// Adam & Eve, LoadRemoteAsset's default bundle, is download-only: it opens once the lobby has downloaded it.
				level.downloadOnly = type == SlotMachine.MachineType.AdamEve;
				levels.Add(level);
			}
			// The newest machine came out two days before this start: the lobby shows it as new, and lends it for two days
			// to a player below its level.
			levels[levels.Count - 1].releaseDate = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			// Two machines are still to come, at noon: Werewolf2 in ten days (coming soon) and TheFruit in three, in the week of
			// VIP early access.
			levels.Find(level => level.machineType == SlotMachine.MachineType.Werewolf2).releaseDate = DateTime.Today.AddDays(10).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			levels.Find(level => level.machineType == SlotMachine.MachineType.TheFruit).releaseDate = DateTime.Today.AddDays(3).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			levelManager.levels = levels.ToArray();
			levelManager.sceneToLoad = "Slots_Game"; // SLCWrapper.LoadLevel sends any other name but a machine to the menu
			levelManager.tweensToReverseOnLevelLoad = new UITweener[0];
			levelManager.activateOnLevelLaunch = new Transform[0];
			levelManager.predictedDownloadNames = new string[0];
			return go;
		}

		// The mini-game of the machines whose spins trigger one (three mini-game symbols); the others keep the default.
		static LevelManager.MiniGame MiniGame(SlotMachine.MachineType type)
		{
			switch (type)
			{
				case SlotMachine.MachineType.Stacked:
					return LevelManager.MiniGame.Luck;
				case SlotMachine.MachineType.Tumble:
					return LevelManager.MiniGame.Tap;
				default:
					return LevelManager.MiniGame.Stairway;
			}
		}

		static UIAtlas BlankAtlas(string name)
		{
			UIAtlas atlas = new GameObject(name).AddComponent<UIAtlas>();
			Material material = new Material((Shader)null);
			material.mainTexture = new Texture2D(2, 2);
			atlas.spriteMaterial = material;
			return atlas;
		}
	}
}
