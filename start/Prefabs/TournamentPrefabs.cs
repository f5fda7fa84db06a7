// The tournament parts of the lobby and the slots game: in the lobby, the tournament lobby (a panel per BYOC
// tournament with a launch button per machine), the claims of finished tournaments and the classic tournaments with
// their history; in the game, the BYOC tournament of the machine (its handler, the standing HUD and the results and
// leave popups) and the classic tournament's HUD and win window. The BYOCTournamentManager itself lives in the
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
			Classic(buttons, prefabs);
		}

		// The classic tournaments: a plate per tournament of the game's list (data/tournaments), the details of the one
		// tapped with its Play button, and the history of those played. Back from a tournament, the button opens the
		// plates again.
		static void Classic(GameObject buttons, GameObject prefabs)
		{
			GameObject panelObject = Screen("TournamentPanel");
			TournamentPanel panel = panelObject.AddComponent<TournamentPanel>();
			GameObject scroll = Child(panelObject, "Scroll");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIDraggablePanel>();
			GameObject plates = Child(scroll, "Plates");
			panel.grid = plates.AddComponent<UIGrid>();
			panel.centerOnTarget = plates.AddComponent<UICenterOnTarget>();
			panel.platePrefab = Plate(prefabs);
			panel.detailWindow = Details(panelObject);
			Open(panelObject, "Close", panelObject, false);

			GameObject historyObject = Screen("TournamentHistory");
			TournamentHistory history = historyObject.AddComponent<TournamentHistory>();
			history.grid = Child(historyObject, "Plates").AddComponent<UIGrid>();
			GameObject plate = Child(prefabs, "HistoryPlate");
			HistoryPlate historyPlate = plate.AddComponent<HistoryPlate>();
			historyPlate.nameLabel = Label(plate, "Name");
			historyPlate.dateLabel = Label(plate, "Date");
			historyPlate.rankLabel = Label(plate, "Rank");
			historyPlate.payoutLabel = Label(plate, "Payout");
			historyPlate.expLabel = Label(plate, "Experience");
			history.historyPrefab = plate;
			Open(historyObject, "Close", historyObject, false);
			Open(panelObject, "History", historyObject, true);

			Open(buttons, "ClassicTournaments", panelObject, true).gameObject.AddComponent<PressIfReturningFromTournament>();
		}

		// A tournament's plate: its machine's icon, prize pool, buy-in and players; a tip when it can't be played.
		static GameObject Plate(GameObject prefabs)
		{
			GameObject go = Child(prefabs, "TournamentPlate");
			go.AddComponent<BoxCollider>();
			TournamentPlate plate = go.AddComponent<TournamentPlate>();
			plate.iconSprite = Child(go, "Icon").AddComponent<UISprite>();
			plate.iconTexture = Child(go, "Logo").AddComponent<UITexture>();
			plate.totalPrizeLabel = Label(go, "Prize");
			plate.playersLabel = Label(go, "Players");
			plate.buyInGroup = Child(go, "BuyIn");
			plate.buyInLabel = Label(plate.buyInGroup, "Amount");
			plate.freeFirstTime = Child(go, "Free");
			plate.tip = Child(go, "Tip");
			plate.tipSprite = plate.tip.AddComponent<UISprite>();
			plate.tipLabel = Label(plate.tip, "Text");
			return go;
		}

		// The chosen tournament: name, buy-in, players, the credits and experience of the first four places, and Play.
		static TournamentDetails Details(GameObject panel)
		{
			GameObject go = Child(panel, "TournamentDetails");
			go.SetActive(false);
			TournamentDetails details = go.AddComponent<TournamentDetails>();
			details.tournamentPanelUI = panel;
			details.spriteIcon = Child(go, "Icon").AddComponent<UISprite>();
			details.nameLabel = Label(go, "Name");
			details.buyinLabel = Label(go, "BuyIn");
			details.playersLabel = Label(go, "Players");
			for (int i = 0; i < details.creditLabels.Length; i++)
			{
				details.creditLabels[i] = Label(go, "Credits" + i);
				details.xpLabels[i] = Label(go, "Experience" + i);
			}
			details.buttonCollider = Message(go, "Play", go, "PlayTournament").GetComponent<Collider>();
			Open(go, "Close", go, false);
			return details;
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

		static UIButtonActivate Open(GameObject parent, string name, GameObject target, bool state)
		{
			UIButtonActivate activate = Button(parent, name).AddComponent<UIButtonActivate>();
			activate.target = target;
			activate.state = state;
			return activate;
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
			ClassicGame(cameraObject, windows);
		}

		// A classic tournament in the game (Game.tournamentMode): its HUD of the leading players, the player's place,
		// points and spins played, shown in place of the bet controls; at its end the win window with the place, credits
		// and experience, whose Collect leaves for the lobby.
		static void ClassicGame(GameObject cameraObject, GameObject windows)
		{
			GameObject go = Child(cameraObject, "TournamentManager");
			TournamentManager manager = go.AddComponent<TournamentManager>();
			GameObject hud = Child(go, "TournamentHUD");
			hud.SetActive(false);
			TournamentHUD board = hud.AddComponent<TournamentHUD>();
			board.placeLabel = Label(hud, "Place");
			board.placeOrdinal = Ordinal(hud, "PlaceOrdinal");
			board.chipsLabel = Label(hud, "Points");
			board.handsLabel = Label(hud, "Spins");
			board.grid = Child(hud, "Players").AddComponent<UIGrid>();
			GameObject prefabs = Child(go, "Prefabs");
			prefabs.SetActive(false);
			GameObject holder = Child(prefabs, "TournamentPlayer");
			TournamentPlayerHolder player = holder.AddComponent<TournamentPlayerHolder>();
			player.slotNumber = Label(holder, "Slot");
			player.nameLabel = Label(holder, "Name");
			player.scoreLabel = Label(holder, "Score");
			player.glowTween = holder.AddComponent<TweenAlpha>();
			player.glowTween.enabled = false;
			player.mainPlayerGlow = Child(holder, "Glow");
			board.holderPrefab = holder;
			manager.tournamentHUD = hud;
			Transform controls = cameraObject.transform.Find("GameControlUI");
			manager.otherUI = new GameObject[] { controls.Find("BetPlus").gameObject, controls.Find("BetMinus").gameObject, controls.Find("BetList").gameObject, controls.Find("MaxBet").gameObject, controls.Find("Lines").gameObject };

			GameObject window = Window(windows, "TournamentWin");
			TournamentWin win = window.AddComponent<TournamentWin>();
			win.icon = Child(window, "Icon").AddComponent<UISprite>();
			win.placeLabel = Label(window, "Place");
			win.ordinalLabel = Ordinal(window, "Ordinal");
			win.winningsLabel = Label(window, "Credits");
			win.expLabel = Label(window, "Experience");
			Message(window, "Collect", window, "ExitTournament");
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
