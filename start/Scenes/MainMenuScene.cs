// The main menu (lobby): the player's credits and level, and one button per machine that MachineStateManager
// spawns from the LevelManager's levels once GameControlUI starts the menu.
using UnityEngine;

namespace Start
{
	/// <summary>
	/// Builds the lobby scene; later steps use objects made by earlier ones, so the order in Build
	/// matters.
	/// </summary>
	public static class MainMenuScene
	{
		// App.Config.gamePathName + "_MainMenu"
		public const string Name = "Slots_MainMenu";

		/// <summary>
		/// The windows queue and the Machines object must exist before LobbyScreens.Build, which
		/// takes both.
		/// </summary>
		public static void Build()
		{
			new GameObject("Game").AddComponent<Game>();

			GameObject topBar = new GameObject("TopBar");
			UILabel credits = Label(topBar, "Credits");
			// The store button, ads UI, sale instantiator and perks are added by their own
			// builders, with the top bar as parent where one is passed.
			StorePrefabs.StoreButton(topBar, PurchasePoints.Store_Lobby_Button);
			StorePrefabs.AdsUI(topBar);
			SalePrefabs.Instantiator();
			SalePrefabs.Perks(topBar);
			// The credits label is kept showing the player's credits by DebugSetLabelToPlayerStat,
			// whose stat is set by field name.
			Inspector.Set(credits.gameObject.AddComponent<DebugSetLabelToPlayerStat>(), "playerStatToShow", DebugSetLabelToPlayerStat.PlayerStatToShow.Credits);

			GameObject ui = new GameObject("GameControlUI");
			GameControlUI controls = ui.AddComponent<GameControlUI>();
			// These labels sit on the top bar but are held by GameControlUI, which fills them.
			controls.levelLabel = Label(topBar, "Level");
			controls.expLabel = Label(topBar, "Experience");
			controls.nextLevelLabel = Label(topBar, "NextLevel");
			ui.AddComponent<PlayerScore>();
			// NGUITools.AddChild parents the bar under the top bar; the slider, its particle
			// effect and the effect's ParticleSystem all share this one object.
			GameObject experienceBar = NGUITools.AddChild(topBar);
			experienceBar.name = "ExperienceBar";
			controls.expSlider = experienceBar.AddComponent<UISlider>();
			controls.expSliderEffect = experienceBar.AddComponent<SliderParticleEffect>();
			controls.expSliderEffect.energyOrbs = experienceBar.AddComponent<ParticleSystem>();

			// The window queue (empty in the lobby) and the backgrounds it dims with.
			GameObject windows = new GameObject("Windows");
			OtherWindowsManager windowsManager = windows.AddComponent<OtherWindowsManager>();
			windows.AddComponent<ConnectionlessPopupManager>();
			GameObject backgrounds = new GameObject("WindowBackgrounds");
			// Each of the four dimming backgrounds is an inactive panel with a BoxCollider, set on
			// OtherWindowsManager by field name.
			Inspector.Set(windowsManager, "backgroundFull", Background(backgrounds, "BackgroundFull"));
			Inspector.Set(windowsManager, "backgroundBanner", Background(backgrounds, "BackgroundBanner"));
			Inspector.Set(windowsManager, "backgroundGame", Background(backgrounds, "BackgroundGame"));
			Inspector.Set(windowsManager, "backgroundClickStop", Background(backgrounds, "BackgroundClickStop"));
			ServiceUI.Build(windows, null);

			GameObject atlas = new GameObject("SymbolsReferenceAtlas");
			GameObject atlasLoader = new GameObject("LevelAtlasLoader");
			// LevelAtlasLoader gets the empty atlas made on its own object just above.
			atlasLoader.AddComponent<LevelAtlasLoader>().symbolsReferenceAtlas = atlas.AddComponent<UIAtlas>();

			GameObject machines = new GameObject("Machines");
			new GameObject("MachineLeveling").AddComponent<MachineLeveling>();
			MachineStateManager manager = new GameObject("MachineStateManager").AddComponent<MachineStateManager>();
			// Loads the machine button prefab from Resources; if nothing is found at that path,
			// the cast gives null and GetComponent throws a NullReferenceException.
			Inspector.Set(manager, "machineDisplayPrefab", ((GameObject)Resources.Load(MachineDisplayRootPrefab.Path)).GetComponent<MachineDisplayRoot>());
			// Spawned machine buttons go under Machines, the same object that LobbyScreens turns
			// into the carousel's node dump.
			Inspector.Set(manager, "machineDisplayParent", machines);
			LobbyScreens.Build(machines, windows);
			// The biggest wins kept per machine (the stars on the machine buttons) and their info window, as in the game.
			new GameObject("DalneVexCollectionsManager").AddComponent<DalneVexCollectionsManager>();
			// The remaining lobby parts come from their own builders, most of them given the same
			// windows queue.
			GameScene.CollectionInfoWindow(windows);
			BonusSpinsPrefab.Build(controls);
			TournamentPrefabs.Lobby();
			ClubsScene.LobbyButton();
			BonusPrefabs.Lobby(windows);
			DailyBonusPrefabs.Lobby(windows);
			FeaturePrefabs.Lobby(windows);
			BonusMachinesPrefab.Lobby(windows);
			SmallOffersPrefab.Lobby(windows);
			MapPrefab.Lobby(windows);
		}

		/// <summary>
		/// Makes an inactive NGUI child with a UIPanel and a BoxCollider and the given name.
		/// </summary>
		static GameObject Background(GameObject parent, string name)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = name;
			go.AddComponent<UIPanel>();
			go.AddComponent<BoxCollider>();
			go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Makes a named NGUI child of the parent and returns the UILabel added to it.
		/// </summary>
		static UILabel Label(GameObject parent, string name)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = name;
			return go.AddComponent<UILabel>();
		}
	}
}
