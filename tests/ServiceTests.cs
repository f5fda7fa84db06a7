using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EngineHost;
using pririto.plugins;
using Start;
using UnityEngine;
using Xunit;

// The game's services as a player reaches them: sound and music, the settings window, languages, help and support,
// full-screen help, the tutorial, prompts, deeplinks, rating, notifications, quit and back, saving progress, analytics.
public class ServiceTests : PlayerTests
{
	static string Song()
	{
		return SoundManager.GetCurrentSong() == null ? null : SoundManager.GetCurrentSong().name;
	}

	static string LastSound()
	{
		return SoundManager.Instance.lastSFX == null ? null : SoundManager.Instance.lastSFX.name;
	}

	static bool Active(string path)
	{
		GameObject go = Host.Find(path);
		return go != null && go.activeInHierarchy;
	}

	// A player of this level (with some experience) in the lobby, in this data folder.
	static Session Player(string data, int level)
	{
		Session.Boot(data, 3);
		PlayerPrefs.SetInt("player_level", level);
		PlayerPrefs.SetString("player_experience", "10");
		// A player from before this version: the what's-new popup (which a first-level player skips) is unseen.
		PlayerPrefs.DeleteKey("popupSeen1");
		Session session = Session.Boot(data, 3);
		session.Wait(1f);
		return session;
	}

	// The server's knobs as the game keeps them (config_files/knobs.txt).
	static string Knobs(string json)
	{
		string data = StartTests.NewDataFolder();
		Directory.CreateDirectory(Path.Combine(data, "config_files"));
		File.WriteAllText(Path.Combine(data, "config_files", "knobs.txt"), json);
		return data;
	}

	[Fact]
	public void MusicFollowsTheSceneAndTheSoundSwitchIsKept()
	{
		string data = StartTests.NewDataFolder();
		Session session = Session.Boot(data, 3);
		// A new player's lobby opens the day's bonus wheel first; it is closed.
		Assert.True(session.Tap("BonusWheelWindow/Close"));
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<SlotsSounds>());
		Assert.Equal("MainMenuMusic", Song());
		Assert.True(session.Tap("MachineDisplayRoot_FiveStar"));
		Assert.Equal("MachineLocked", LastSound());
		Assert.True(session.Tap("SettingsButton"));
		Assert.Equal("PopupOpen", LastSound());

		Assert.True(session.Tap("Settings/Sound/On"));
		Assert.Equal(0, PlayerPrefs.GetInt("AudioPlaybackEnabled", 1));
		Assert.True(SoundManager.Instance.musicMuted);
		SoundManager.Instance.lastSFX = null;
		Assert.True(session.Tap("Settings/Close"));
		Assert.Null(LastSound());
		EnterMachine(session, "ReelsOne");
		Assert.Equal("ReelsOneMusic", Song());

		session = Session.Boot(data, 3);
		Assert.Equal(0f, SoundManager.Instance.volume);
		Assert.Equal(0f, NGUITools.soundVolume);
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(Active("Settings/Sound/Off"));
		Assert.True(session.Tap("Settings/Sound/Off"));
		Assert.Equal(1f, NGUITools.soundVolume);
		Assert.False(SoundManager.Instance.musicMuted);
		Assert.True(session.Tap("Settings/Close"));
		Assert.Equal("PopupClose", LastSound());
		Assert.Equal("", Errors());
	}

	// The line of `show` that starts so (the song, the sounds), or null.
	static string ShownLine(Session session, string start)
	{
		return session.Show().Split('\n').FirstOrDefault(line => line.StartsWith(start));
	}

	[Fact]
	public void ShowListsTheSongOfTheSceneAndTheSoundsOfAWindowAndASpin()
	{
		Session session = Session.Boot(StartTests.NewDataFolder(), 3);
		// The day's bonus wheel opened with its sound.
		string shown = session.Show();
		Assert.Contains("music MainMenuMusic", shown);
		Assert.Contains("BonusWheelOpen", shown);
		Assert.True(session.Tap("BonusWheelWindow/Close"));
		EnterMachine(session, "ReelsOne");
		Assert.Equal("music ReelsOneMusic", ShownLine(session, "music "));

		// Only what started since the last show: the five reels' stops.
		SpinAndWait(session);
		string sounds = ShownLine(session, "sounds ");
		Assert.StartsWith("sounds ReelStop, ReelStop, ReelStop, ReelStop, ReelStop", sounds);
		Assert.DoesNotContain("BonusWheelOpen", sounds);
		Assert.Null(ShownLine(session, "sounds "));
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		Assert.Equal("music MainMenuMusic", ShownLine(session, "music "));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void SettingsTogglesChangeAndKeepTheirState()
	{
		string data = StartTests.NewDataFolder();
		Session session = Session.Boot(data, 3);
		// A new player's lobby opens the day's bonus wheel first; it is closed.
		Assert.True(session.Tap("BonusWheelWindow/Close"));
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(Active("Settings/Notifications/On"));
		Assert.True(session.Tap("Settings/Notifications/On"));
		Assert.True(Active("Settings/Notifications/Off"));
		Assert.Equal((int)NotificationStatus.OFF, PlayerPrefs.GetInt("player_notification_" + (int)NotificationType.DAILY_REMINDER));
		Assert.Contains(Host.DeviceCalls, c => c[0] == "disableNotifications");

		bool highRoller = HighRollerManager.isEnabled;
		Assert.True(session.Tap("Settings/HighRoller"));
		session.Wait(0.1f);
		Assert.NotEqual(highRoller, HighRollerManager.isEnabled);
		Assert.Equal(HighRollerManager.isEnabled, Active("Settings/HighRoller/Enabled"));
		Assert.Equal(!HighRollerManager.isEnabled, Active("Settings/HighRoller/Disabled"));
		Assert.True(session.Tap("Settings/Close"));

		session = Session.Boot(data, 3);
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(Active("Settings/Notifications/Off"));
		Assert.NotEqual(highRoller, HighRollerManager.isEnabled);
		Assert.True(session.Tap("Settings/HighRoller"));
		Assert.Equal(highRoller, HighRollerManager.isEnabled);
		Assert.True(session.Tap("Settings/Notifications/Off"));
		Assert.True(LocalNotificationsPlugin.AllOn());
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AChosenLanguageRelabelsTheScreensAndIsKept()
	{
		string data = StartTests.NewDataFolder();
		Session session = Session.Boot(data, 3);
		// A new player's lobby opens the day's bonus wheel first; it is closed.
		Assert.True(session.Tap("BonusWheelWindow/Close"));
		Assert.Equal("Settings", session.Label("SettingsButton/Label"));
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(session.Tap("Settings/Language"));
		Assert.Equal(new[] { "English", "Deutsch" }, new[] { session.Label("Languages/Grid/English/Label"), session.Label("Languages/Grid/Deutsch/Label") });
		Assert.True(session.Tap("Languages/Grid/Deutsch"));
		session.Wait(0.5f);
		Assert.False(Active("Languages"));
		Assert.Equal("Deutsch", Localization.instance.currentLanguage);
		Assert.Equal("Ton", session.Label("Settings/Sound/Label"));
		Assert.Equal("Einstellungen", session.Label("SettingsButton/Label"));
		// A key the language files don't hold falls back.
		Assert.Equal("Spin", Localization.Localize("SpinButtonText", "Spin"));

		session = Session.Boot(data, 3);
		Assert.Equal("Einstellungen", session.Label("SettingsButton/Label"));
		EnterMachine(session, "ReelsOne");
		Assert.Equal("Einstellungen", session.Label("SettingsButton/Label"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheLabelsThatNameTheGameTheCurrencyOrTheSupportAddressFollowALanguageChange()
	{
		Session session = Session.Boot(StartTests.NewDataFolder(), 3);
		Assert.True(session.Tap("BonusWheelWindow/Close"));
		Assert.True(session.Tap("SettingsButton"));
		session.Wait(0.5f);
		Assert.Equal("SETTINGS", session.Label("Settings/Title"));
		Assert.Equal("Questions? Write to us at [cc99ff]support@slots.example[-]", session.Label("Settings/Contact"));
		Assert.True(session.Tap("Settings/Language"));
		Assert.Equal("Choose one of 2 languages", session.Label("Languages/Title"));
		Assert.True(session.Tap("Languages/Grid/Deutsch"));
		session.Wait(0.5f);
		Assert.Equal("EINSTELLUNGEN", session.Label("Settings/Title"));
		Assert.Equal("Fragen? Schreib uns an [cc99ff]support@slots.example[-]", session.Label("Settings/Contact"));
		Assert.True(session.Tap("Settings/Language"));
		Assert.Equal("Wähle eine von 2 Sprachen", session.Label("Languages/Title"));
		Assert.True(session.Tap("Languages/Grid/Deutsch"));
		Assert.True(session.Tap("Settings/Close"));

		Assert.True(session.Tap("QuitButton"));
		session.Wait(0.5f);
		Assert.Equal("Willst du Slots wirklich beenden?", session.Label("QuitConfirmPopup/Message"));
		Assert.Equal("Deine Coins bleiben für deinen nächsten Besuch gespeichert.", session.Label("QuitConfirmPopup/Note"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void HelpAndSupportOpenTheDeskAndAMailToSupport()
	{
		Session session = ReturningPlayer(3, 600, 0);
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(session.Tap("Settings/FAQ"));
		Assert.Contains("HelpshiftPlugin.ShowFAQs()", Logged());
		Assert.True(session.Tap("Settings/Support"));
		Assert.Contains("HelpshiftPlugin.ShowSupport()", Logged());
		Assert.True(session.Tap("Settings/Email"));
		string mail = Host.OpenedURLs.Last();
		Assert.StartsWith("mailto:support@slots.example?subject=%5BSlots%5D%20Leave%20Feedback", mail);
		Assert.Contains(WWW.EscapeURL("Support ID: " + App.Player.support), mail.Replace("%20", "+"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void FullScreenShowsTheHelpAndHidesTheControlsButNotDuringAutoSpin()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		session.Wait(3.5f);
		Assert.True(Active("Services/SpinHelp"));
		SpinAndWait(session);
		Assert.False(Active("Services/SpinHelp"));

		Transform controls = Host.Find("Camera/GameControlUI").transform;
		Assert.True(session.Tap("FullScreenButton"));
		session.Wait(1f);
		Assert.True(FullScreenManager.isFullScreenView);
		Assert.True(Active("Help/HelpContents(Clone)/Title"));
		Assert.Equal(-720f, controls.localPosition.y);
		Assert.False(Active("LinesRoot"));
		Assert.Equal(new Vector3(10f, -65f, 5f), Host.Find("ReelsBorder").transform.localPosition);

		Assert.True(session.Tap("FullScreenButton"));
		session.Wait(1f);
		Assert.False(FullScreenManager.isFullScreenView);
		Assert.False(Active("Help/HelpContents(Clone)"));
		Assert.Equal(0f, controls.localPosition.y);
		Assert.True(Active("LinesRoot"));
		Assert.Equal(new Vector3(10f, 40f, 5f), Host.Find("ReelsBorder").transform.localPosition);

		Assert.True(session.Tap("AutoSpin"));
		Assert.True(session.Tap("FullScreenButton"));
		Assert.False(FullScreenManager.isFullScreenView);
		Assert.True(session.Tap("AutoSpin"));
		WaitForSpinEnd(session);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AForcedUpdatePromptCannotBeClosed()
	{
		string data = Knobs("{\"update_prompt\": {\"version\": \"2.0\", \"min_version\": \"1.5\", \"android_url\": \"market://details?id=slots\"}}");
		Session session = Player(data, 3);
		Assert.True(Active("Prompts/UpdateAppPrompt"));
		Assert.Equal("A new version is available!", session.Label("UpdateAppPrompt/Message"));
		Assert.False(Active("UpdateAppPrompt/Close"));
		Assert.True(session.Tap("UpdateAppPrompt/Update"));
		Assert.Equal("market://details?id=slots", Host.OpenedURLs.Last());
		Assert.True(Active("Prompts/UpdateAppPrompt"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void NewsAndWhatsNewShowOnceAndTheSettingsWaitForThem()
	{
		string data = Knobs("{\"news_flash\": {\"message\": \"Double XP weekend!\", \"expiration\": \"" + DateTime.UtcNow.AddDays(1).ToString("o") + "\"}}");
		Session session = Player(data, 3);
		Assert.Equal("Double XP weekend!", session.Label("ErrorPopup/Message"));
		Assert.True(Active("Windows/WhatsNew"));
		Assert.True(session.Tap("SettingsButton"));
		Assert.False(Active("Windows/Settings"));
		Assert.True(session.Tap("ErrorPopup/Continue"));
		Assert.True(session.Tap("WhatsNew/Dismiss"));
		Assert.Equal(1, PlayerPrefs.GetInt("popupSeen1"));
		session.Wait(0.5f);
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(Active("Windows/Settings"));

		// Read in an earlier run: the hash that run kept stands for the same message.
		App.Player.PLAYER_STATS["new_flash_hash"] = -1729825564m;
		App.Player.SaveState();
		session = Session.Boot(data, 3);
		session.Wait(1f);
		Assert.False(Active("ErrorPopup"));
		Assert.False(Active("Windows/WhatsNew"));
		Assert.Equal("", Errors());
	}

	// The local notifications posted to the device (type, title, message, seconds from now, ...).
	static string[][] Posted()
	{
		return Host.DeviceCalls.Where(c => c[0] == "postNotification").ToArray();
	}

	[Fact]
	public void DailyRemindersArePostedOnceADayOutsideTheNightUnlessSwitchedOff()
	{
		string data = StartTests.NewDataFolder();
		Session session = Session.Boot(data, 3);
		// A new player's bonus wheel resets at once and schedules its own bonus reminders (and the VIP Friday gift its
		// weekly one).
		int wheel = Posted().Length;
		Assert.All(Posted(), p => Assert.Contains(p[1], new[] { ((int)NotificationType.BONUS_CREDITS).ToString(), ((int)NotificationType.HAPPY_HOUR).ToString() }));
		Host.Pause(true);
		string[][] posted = Posted().Skip(wheel).ToArray();
		// The daily reminders, and the releases of the two machines still to come (start/Prefabs/LevelManagerPrefab.cs).
		Assert.Equal(22, posted.Length);
		foreach (string[] post in posted)
		{
			Assert.Equal(((int)NotificationType.DAILY_REMINDER).ToString(), post[1]);
			DateTime fires = DateTime.Now.AddSeconds(int.Parse(post[4]));
			Assert.InRange(fires.Hour, 8, 21);
			Assert.InRange((fires - DateTime.Now).TotalDays, 1, 22);
		}

		// Asked for tonight at 23:15, a reminder comes at 08:15 the next morning.
		DateTime night = DateTime.Today.AddHours(23.25);
		LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, night.ToUniversalTime());
		string[] bonus = Posted().Last();
		Assert.Equal(((int)NotificationType.BONUS_CREDITS).ToString(), bonus[1]);
		Assert.InRange((DateTime.Now.AddSeconds(int.Parse(bonus[4])) - DateTime.Today.AddDays(1).AddHours(8.25)).TotalSeconds, -5, 5);

		session = Session.Boot(data, 3);
		Host.Pause(true);
		Assert.Empty(Posted());
		Host.Pause(false);
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(session.Tap("Settings/Notifications/On"));
		LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddHours(1));
		Assert.Empty(Posted());
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AMachineCanBeAddedToTheCalendarUntilItsButtonIsHidden()
	{
		Session session = ReturningPlayer(2, 600, 0);
		Assert.True(session.Tap("MachineDisplayRoot_Knight/AddToCalendar"));
		Assert.Contains("IntentPlugin.showCalendar(Knight)", Logged());
		AddToCalendarManager.HideCalendar("Knight");
		Assert.False(Active("MachineDisplayRoot_Knight/AddToCalendar"));
		Assert.True(Active("MachineDisplayRoot_Pyramid/AddToCalendar"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheBackKeyLeavesTheMachineAndAsksBeforeQuitting()
	{
		Session session = ReturningPlayer(2, 600, 0);
		EnterMachine(session, "ReelsOne");
		session.Key("Escape");
		session.Wait(3f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);

		session.Key("Escape");
		session.Wait(0.2f);
		Assert.True(Active("Windows/QuitConfirmPopup"));
		Assert.True(session.Tap("QuitConfirmPopup/Cancel"));
		Assert.False(Active("Windows/QuitConfirmPopup"));
		Assert.False(Host.HasQuit);
		Assert.True(session.Tap("QuitButton"));
		Assert.True(session.Tap("QuitConfirmPopup/Quit"));
		Assert.True(Host.HasQuit);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void NoDebugToolShowsOnThisDevice()
	{
		Session session = ReturningPlayer(2, 600, 0);
		Assert.False(AllowedDevices.CompanyDevice());
		Assert.Null(Host.Find("Debug/DebugTweakPanelInstantiator"));
		Assert.False(Active("Debug/DebugGameTriggerBox"));
		Assert.False(Active("Debug/DebugGameSwipeGesture"));
		EnterMachine(session, "ReelsOne");
		Assert.Null(Host.Find("Debug/DebugTweakPanelInstantiator"));
		Assert.False(Active("Debug/DebugGameTriggerBox"));
		Assert.Equal("", Errors());
	}

	// Types the support id and link code into the restore popup and sends them.
	static void Restore(Session session, string support, string linkCode)
	{
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(session.Tap("Settings/RestoreProgress"));
		Assert.True(session.Tap("RestoreProgressPopUp/SupportId"));
		session.Type(support);
		session.Key("Return");
		Assert.True(session.Tap("RestoreProgressPopUp/LinkCode"));
		session.Type(linkCode);
		session.Key("Return");
		Assert.True(session.Tap("RestoreProgressPopUp/Send"));
		session.Wait(1f);
	}

	[Fact]
	public void ProgressSavedUnderTheSupportIdAndLinkCodeIsRestoredOnAnotherDevice()
	{
		// The starts share a server folder: each start's game server reads what the earlier ones left there.
		string server = StartTests.NewDataFolder();
		Session session = ReturningPlayer(5, 4321, 0, 3, server);
		// The player has collected the network bonus (as its window does).
		MoreGamesBonusManager.CanCollect = false;
		DateTime collected = App.Player.Properties.last_more_games_bonus;
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(session.Tap("Settings/SaveProgress"));
		session.Wait(1f);
		string support = App.Player.support;
		string linkCode = App.Player.linkCode;
		Assert.Equal("Support ID: " + support + "\nLink code: " + linkCode, session.Label("SaveProgressPopUp/Info"));
		Assert.True(session.Tap("SaveProgressPopUp/Send"));
		Assert.Equal("mailto:?subject=My%20Slots%20progress&body=" + WWW.EscapeURL("Support ID: " + support + "\nLink code: " + linkCode).Replace("+", "%20"), Host.OpenedURLs.Last());
		Assert.True(session.Tap("SaveProgressPopUp/Close"));

		// Another device (another data folder): its new player is not known to the server until the restore popup first sends it.
		session = Session.Boot(StartTests.NewDataFolder(), 3, server);
		Assert.True(session.Tap("BonusWheelWindow/Close"));
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(session.Tap("Settings/RestoreProgress"));
		session.Wait(1f);
		Assert.Equal("Connection failed", session.Label("ErrorPopup/Title"));
		Assert.True(session.Tap("ErrorPopup/Continue"));
		Restore(session, support.Replace("-", ""), linkCode);
		Assert.Equal("Invalid Support Id, add dashes eg. 1234-5678-9100", session.Label("RestoreProgressPopUp/Error"));
		Assert.True(session.Tap("RestoreProgressPopUp/Close"));
		Restore(session, support, "x" + linkCode);
		Assert.Equal("Restore failed", session.Label("ErrorPopup/Title"));
		Assert.Equal(1, App.Player.level);
		Assert.True(session.Tap("ErrorPopup/Continue"));

		Restore(session, support, linkCode);
		Assert.Equal(5, App.Player.level);
		Assert.Equal(4321m, App.Player.credits);
		Assert.Equal(collected.ToString(), App.Player.Properties.last_more_games_bonus.ToString());
		Assert.True(Active("Windows/SuccessProgressPopup"));
		Assert.True(session.Tap("SuccessProgressPopup/OK"));
		session.Wait(0.5f);
		Assert.StartsWith("Support ID: " + support, session.Label("SaveProgressPopUp/Info"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheRatingPromptAsksFromLevelEightEveryThreeDaysAndPaysForFeedback()
	{
		Session session = ReturningPlayer(7, 600, 0);
		Assert.False(RatingsFlow.CanShowRatingPrompt);
		session = ReturningPlayer(8, 600, 0);
		EnterMachine(session, "ReelsOne");
		Assert.True(RatingsFlow.CanShowRatingPrompt);
		// As the big-win window does when it closes.
		ConnectionlessPopupManager.EnableWindow<RatingsFlow>(2, true);
		session.Wait(0.5f);
		Assert.True(Active("RatingsFlow/AreYouEnjoyingWindow"));
		Assert.False(RatingsFlow.CanShowRatingPrompt);
		Assert.True(session.Tap("AreYouEnjoyingWindow/No"));
		Assert.True(session.Tap("ImprovementWindow/Send"));
		int thanks = RatingsFlow.Instance.ThankYouCreditsAmount;
		Assert.True(thanks > 0);
		Assert.Equal(thanks.ToString(), session.Label("RatingsFlow/ReceiptAmount"));
		Assert.Equal("Thanks for your feedback! Enjoy " + thanks + " Coins on us!", session.Label("RatingsFlow/ReceiptThankYou"));
		decimal credits = App.Player.credits;
		Assert.True(session.Tap("ImprovementReceipt/Collect"));
		session.Wait(1f);
		Assert.Equal(credits + thanks, App.Player.credits);
		Assert.False(Active("Windows/RatingsFlow"));

		// Three days on it asks again; rating opens the store and it never asks again.
		PlayerPrefs.SetString("ratings_last_prompted", DateTime.UtcNow.AddDays(-3.5).ToString());
		Assert.True(RatingsFlow.CanShowRatingPrompt);
		ConnectionlessPopupManager.EnableWindow<RatingsFlow>(2, true);
		session.Wait(0.5f);
		Assert.True(session.Tap("AreYouEnjoyingWindow/Yes"));
		Assert.True(session.Tap("RateUsPrompt/Rate"));
		Assert.Equal("market://details?id=slots", Host.OpenedURLs.Last());
		PlayerPrefs.SetString("ratings_last_prompted", DateTime.UtcNow.AddDays(-10).ToString());
		Assert.False(RatingsFlow.CanShowRatingPrompt);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void DeeplinksUnlockAMachineForADaySetAModifierOrAskForAnUpdate()
	{
		Session session = ReturningPlayer(2, 600, 0);
		session.Deeplink("scene=Knight");
		session.Wait(3f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.Equal("Knight", LevelManager.CurrentLevel.levelName);
		Assert.Contains("Knight", PlayerPrefs.GetString(ShowSceneManager.TEMPORARY_UNLOCKED_SCENES));
		Assert.True(ShowSceneManager.IsTemporaryUnlockScene("Knight"));
		Assert.Null(DeeplinkComponent.Scene);
		session.Deeplink("modifier=unlock");
		Assert.True(MonoSingletonSelfGenerating<GameplayModifiers>.Instance.IsModifierActive(GameplayModifiers.Unlock_All_Machines));
		Assert.Null(DeeplinkComponent.Modifier);

		session.Deeplink("update");
		Assert.True(Active("Prompts/UpdateAppPrompt"));
		Assert.True(Active("UpdateAppPrompt/Close"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ARewardLinkAddsItsCreditsOnceAndShowsThem()
	{
		Session session = ReturningPlayer(1, 600, 0);
		// A reward the start can't read is not handed on: play goes on.
		Assert.False(session.Deeplink("reward=credits:5k"));
		Assert.False(session.Deeplink("reward=coins:100"));
		Assert.True(session.Deeplink("reward=credits:5000"));
		session.Wait(2f);
		Assert.Equal("YOU HAVE EARNED", session.Label("ItemsGrantedWindow/Title"));
		Assert.Equal("+5000", session.Label("ItemsGrantedWindow/Credits/Amount"));
		Assert.Equal("5,600", session.Label("TopBar/Credits"));
		Assert.True(session.Tap("ItemsGrantedWindow/Collect"));
		session.Wait(1f);
		Assert.Equal(5600, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TrackersStartAndTheCurrencyTrackerKeepsAndSendsTheCreditChanges()
	{
		// The credits tracker last sent its sums four minutes ago (the saved time, which it reads as the device's clock);
		// the game server keeps what it is sent in a folder.
		string server = StartTests.NewDataFolder();
		ReturningPlayer(2, 600, "CurrencyTrackerLastUpdate", HoursAgo(4 / 60.0));
		Session session = Session.Boot(Application.persistentDataPath, 3, server);
		session.Wait(3f);
		Assert.Equal(5, App.Tracker.Trackers.Count);
		AmplitudePlugin amplitude = App.Tracker.Trackers.OfType<AmplitudePlugin>().Single();
		Assert.NotEmpty(amplitude.Recorded);
		string file = Path.Combine(Application.persistentDataPath, "config_files", "CurrencyTracker.txt");
		EnterMachine(session, "ReelsOne");
		// While the server fails (it answers an error), each spin's first change is posted and fails: the sums stay
		// saved and the timer runs on from four minutes ago.
		System.Reflection.PropertyInfo requester = typeof(App).GetProperty("ApiRequester");
		object working = requester.GetValue(null);
		requester.SetValue(null, new pririto.net.JsonApiRequester(GameServer.Server.Start() + "/failing", false));
		int wins = 0;
		for (int spin = 0; spin < 2; spin++)
		{
			decimal credits = App.Player.credits;
			SpinAndWait(session);
			wins += App.Player.credits > credits - Number(session.Label("TotalBetLabel")) ? 1 : 0;
		}
		Assert.True(DateTime.UtcNow - DateTime.Parse(PlayerPrefs.GetString("CurrencyTrackerLastUpdate")) > TimeSpan.FromMinutes(3));
		Assert.NotEqual("{}", File.ReadAllText(file).Trim());
		requester.SetValue(null, working);
		SpinAndWait(session);
		// The next spin's first change is sent to /api/events at once, with the failed posts' win ratios: the server's
		// answer restarts the timer ...
		Assert.True(DateTime.UtcNow - DateTime.Parse(PlayerPrefs.GetString("CurrencyTrackerLastUpdate")) < TimeSpan.FromMinutes(1));
		List<object> events = (List<object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(server, "events.json")));
		Dictionary<string, object> weighted = (Dictionary<string, object>)((Dictionary<string, object>)events.Last())["weighted_data"];
		Assert.Equal(wins, weighted.Values.Sum(ratio => Convert.ToInt32(((Dictionary<string, object>)ratio)["weight"])));
		Assert.True(File.Exists(file));
		// ... and later changes are kept until three minutes have passed.
		SpinAndWait(session);
		Assert.NotEqual("{}", File.ReadAllText(file).Trim());
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TenLowBetSpinsWithoutAWinQueueTheMaxBetTipWhichATapClosesAfterItsAnimation()
	{
		// The tip shows once a session, and a purchase or a new session in a test before this one favours the next
		// spins: neither is left over here, and the tests after this one find them (and the spins to the next forced
		// feature) as they were.
		bool shown = GameControlUI.bettingTipShownThisSession;
		int purchaseSpins = SlotsRNGGod.recentPurchaseSpins;
		int sessionSpins = SlotsRNGGod.earlySessionSpins;
		System.Reflection.FieldInfo precog = typeof(SlotsRNGGod).GetField("spinsToPrecog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		object spinsToPrecog = precog.GetValue(null);
		GameControlUI.bettingTipShownThisSession = false;
		SlotsRNGGod.recentPurchaseSpins = 0;
		SlotsRNGGod.earlySessionSpins = 0;
		try
		{
			BettingTip();
		}
		finally
		{
			GameControlUI.bettingTipShownThisSession = shown;
			SlotsRNGGod.recentPurchaseSpins = purchaseSpins;
			SlotsRNGGod.earlySessionSpins = sessionSpins;
			precog.SetValue(null, spinsToPrecog);
		}
	}

	void BettingTip()
	{
		Session session = ReturningPlayer(2, 100000, 0);
		EnterMachine(session, "ReelsOne");
		// The lowest bet (the minus button goes round from the lowest to the highest).
		for (int tap = 0; tap < 4 && Number(session.Label("TotalBetLabel")) > 20; tap++)
		{
			Assert.True(session.Tap("BetMinus"));
		}
		int spins = 0;
		for (; spins < 30 && !Active("Windows/TutorialWindow"); spins++)
		{
			SpinAndWait(session);
		}
		Assert.True(spins >= 10, spins.ToString());
		Assert.True(Active("Tutorial/TutorialPanel/MaxBetTutorial"));
		Assert.False(Active("Tutorial/TutorialPanel/StoreTutorial"));
		Assert.Equal("Bet more to win more: tap Max Bet!", session.Label("MaxBetTutorial/Window/Message"));
		Assert.Equal("TutorialPanel", Host.Find("MaxBet").transform.parent.name);

		// Once it has opened (two seconds), a tap closes it and its window with it: the max bet button is back in place.
		session.Wait(2f);
		Assert.True(session.Tap("TutorialPanel/Dismiss"));
		Assert.True(Active("Windows/TutorialWindow"));
		session.Wait(2f);
		Assert.False(Active("Windows/TutorialWindow"));
		Assert.False(Active("Tutorial/TutorialPanel"));
		Assert.Equal("GameControlUI", Host.Find("MaxBet").transform.parent.name);
		Assert.True(GameControlUI.bettingTipShownThisSession);
		Assert.Equal("", Errors());
	}
}
