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

	[Fact]
	public void MusicFollowsTheSceneAndTheSoundSwitchIsKept()
	{
		string data = StartTests.NewDataFolder();
		Session session = Session.Boot(data, 3);
		Assert.NotNull(Object.FindObjectOfType<SlotsSounds>());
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

	[Fact]
	public void SettingsTogglesChangeAndKeepTheirState()
	{
		string data = StartTests.NewDataFolder();
		Session session = Session.Boot(data, 3);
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
}
