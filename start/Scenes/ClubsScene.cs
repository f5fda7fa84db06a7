// The clubs screen ("ClubsScene"), opened from the lobby's Clubs button: UIClub with its club labels, MVPs, welcome
// bonus and bonus plates, the members' board (UIClubsBoard), the clubs' leaderboards (UIClubCompetitiveRanking), the
// player's profile (UIClubsProfile) and the back button to the lobby. Templates sit under an inactive holder.
using EngineHost;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class ClubsScene
	{
		public const string Name = "ClubsScene";

		public static void Register()
		{
			Host.RegisterScene(Name, Build);
			// The avatars' reference atlas that UIClub loads (blank).
			Host.RegisterPrefab("AvatarAtlas_Reference", () => new GameObject("AvatarAtlas_Reference").AddComponent<UIAtlas>().gameObject);
		}

		// The lobby's Clubs button: shown from the CLUBS level of the FeatureLocker, it opens this scene and shows the
		// player's MVP place and the club's rank once a sync has answered.
		public static void LobbyButton()
		{
			GameObject go = Button(new GameObject("ClubsButton"), "Clubs");
			LoadSceneButton load = go.AddComponent<LoadSceneButton>();
			load.saveLastLoadedScene = true;
			load.sceneName = Name;
			go.AddComponent<FeatureCreeper>().featureName = "CLUBS";
			UIClubButton button = go.AddComponent<UIClubButton>();
			Inspector.Set(button, "mvpLabel", Label(go, "MVP"));
			Inspector.Set(button, "clubLabel", Label(go, "ClubRank"));
			Inspector.Set(button, "RewardsAvailableStuff", Inactive(go, "Rewards"));
			Inspector.Set(button, "NoRewardsAvailableStuff", Inactive(go, "NoRewards"));
			Inspector.Set(button, "NoClubsAvailableStuff", Inactive(go, "NoClubs"));
		}

		// The banner of the club points just earned (ClubScoreNotificationManager), which ClubManager.contribute queues
		// in any scene (the Monolith holds it): what earned them and how many. It closes itself after a few seconds.
		public static void ScoreNotification(GameObject monolith)
		{
			GameObject go = Window(monolith, "ClubScoreNotification");
			go.GetComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Banner;
			ClubScoreNotificationManager notification = go.AddComponent<ClubScoreNotificationManager>();
			Inspector.Set(notification, "clubGainContext", Label(go, "Context"));
			Inspector.Set(notification, "clubPointsAmount", Label(go, "Points"));
			go.AddComponent<DisableSelfTimer>().time = 3f;
		}

		public static void Build()
		{
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			// The window queue (which a scene load clears) and the backgrounds it dims with.
			GameObject windows = new GameObject("Windows");
			ServiceUI.Languages(new GameObject("Localization"));
			OtherWindowsManager windowsManager = windows.AddComponent<OtherWindowsManager>();
			foreach (string background in new string[] { "backgroundFull", "backgroundBanner", "backgroundGame", "backgroundClickStop" })
			{
				GameObject go = Inactive(windows, background);
				go.AddComponent<UIPanel>();
				Inspector.Set(windowsManager, background, go);
			}
			GameObject avatars = new GameObject("AvatarManager");
			avatars.AddComponent<AvatarManager>().avatarAtlas = avatars.AddComponent<UIAtlas>();

			GameObject root = new GameObject("Club");
			UIClub club = Inspector.Serialized(root.AddComponent<UIClub>());
			Inspector.Set(club, "spinnyLoadyScreen", Inactive(root, "Loading"));
			Inspector.Set(club, "couldNotReachNetwork", Inactive(root, "CouldNotReachNetwork"));
			GameObject back = Inactive(root, "Back");
			back.AddComponent<BoxCollider>();
			back.AddComponent<LoadPreviousSceneButton>();
			Inspector.Set(club, "backButton", back);

			GameObject group = Inactive(root, "ClubGroup");
			club.clubGroup = group;
			// The clubs' own music, from when the club shows (the lobby's plays while it loads).
			group.AddComponent<PlayMusic>().loopingMusicTrack = new AudioClip { name = "ClubsMusic" };
			club.clubNameLabel = Label(group, "ClubName");
			club.idLabel = Label(group, "Id");
			club.rankLabel = Label(group, "Rank");
			club.levelLabel = Label(group, "Level");
			club.membersLabel = Label(group, "Members");
			Inspector.Set(club, "clubRankNumber", Label(group, "ClubRank"));
			GameObject xp = Child(group, "Points");
			club.xpLabel = xp.AddComponent<ClubsCountUpLabel>();
			club.xpLabel.uiLabel = xp.AddComponent<UILabel>();
			club.xpStartRangeLabel = Label(group, "PointsFrom");
			club.xpEndRangeLabel = Label(group, "PointsTo");
			GameObject slider = Child(group, "PointsBar");
			slider.AddComponent<UISlider>();
			club.xpSlider = slider.AddComponent<TweenSlider>();
			GameObject mvps = Child(group, "MVPs");
			for (int i = 0; i < club.MVPs.Length; i++)
			{
				club.MVPs[i] = Child(mvps, "MVP" + i).AddComponent<UISprite>();
			}

			club.clubReward = BonusPlate(group, "ClubReward", "CollectBonus");
			club.clubCommendable = BonusPlate(group, "Commendable", "ThankYou").gameObject;
			club.clubCommendation = BonusPlate(group, "Commendation", "ThankYou").gameObject;
			club.nextReward = Inactive(group, "NextReward");
			club.nextRewardPoints = Label(club.nextReward, "Points");
			club.nextRewardTime = Label(club.nextReward, "Time");
			club.nextRewardCredits = Label(club.nextReward, "Credits");

			GameObject welcome = Inactive(group, "WelcomeBonus");
			Inspector.Set(club, "welcomeBonusPlate", welcome);
			Inspector.Set(club, "welcomeBonusAmountLabel", Label(welcome, "Amount"));
			Message(welcome, "Collect", root, "welcomeBonusCollect");
			Inspector.Set(club, "earnClubPointsWelcomeTip", Inactive(group, "EarnClubPointsTip"));

			club.profileWindw = Profile(group);
			GameObject plate = Board(group, prefabs);
			Ranking(group, prefabs);
			DailyReport(group, plate);
		}

		// The report of a new club day: shown with the club (UIClubsDailyReport's OnEnable) when the sync that opened it
		// began a new day for a player who has been to the clubs: the club's name, rank and points and its members.
		static void DailyReport(GameObject group, GameObject plate)
		{
			GameObject go = Child(group, "DailyReport");
			UIClubsDailyReport report = go.AddComponent<UIClubsDailyReport>();
			report.clubsReportPopup = go;
			report.mainScreen = Inactive(go, "Report");
			report.clubName = Label(report.mainScreen, "Name");
			report.clubRank = Label(report.mainScreen, "Rank");
			report.clubPoints = Label(report.mainScreen, "Points");
			report.Grid = Child(report.mainScreen, "Members").AddComponent<UIGrid>();
			report.clubPlate = plate;
			report.avatarAtlas = GameColorTheme.currentGameColorTheme.avatarsAtlas;
			UIButtonActivate close = Button(report.mainScreen, "Close").AddComponent<UIButtonActivate>();
			close.target = report.mainScreen;
			close.state = false;
		}

		// The members of the club, ranked by their points this period (hourly, daily or weekly).
		static GameObject Board(GameObject group, GameObject prefabs)
		{
			GameObject go = Child(group, "Board");
			UIClubsBoard board = go.AddComponent<UIClubsBoard>();
			board.Grid = Child(go, "Members").AddComponent<UIGrid>();
			board.timeLeft = Label(go, "TimeLeft");
			board.hourlyOverlay = Tab(go, "Hourly", "PressHourly");
			board.dailyOverlay = Tab(go, "Daily", "PressDaily");
			board.weeklyOverlay = Tab(go, "Weekly", "PressWeekly");
			Inspector.Set(board, "playerRank", Label(go, "PlayerRank"));
			Inspector.Set(board, "playerAvatarSprite", Child(go, "PlayerAvatar").AddComponent<UISprite>());

			GameObject plateObject = Child(prefabs, "ClubPlate");
			UIClubPlate plate = plateObject.AddComponent<UIClubPlate>();
			plate.clubRank = Label(plateObject, "Rank");
			plate.clubName = Label(plateObject, "Name");
			plate.clubContribution = Label(plateObject, "Points");
			plate.vipLevel = Label(plateObject, "VIP");
			plate.avatarSprite = Child(plateObject, "Avatar").AddComponent<UISprite>();
			board.clubPlate = plateObject;
			return plateObject;
		}

		// A tab of the board: its button (with its label) and the overlay that dims it while another tab is chosen.
		static GameObject Tab(GameObject board, string name, string functionName)
		{
			GameObject button = Message(board, name, board, functionName);
			Label(button, "Label").text = name;
			return Child(button, "Overlay");
		}

		// The clubs' leaderboards: the top three, the clubs around the player's and the top ten.
		static void Ranking(GameObject group, GameObject prefabs)
		{
			GameObject holder = Child(group, "Leaderboards");
			GameObject go = Child(holder, "Ranking");
			UIClubCompetitiveRanking ranking = go.AddComponent<UIClubCompetitiveRanking>();
			Inspector.Set(ranking, "TopThreeGrid", Child(go, "TopThree").AddComponent<UITable>());
			Inspector.Set(ranking, "YourRankGrid", Child(go, "YourRank").AddComponent<UITable>());
			Inspector.Set(ranking, "TopTenGrid", Child(go, "TopTen").AddComponent<UITable>());
			Inspector.Set(ranking, "childTween", Inactive(go, "Shown"));

			GameObject plateObject = Child(prefabs, "ClubRankPlate");
			UIClubRankPlate plate = plateObject.AddComponent<UIClubRankPlate>();
			Inspector.Set(plate, "rankLabel", Label(plateObject, "Rank"));
			Inspector.Set(plate, "nameLabel", Label(plateObject, "Name"));
			Inspector.Set(plate, "pointsLabel", Label(plateObject, "Points"));
			Inspector.Set(plate, "prizePointsLabel", Label(plateObject, "Prize"));
			Inspector.Set(plate, "bgSprite", plateObject.AddComponent<UISprite>());
			Inspector.Set(ranking, "ClubRankPlatePrefab", plateObject);
		}

		// The player's profile: the name, renamed through the edit button's input.
		static GameObject Profile(GameObject group)
		{
			GameObject go = Inactive(group, "Profile");
			UIClubsProfile profile = go.AddComponent<UIClubsProfile>();
			profile.playerAvatar = Child(go, "Avatar").AddComponent<UISprite>();
			profile.nameLabel = Label(go, "Name");
			profile.totalEarnedLabel = Label(go, "TotalEarned");
			// The edit button's caption comes first, then the input's text.
			GameObject edit = Message(go, "Edit", go, "OnEditButton");
			Child(edit, "Background").AddComponent<UISlicedSprite>();
			Label(edit, "Caption");
			profile.editButton = edit.AddComponent<UIInput>();
			profile.editButton.label = Label(edit, "Input");
			UIButtonActivate close = Button(go, "Close").AddComponent<UIButtonActivate>();
			close.target = go;
			close.state = false;
			return go;
		}

		static ClubBonusPlate BonusPlate(GameObject parent, string name, string functionName)
		{
			GameObject go = Inactive(parent, name);
			ClubBonusPlate plate = go.AddComponent<ClubBonusPlate>();
			plate.nameLabel = Label(go, "Name");
			plate.amountLabel = Label(go, "Amount");
			plate.avatarSprite = Child(go, "Avatar").AddComponent<UISprite>();
			Message(go, "Collect", go, functionName);
			return plate;
		}

		static GameObject Message(GameObject parent, string name, GameObject target, string functionName)
		{
			GameObject go = Button(parent, name);
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
			return go;
		}

		static GameObject Button(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<BoxCollider>();
			return go;
		}

		static GameObject Inactive(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.SetActive(false);
			return go;
		}
	}
}
