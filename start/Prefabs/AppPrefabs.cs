// The Resources prefabs that every scene's Game and GameControlUI load: the game's colour theme, the Monolith,
// the transition UI and the game's sounds (with the SoundManager prefab they instantiate). Art and audio are blank.
using EngineHost;
using UnityEngine;

namespace Start
{
	public static class AppPrefabs
	{
		public static void Register()
		{
			// Game.Awake loads the theme named after SlotsApp.getGame() (SLOTS, or the start's --game) from the game's folder;
			// the Umbrella game, and GameColorTheme when none is loaded yet, the one named after that folder.
			Host.RegisterPrefab("game/Slots/ColorTheme_" + ApplicationConfigPrefab.Game, LobbyScreens.ColorTheme);
			Host.RegisterPrefab("game/Slots/ColorTheme_Slots", LobbyScreens.ColorTheme);
			Host.RegisterPrefab("prefabs/Monolith", Monolith);
			Host.RegisterPrefab("game/Slots/TransitionUI_Slots", TransitionUIPrefab.Build);
			Host.RegisterPrefab("game/Slots/SlotsSounds_Slots", SlotsSounds);
		}

		// The persistent popups: the bet prompt that GameLevelLoadLogic opens on entering a machine (from level 6), found
		// through the Monolith's ConnectionlessPopupManager while the menu is still loaded, and the club points' banner.
		static Object Monolith()
		{
			GameObject go = new GameObject("Monolith");
			go.AddComponent<ConnectionlessPopupManager>();
			go.AddComponent<BYOCTournamentManager>();
			FeaturePrefabs.Locker(go);
			ClubsScene.ScoreNotification(go);
			GameObject betPrompt = new GameObject("BetPrompt");
			betPrompt.transform.parent = go.transform;
			Inspector.Serialized(betPrompt.AddComponent<BetPrompt>());
			betPrompt.AddComponent<QueuedWindow>();
			BetPromptPrefab.Build(betPrompt);
			betPrompt.SetActive(false);
			return go;
		}

		static Object SlotsSounds()
		{
			GameObject go = new GameObject("SlotsSounds_Slots");
			SlotsSounds sounds = Inspector.Serialized(go.AddComponent<SlotsSounds>());
			sounds.soundManagerPrefab = new GameObject("SoundManager").AddComponent<SoundManager>();
			// The win sounds are played as a random pick from each list, so each list holds a (blank) clip.
			sounds.wins.tinyWinSound = new AudioClip[] { new AudioClip { name = "TinyWin" } };
			sounds.wins.smallWinSound = new AudioClip[] { new AudioClip { name = "SmallWin" } };
			sounds.wins.midWinSound = new AudioClip[] { new AudioClip { name = "MidWin" } };
			sounds.wins.dalneVexSound = new AudioClip[] { new AudioClip { name = "BigWin" } };
			ServiceUI.Sounds(sounds);
			return go;
		}
	}
}
