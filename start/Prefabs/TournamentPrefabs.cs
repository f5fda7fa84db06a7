// The tournament parts of the lobby and the slots game: in the lobby, the tournament lobby (a panel per BYOC
// tournament with a launch button per machine) and the claims of finished tournaments; in the game, the BYOC
// tournament of the machine (its handler, the standing HUD and the results and leave popups). The BYOCTournamentManager itself lives in the
// Monolith (AppPrefabs), so its tournaments go on across scenes. Art is blank.
using EngineHost;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class TournamentPrefabs
	{
		// TournamentAtlasLoader's atlas for the game (blank).
		public static void Register()
		{
			Host.RegisterPrefab("game/Slots/GlobalTournament_Atlas_Slots", () => new GameObject("GlobalTournament_Atlas_Slots").AddComponent<UIAtlas>());
		}

		// The lobby's Tournaments and Claims buttons open their screens; the templates sit under an inactive holder.
		public static void Lobby()
		{
			GameObject prefabs = new GameObject("TournamentPrefabs");
			prefabs.SetActive(false);
			GameObject camera = new GameObject("CameraManager");
			camera.AddComponent<CameraManager>();

			GameObject lobbyObject = Screen("TournamentLobby");
			GlobalTournamentLobby lobby = lobbyObject.AddComponent<GlobalTournamentLobby>();
			lobby.grid = Child(lobbyObject, "Tournaments").AddComponent<UIGrid>();
			lobby.claimAmount = Label(lobbyObject, "ClaimAmount");
			lobby.tournamentPrefab = GamePanel(prefabs);
			lobbyObject.AddComponent<TournamentAtlasLoader>().referenceAtlas = Child(lobbyObject, "Atlas").AddComponent<UIAtlas>();
			Open(lobbyObject, "Close", lobbyObject, false);

			GameObject resultsObject = Screen("TournamentResults");
			GlobalTournamentResults results = resultsObject.AddComponent<GlobalTournamentResults>();
			results.grid = Child(resultsObject, "Claims").AddComponent<UIGrid>();
			results.tournamentPrefab = ClaimPanel(prefabs);
			StatViewReplicator stats = resultsObject.AddComponent<StatViewReplicator>();
			stats.statView = Child(resultsObject, "StatView");
			Inspector.Set(results, "statViewReplicator", stats);
			Open(resultsObject, "Close", resultsObject, false);

			GameObject buttons = new GameObject("TournamentButtons");
			Open(buttons, "Tournaments", lobbyObject, true);
			Open(lobbyObject, "Claims", resultsObject, true);
		}

		static TournamentGamePanel GamePanel(GameObject prefabs)
		{
			GameObject go = Child(prefabs, "TournamentGamePanel");
			TournamentGamePanel panel = go.AddComponent<TournamentGamePanel>();
			panel.nameLabel = Label(go, "Name");
			panel.prizeLabel = Label(go, "Prize");
			panel.playersLabel = Label(go, "Players");
			panel.timeLabel = Label(go, "Time");
			panel.machineGrid = Child(go, "Machines").AddComponent<UIGrid>();
			GameObject button = Button(prefabs, "LaunchTournamentButton");
			LaunchTournamentButton launch = Inspector.Serialized(button.AddComponent<LaunchTournamentButton>());
			Inspector.Set(launch, "gameSprite", button.AddComponent<UISprite>());
			Inspector.Set(launch, "shadowSprite", Child(button, "Shadow").AddComponent<UISprite>());
			Inspector.Set(launch, "titleSprite", Child(button, "Title").AddComponent<UISprite>());
			panel.launchButtonPrefab = launch;
			return panel;
		}

		static TournamentClaimPanel ClaimPanel(GameObject prefabs)
		{
			GameObject go = Child(prefabs, "TournamentClaimPanel");
			TournamentClaimPanel panel = go.AddComponent<TournamentClaimPanel>();
			panel.tournamentNameLabel = Label(go, "Name");
			panel.placeLabel = Label(go, "Place");
			panel.prizeAmountLabel = Label(go, "Prize");
			panel.collectButton = Message(go, "Collect", go, "OnCollectButtonClick").GetComponent<Collider>();
			return panel;
		}

		static GameObject Screen(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<UIPanel>();
			go.SetActive(false);
			return go;
		}

		static void Open(GameObject parent, string name, GameObject target, bool state)
		{
			UIButtonActivate activate = Button(parent, name).AddComponent<UIButtonActivate>();
			activate.target = target;
			activate.state = state;
		}

		public static void Game(GameObject cameraObject)
		{
			GameObject go = Child(cameraObject, "BYOCTournament");
			UIBYOCTournamentHandler handler = go.AddComponent<UIBYOCTournamentHandler>();
			handler.statsUI = StatsUI(go);

			GameObject windows = Child(cameraObject, "TournamentWindows");
			windows.AddComponent<ConnectionlessPopupManager>();
			ResultsPopUp(windows);
			LeavePopUp(windows);
		}

		// The standing: the prize pool, the player's place, points and time left, the rows around the player,
		// the prizes by place and the other machines of the tournament.
		static GlobalTournamentStatsUI StatsUI(GameObject parent)
		{
			GameObject go = Child(parent, "TournamentStats");
			GlobalTournamentStatsUI stats = Inspector.Serialized(go.AddComponent<GlobalTournamentStatsUI>());
			stats.hudTweenPos = go.AddComponent<TweenPosition>();
			stats.hudTweenPos.enabled = false;
			stats.prizePoolLabel = Label(go, "PrizePool");
			stats.prizeMetricLabel = Label(go, "PrizeMetric");
			stats.placeLabel = Label(go, "Place");
			stats.placeOrdinal = Ordinal(go, "PlaceOrdinal");
			stats.pointsLabel = Label(go, "Points");
			stats.timeLabel = Label(go, "Time");
			stats.moneyPlaceTooltip = Child(go, "MoneyPlaceTooltip");
			stats.moneyPlaceTooltip.SetActive(false);
			// The thumb menu starts closed (scaled down).
			stats.thumbButton = Child(go, "Thumb");
			stats.thumbButton.transform.localScale = Vector3.zero;
			stats.thumbTweenScale = stats.thumbButton.AddComponent<TweenScale>();
			stats.thumbTweenScale.enabled = false;
			stats.thumbTweenRotation = stats.thumbButton.AddComponent<TweenRotation>();
			stats.thumbTweenRotation.enabled = false;
			for (int i = 0; i < stats.buttonTweenColors.Length; i++)
			{
				stats.buttonTweenColors[i] = Child(stats.thumbButton, "Button" + i).AddComponent<TweenColor>();
				stats.buttonTweenColors[i].enabled = false;
			}
			GameObject rows = Child(go, "Players");
			for (int i = 0; i < stats.players.Length; i++)
			{
				GameObject row = Child(rows, "Player" + i);
				GlobalTournamentUIPlayer player = Inspector.Serialized(row.AddComponent<GlobalTournamentUIPlayer>());
				player.placeLabel = Label(row, "Place");
				player.placeOrdinal = Ordinal(row, "Ordinal");
				player.pointLabel = Label(row, "Points");
				player.nameLabel = Label(row, "Name");
				player.coloredBackground = row.AddComponent<UISprite>();
				stats.players[i] = player;
			}
			GameObject prizes = Child(go, "Prizes");
			for (int i = 0; i < stats.prizeLabels.Length; i++)
			{
				stats.prizeLabels[i] = Label(prizes, "Prize" + i);
			}
			stats.logoTable = Child(go, "Machines").AddComponent<UITable>();
			GameObject prefabs = Child(parent, "Prefabs");
			prefabs.SetActive(false);
			GameObject logo = Child(prefabs, "MachineLogo");
			logo.AddComponent<BoxCollider>();
			InGameLoadLevel load = logo.AddComponent<InGameLoadLevel>();
			load.decal = logo.AddComponent<UISprite>();
			load.titleSprite = Child(logo, "Title").AddComponent<UISprite>();
			stats.gameLogoPrefab = logo;
			return stats;
		}

		// The end of the tournament: the place and the prize to collect (or to raise on the multiplier wheel).
		static void ResultsPopUp(GameObject windows)
		{
			GameObject window = Window(windows, "TournamentResultsPopUp");
			TournamentResultsPopUp popup = window.AddComponent<TournamentResultsPopUp>();
			popup.placeLabel = Label(window, "Place");
			popup.ordinal = Ordinal(window, "Ordinal");
			popup.winGroup = Child(window, "Win");
			popup.amountLabel = Label(popup.winGroup, "Amount");
			popup.perkLabel = Label(window, "Perk");
			popup.btnCollect = Message(popup.winGroup, "Collect", window, "Collect").transform;
			popup.btnIncrease = Message(popup.winGroup, "Increase", window, "Increase");
			Message(window, "Continue", window, "Continue");
		}

		// Leaving a tournament in a paying place: the place, its band and the prize that would be lost.
		static void LeavePopUp(GameObject windows)
		{
			GameObject window = Window(windows, "TournamentLeavePopUp");
			TournamentLeavePopUp popup = window.AddComponent<TournamentLeavePopUp>();
			Inspector.Set(popup, "placeLabel", Label(window, "Place"));
			Inspector.Set(popup, "placeOrdinalLabel", Ordinal(window, "Ordinal"));
			Inspector.Set(popup, "rangePlaceLabel", Label(window, "Range"));
			Inspector.Set(popup, "prizeAmountLabel", Label(window, "Prize"));
			Inspector.Set(popup, "leaveButton", Button(window, "Leave"));
			Message(window, "Stay", window, "CloseWindow");
		}

		static Ordinal Ordinal(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			Ordinal ordinal = go.AddComponent<Ordinal>();
			ordinal.ordinalLabel = go.AddComponent<UILabel>();
			return ordinal;
		}

		static GameObject Message(GameObject parent, string name, GameObject target, string functionName)
		{
			GameObject go = Button(parent, name);
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
			return go;
		}
	}
}
