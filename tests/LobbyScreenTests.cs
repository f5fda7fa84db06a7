/*
 * Drives the lobby the way a player does, through a Session that taps UI paths, reads labels and
 * advances time, then checks visible objects, loaded scenes, saved prefs and logged output. Tests
 * start from ReturningPlayer, which comes from PlayerTests, and each one ends by asserting that
 * Errors() is empty. The static helpers at the end support the tests: Logged captures console
 * output, while Find, Shown and CarouselNodeShowing inspect the live scene graph. State that
 * outlives a session, such as DateTimeCheat.Days and the static bundle dictionary, is reset by the
 * test that changes it.
 */
using Start;
using UnityEngine;
using Xunit;

// The lobby's own screens, reached as a player does from the start.
public class LobbyScreenTests : PlayerTests
{
	// The start's level data has the newest machine come out two days before the start.
	static readonly string newest = ((SlotMachine.MachineType[])System.Enum.GetValues(typeof(SlotMachine.MachineType)))[^1].ToString();

	[Fact]
	public void TheCarouselTurnsBackToTheMachineLastPlayed()
	{
		// Level 4 is used so that Knight is unlocked. Before any machine has been played, carousel
		// node 0 holds ReelsOne.
		Session session = ReturningPlayer(4, 1000, 0);
		Assert.Equal("MachineDisplayRoot_ReelsOne", CarouselNodeShowing(0));
		EnterMachine(session, "Knight");
		// Entering a machine stores its level index in the "levelIndex" pref, and the lobby turns
		// the carousel from that pref.
		Assert.Equal(LevelManager.Instance.GetLevelIndex("Knight"), PlayerPrefs.GetInt("levelIndex"));
		Assert.True(session.Tap("BackToMenu"));
		// Four seconds covers the game-to-menu transition; the other tests use the same wait after
		// BackToMenu.
		session.Wait(4f);

		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.True(CarouselRecycler.Instance().IsReady);
		// After the return, the last-played machine occupies node 0.
		Assert.Equal("MachineDisplayRoot_Knight", CarouselNodeShowing(0));
		// Tumble's expected node is derived from the level count, so adding or removing levels
		// moves this expectation.
		Assert.Equal("MachineDisplayRoot_Tumble", CarouselNodeShowing(LevelManager.Instance.levels.Length - 3));
		EnterMachine(session, "Tumble");
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheTransitionScreenShowsOnEachLoadAndTheMachineInfo()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		// Tapping the Info child opens the stats panel inside the transition UI with an Exit
		// button, and the menu stays loaded.
		Assert.True(session.Tap("MachineDisplayRoot_Stacked/Info"));
		Assert.True(Shown("TransitionUI (instanced)/MenuToGame/MachineStats(Clone)/Exit"));
		Assert.Equal("• Stacks of wilds on the middle reels.", session.Label("MenuToGame/MachineStats(Clone)/Features/Reels"));
		Assert.True(session.Tap("MenuToGame/MachineStats(Clone)/Exit"));
		Assert.False(Shown("TransitionUI (instanced)/MenuToGame"));
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);

		// Tapping the button itself opens the same stats panel, but it shows Loading in place of
		// Exit.
		Assert.True(session.Tap("MachineDisplayRoot_Stacked"));
		Assert.True(Shown("TransitionUI (instanced)/MenuToGame/MachineStats(Clone)/Loading"));
		Assert.False(Shown("TransitionUI (instanced)/MenuToGame/MachineStats(Clone)/Exit"));
		session.Wait(1.5f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.True(session.Tap("BackToMenu"));
		// The game-to-menu label is already shown right after the tap, before the scene change
		// that the wait allows.
		Assert.Equal("Back to the lobby", session.Label("TransitionUI (instanced)/GameToMenu/Label"));
		session.Wait(4f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.False(Shown("TransitionUI (instanced)/GameToMenu"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void MachineButtonsShowTheirStateFromTheLevelData()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		// newest is the last value of the MachineType enum, taken with the index-from-end
		// operator. Session.Label returns null for a label that isn't shown, so the coming-soon
		// date is absent while the NEW! tag is present.
		Assert.Null(session.Label("MachineDisplayRoot_" + newest + "/ComingSoon/ReleaseDate"));
		Assert.Equal("NEW!", session.Label("MachineDisplayRoot_" + newest + "/New/Label"));
		Assert.Null(session.Label("MachineDisplayRoot_ReelsOne/New/Label"));
		Assert.Null(session.Label("MachineDisplayRoot_ReelsOne/Downloading/Label"));
		// FiveStar opens at level 2, so at level 1 its logo is tinted grey at 0.4 on each channel,
		// while the unlocked ReelsOne logo stays white.
		Assert.Equal(new Color(.4f, .4f, .4f), Find<UISprite>("MachineDisplayRoot_FiveStar/Logo").color);
		Assert.Equal(Color.white, Find<UISprite>("MachineDisplayRoot_ReelsOne/Logo").color);
		// The frame colour and the texture come straight from the level definition. Assert.Same
		// requires the very same texture object, not just an equal one.
		Assert.Equal(LevelManager.getLevelDefinition("ReelsOne").buttons, Find<UISprite>("MachineDisplayRoot_ReelsOne/Frame").color);
		Assert.Same(LevelManager.getLevelDefinition("ReelsOne").gameLogo, Find<UITexture>("MachineDisplayRoot_ReelsOne/Texture").mainTexture);

		Assert.True(session.Tap("MachineDisplayRoot_ReelsOne"));
		// On a tap, the button's own logo is hidden and a tweened clone of it appears in the
		// transition panel.
		Assert.False(Shown("MachineDisplayRoot_ReelsOne/Logo"));
		Assert.True(Shown("TransitionUI (instanced)/MenuToGame/MachineStats(Clone)/LogoHolder/Tweened Logo (Panel)(Clone)/Logo(Clone)"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ANewLockedMachineIsLentForTwoDaysAndThenLocksForGood()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		// The trial starts just under two days, at 1 day 23 hours 59 minutes. Only the prefix is
		// checked, so the running seconds don't matter.
		Assert.StartsWith("1 : 23 : 59", session.Label("MachineDisplayRoot_" + newest + "/Trial/Time"));
		session.Wait(3f);
		// After three seconds the minutes may have ticked over, so this check keeps only "1 : 23 :
		// 5".
		Assert.StartsWith("1 : 23 : 5", session.Label("MachineDisplayRoot_" + newest + "/Trial/Time"));
		// The machine is entered once while the trial is still running.
		EnterMachine(session, newest);
		try
		{
			// Three days later the loan is over, and stays over on every later visit to the lobby.
			DateTimeCheat.Days = 3;
			// Two return visits show that the lock holds on every later lobby load, not only on
			// the first.
			for (int visit = 0; visit < 2; visit++)
			{
				Assert.True(session.Tap("BackToMenu"));
				session.Wait(4f);
				Assert.Null(session.Label("MachineDisplayRoot_" + newest + "/Trial/Time"));
				// Tapping the expired machine leaves the menu scene loaded and doesn't open the
				// game.
				Assert.True(session.Tap("MachineDisplayRoot_" + newest));
				session.Wait(1f);
				Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
				// Entering ReelsOne gives the next iteration a game to go back from.
				EnterMachine(session, "ReelsOne");
			}
		}
		finally
		{
			// DateTimeCheat.Days is static, so it is reset even when an assertion fails; otherwise
			// later tests would run three days ahead.
			DateTimeCheat.Days = 0;
		}
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AMachineComingSoonStaysShutAndOneInItsVIPWeekOpensToVIPsOnly()
	{
		// The level data has Werewolf2 come out in ten days and TheFruit in three (the week of VIP early access).
		Session session = ReturningPlayer(70, 1000, 0);
		// The coming-soon label shows the definition's releaseDate string as it is, and no VIP
		// level appears for this machine.
		Assert.Equal(LevelManager.getLevelDefinition("Werewolf2").releaseDate, session.Label("MachineDisplayRoot_Werewolf2/ComingSoon/ReleaseDate"));
		Assert.Null(session.Label("MachineDisplayRoot_Werewolf2/VIPEarlyAccess/VIPLevel"));
		// A coming-soon machine doesn't open its game; the menu stays loaded.
		Assert.True(session.Tap("MachineDisplayRoot_Werewolf2"));
		session.Wait(1f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);

		// During the VIP week the button shows the VIP level required, 3, in place of a release
		// date.
		Assert.Equal("3", session.Label("MachineDisplayRoot_TheFruit/VIPEarlyAccess/VIPLevel"));
		Assert.Null(session.Label("MachineDisplayRoot_TheFruit/ComingSoon/ReleaseDate"));
		Assert.True(session.Tap("MachineDisplayRoot_TheFruit"));
		// A player below that VIP level gets the early-access info window, naming the machine by
		// sprite, instead of the game.
		Assert.True(Shown("Windows/VIPEarlyAccessInfoWindow"));
		Assert.Equal("TheFruit", Find<UISprite>("VIPEarlyAccessInfoWindow/Machine").spriteName);
		Assert.True(session.Tap("VIPEarlyAccessInfoWindow/Close"));
		Assert.False(Shown("Windows/VIPEarlyAccessInfoWindow"));
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);

		// A VIP (level 3: 2,350 VIP points) plays it.
		session = ReturningPlayer(70, 1000, "player_vip_points", 2350);
		// The second session has 2,350 VIP points, which is enough to enter.
		EnterMachine(session, "TheFruit");
		Assert.Equal("", Errors());
	}

	[Fact]
	public void EachMachineButtonShowsTheStarsOfItsBiggestWinAndATapShowsItsCollection()
	{
		// ReelsOne's biggest win, 250, is past two of its thresholds (100, 200, 300 ...); Stacked has none.
		Session session = ReturningPlayer(1, 1000, DalneVexCollectionsManager.PREFS_DalneVexCollectionsData_KEY, "ReelsOne,250");
		// The prefs value is a machine name and its best win, separated by a comma. ConvertAll
		// maps the indices 0 to 2 to the enabled flags of Star0 to Star2.
		Assert.Equal(new bool[] { true, true, false }, System.Array.ConvertAll(new int[] { 0, 1, 2 }, i => Find<UISprite>("MachineDisplayRoot_ReelsOne/DalneVexCollection/Stars/Star" + i).enabled));
		Assert.False(Find<UISprite>("MachineDisplayRoot_Stacked/DalneVexCollection/Stars/Star0").enabled);
		Assert.True(session.Tap("MachineDisplayRoot_ReelsOne/DalneVexCollection/Box"));
		session.Wait(0.5f);
		// The collection window opens over the lobby without a scene change, showing the best win
		// and the machine's display name.
		Assert.Equal("250", session.Label("Windows/DalneVexCollectionInfoWindow/Best"));
		Assert.Equal("Reels One", session.Label("Windows/DalneVexCollectionInfoWindow/Machine"));
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		// Closed, it shows the next box's own machine.
		Assert.True(session.Tap("DalneVexCollectionInfoWindow/Close"));
		// After Close, another box opens the window again, showing that machine's name and the
		// text for no wins.
		Assert.True(session.Tap("MachineDisplayRoot_Stacked/DalneVexCollection/Box"));
		session.Wait(0.5f);
		Assert.Equal("No Collection Wins! Get Spinning!", session.Label("Windows/DalneVexCollectionInfoWindow/Best"));
		Assert.Equal("Stacked", session.Label("Windows/DalneVexCollectionInfoWindow/Machine"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TipsShowInTheLobbyAndTheGameFromTheirSets()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		// A player who has bought nothing: the lobby's tips and those for non-purchasers, never those for purchasers.
		Assert.Null(session.Label("Tips/Tip"));
		Assert.True(session.Tap("TipsButton"));
		string[] lobby = { "Reach a new level to open the next machine.", "Come back often: a free bonus fills up while you are away.", "Visit the store for coin packs." };
		// Contains accepts any tip from the lobby set, so the test doesn't depend on which one is
		// chosen.
		Assert.Contains(session.Label("Tips/Tip"), lobby);
		Assert.Contains(session.Label("Tips/Greeting"), new string[] { "Welcome back!", "Feeling lucky today?", "Ready for a spin?" });

		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("TipsButton"));
		// The game's set differs from the lobby's but shares the store tip.
		string[] game = { "A higher bet brings more experience with every spin.", "Visit the store for coin packs." };
		Assert.Contains(session.Label("Tips/Tip"), game);
		// Both the tip and its display label must come from the game's set.
		Assert.Contains(session.Label("Tips/TipDisplay"), game);
		Assert.True(session.Tap("Tips/Close"));
		Assert.Null(session.Label("Tips/Tip"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AchievementsGoToTheSignInServiceWhichIsNotSignedIn()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		// Logged returns everything written to the console during the tap, so the sign-in refusal
		// can be matched as text.
		string tapped = Logged(() => Assert.True(session.Tap("AchievementsButton")));
		Assert.Contains("Social: sign-in is not available", tapped);
		Assert.DoesNotContain("Social: achievements shown", tapped);

		// The tenth spin unlocks an achievement, which is not reported without a signed-in player.
		EnterMachine(session, "ReelsOne");
		// Ten spins are logged together, and nothing in that log may say "reported".
		string spun = Logged(() =>
		{
			for (int spin = 0; spin < 10; spin++)
			{
				SpinAndWait(session);
			}
		});
		Assert.DoesNotContain("reported", spun);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void FacebookStartsWithTheGameAndItsLoginIsRefused()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		// Right after boot, login is the plugin's available task.
		Assert.Equal(FacebookPlugin.TASK_LOGIN, FacebookPlugin.AvailableTask);
		// The avatar id is recorded so the test can show that the refused login leaves it
		// unchanged.
		int avatar = App.Player.Properties.profile_avatar_id;
		string tapped = Logged(() => Assert.True(session.Tap("ConnectFacebookButton")));
		Assert.Contains("Facebook: login is not available", tapped);
		session.Wait(1f);
		Assert.Equal("Connect to Facebook", session.Label("ConnectFacebookButton/Label"));
		Assert.Equal(FacebookPlugin.TASK_LOGIN, FacebookPlugin.AvailableTask);
		// The user id stays an empty string after the refusal.
		Assert.Equal("", FacebookPlugin.userFbid);
		Assert.Equal(avatar, App.Player.Properties.profile_avatar_id);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheChosenAvatarIsShownAndKept()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		// A returning player starts with avatar_01.
		Assert.Equal("avatar_01", Find<UISprite>("Profile/PlayerIcon").spriteName);
		Assert.True(session.Tap("ProfileButton"));
		session.Wait(0.5f);
		Assert.Equal("$100", session.Label("PlayerCard/Amount1"));
		// Picking avatar_03 stores profile_avatar_id 2, which the check below confirms for this
		// data.
		Assert.True(session.Tap("AvatarSelection/Grid/avatar_03"));
		Assert.Equal("Profile saved", session.Label("Profile/EditProfile/Label"));
		Assert.False(Shown("Profile/AvatarSelection"));
		Assert.Equal("avatar_03", Find<UISprite>("Profile/PlayerIcon").spriteName);
		Assert.Equal(2, App.Player.Properties.profile_avatar_id);

		// Rebooting on the same data folder shows that the choice was saved, not only displayed.
		session = Session.Boot(Application.persistentDataPath, 3);
		Assert.Equal("avatar_03", Find<UISprite>("Profile/PlayerIcon").spriteName);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void MoreGamesListsTheNetworkAndOpensAStorePage()
	{
		// A fresh data folder: the games' icons come from the network's host (start/gamenetwork) once the screen is shown.
		Session session = ReturningPlayer(1, 1000, 0);
		Assert.True(session.Tap("MoreGamesButton"));
		session.Wait(0.5f);
		// Each game by its asset name.
		Assert.Equal(new string[] { "Bingo Nights", "Solitaire Sun", "Poker Harbour" }, System.Array.ConvertAll(new string[] { "bingonights", "solitairesun", "pokerharbour" }, name => session.Label("Grid/" + name + "/Title")));
		Assert.Equal("Install", session.Label("Grid/solitairesun/Install/Label"));
		// An uninstalled game shows Install and no Play label.
		Assert.Null(session.Label("Grid/solitairesun/Play/Label"));

		Assert.True(session.Tap("Grid/solitairesun"));
		Assert.True(session.Tap("Grid/bingonights"));
		// Each tap records one store URL in order, so the solitaire tap comes first and two taps
		// give exactly two entries.
		Assert.Equal(new string[] { "market://details?id=com.example.solitairesun&referrer=utm_source%3Dnetworkbonus", "market://details?id=com.example.bingonights&referrer=utm_source%3Dnetworkbonus" }, EngineHost.Host.OpenedURLs);

		Assert.True(session.Tap("MoreGames_Contents(Clone)/Back"));
		// After Back, the grid's labels are gone.
		Assert.Null(session.Label("Grid/bingonights/Title"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheBackgroundsFollowTheGameAndTheMachine()
	{
		Session session = ReturningPlayer(4, 1000, 0);
		// The slots background is shown in the lobby and stays shown in the game.
		Assert.True(Shown("Background/Background_Slots(Clone)"));
		Assert.NotNull(CameraManager.Instance);
		EnterMachine(session, "ReelsOne");
		Assert.True(Shown("Background/Background_Slots(Clone)"));
		// A machine shows its own background together with GenericBG.
		Assert.True(Shown("MachineBackground/ReelsOne_BG"));
		Assert.True(Shown("MachineBackground/GenericBG"));
		Assert.False(Shown("MachineBackground/Knight_BG"));
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		EnterMachine(session, "Knight");
		// Switching machines swaps the machine-specific background; the previous one is no longer
		// shown.
		Assert.True(Shown("MachineBackground/Knight_BG"));
		Assert.False(Shown("MachineBackground/ReelsOne_BG"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TurningTheScreenSwitchesTheLayoutAndTheButtonPinsLandscape()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		Assert.Equal("Landscape", session.Label("LayoutMarks/Landscape"));
		Assert.Null(session.Label("LayoutMarks/Portrait"));
		// In landscape the scaled root is 720/1080, about 0.667.
		Assert.Equal(Vector3.one * (720f / 1080f), GameObject.Find("LayoutRoot/Scaled").transform.localScale);

		session.Turn();
		Assert.Equal(UISavedLayoutType.Portrait, UISavedLayoutsManager.currentLayoutType);
		Assert.Equal("Portrait", session.Label("LayoutMarks/Portrait"));
		Assert.Null(session.Label("LayoutMarks/Landscape"));
		// In portrait it is 720/1920 = 0.375.
		Assert.Equal(Vector3.one * (720f / 1920f), GameObject.Find("LayoutRoot/Scaled").transform.localScale);
		Assert.True(session.Tap("ProfileButton"));
		session.Wait(0.5f);
		// The avatar grid holds 2 per line in portrait and 3 in landscape.
		Assert.Equal(2, Find<UIGrid>("AvatarSelection/Grid").maxPerLine);

		// The lock button forces landscape and LandscapeLeft even though the screen was turned to
		// portrait.
		Assert.True(session.Tap("LockOrientationButton"));
		Assert.Equal(UISavedLayoutType.Landscape, UISavedLayoutsManager.currentLayoutType);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal("Landscape", session.Label("LayoutMarks/Landscape"));
		Assert.Equal(3, Find<UIGrid>("AvatarSelection/Grid").maxPerLine);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void InvitesOpenTheDevicesContactsPickerWithTheGamesTexts()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		Assert.True(session.Tap("InviteButton"));
		Assert.True(session.Tap("InviteLinkButton"));
		// Only the device's selectContacts calls are kept; each of the two taps makes one such
		// call.
		string[][] picks = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(EngineHost.Host.DeviceCalls, c => c[0] == "selectContacts"));
		Assert.Equal(2, picks.Length);
		// The first call passes its arguments as strings, with the game's name and its invite
		// texts.
		Assert.Equal(new string[] { "selectContacts", "True", "0", "0", "Chips", "", "Come and spin with me in Slots! http://invite.slots.example", "Let's play Slots", "I think you'll like this game: http://invite.slots.example" }, picks[0]);
		// The second pick carries its own message text in argument 6.
		Assert.Equal("I think you'll like this game: http://invite.example", picks[1][6]);
		// The invites go to the device's contact picker, and no URL is opened.
		Assert.Empty(EngineHost.Host.OpenedURLs);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ADownloadOnlyMachineOpensWithTheBundleTheLobbyDownloads()
	{
		// Bundles stay loaded for the process (a static list): forget them, so that this start's lobby downloads Adam & Eve's.
		((System.Collections.IDictionary)typeof(LoadRemoteAsset).GetField("loadedMachines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
		// Level 52 opens Adam & Eve, which is download-only; its button shows "Downloading" until the download is in.
		Session session = ReturningPlayer(52, 1000, 0);
		// Level 52 makes AdamEve reachable, and its definition marks it as download-only.
		Assert.True(LevelManager.getLevelDefinition("AdamEve").downloadOnly);
		// The Downloading badge is already gone, so the lobby's download finished while the
		// session started.
		Assert.False(Shown("MachineDisplayRoot_AdamEve/Downloading"));
		// Its symbols atlas comes from the bundle (without it the game logs "Could not load atlas AdamEve_symbols").
		EnterMachine(session, "AdamEve");
		// A spin draws the machine's symbols, so it needs the atlas from the downloaded bundle.
		SpinAndWait(session);
		Assert.Equal("", Errors());
	}

	// What the game logs while this runs (and keeps it in the test's log).
	static string Logged(System.Action act)
	{
		// The current writer is kept so that it can be put back afterwards.
		System.IO.TextWriter log = System.Console.Out;
		System.IO.StringWriter writer = new System.IO.StringWriter();
		System.Console.SetOut(writer);
		try
		{
			// If act throws, for example on a failed assertion, the finally block still restores
			// the console.
			act();
		}
		finally
		{
			System.Console.SetOut(log);
			// The captured text is copied to the original writer so that it also appears in the
			// test's own output.
			log.Write(writer.ToString());
		}
		return writer.ToString();
	}

	static T Find<T>(string path) where T : Component
	{
		return EngineHost.Host.Find(path).GetComponent<T>();
	}

	static bool Shown(string path)
	{
		// A path that finds nothing counts as not shown.
		GameObject go = EngineHost.Host.Find(path);
		// activeInHierarchy is false when the object or any of its parents is inactive.
		return go != null && go.activeInHierarchy;
	}

	static string CarouselNodeShowing(int node)
	{
		// Node numbers are padded to three digits; node 5, for example, becomes
		// Carousel/node005/Pivot.
		Transform pivot = GameObject.Find("Carousel/node" + node.ToString("000") + "/Pivot").transform;
		// The machine's name is the pivot's first child, or null when the pivot is empty.
		return pivot.childCount > 0 ? pivot.GetChild(0).name : null;
	}
}
