using System;
using System.IO;
using System.Reflection;
using Start;
using UnityEngine;
using Xunit;

// The clubs as a player meets them: the clubs screen from the lobby (from level 12), its sync with the game
// server, the welcome bonus, the members and the clubs' leaderboards, and the profile's new name.
public class ClubTests : PlayerTests
{
	// A returning player of this level who has a server id of their own (the game server keeps a club per player),
	// whose saved data also holds these keys and values (strings, or ints).
	static Session ClubPlayer(int level, string name, params object[] prefs)
	{
		ReturningPlayer(level, 5000, 0);
		PlayerPrefs.SetString("player_id", "club-" + Path.GetRandomFileName());
		PlayerPrefs.SetString("player_profile_name", name);
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is int)
				PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
			else
				PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		}
		// No sync of an earlier test holds back this one's, nor its unsent points.
		typeof(ClubManager).GetField("synching", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(ClubManager).GetField("contributionToSync", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		Session session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		return session;
	}

	[Fact]
	public void TheClubsScreenSyncsWithTheServerAndGivesTheWelcomeBonusOnce()
	{
		Session session = ClubPlayer(12, "Ann");
		Assert.True(session.Tap("Clubs"));
		session.Wait(3f);
		Assert.Equal(ClubsScene.Name, Application.loadedLevelName);
		Assert.Equal("Club " + App.Player.id, session.Label("Club/ClubGroup/ClubName"));
		Assert.Equal("Ann", session.Label("Board/Members/001_ClubPlate/Name"));
		Assert.Equal("Club " + App.Player.id, session.Label("TopTen/000_ClubRankPlate/Name"));
		Assert.Equal("1", session.Label("Club/ClubGroup/ClubRank"));

		decimal bonus = Number(session.Label("WelcomeBonus/Amount").TrimStart('+'));
		decimal credits = App.Player.credits;
		Assert.True(session.Tap("WelcomeBonus/Collect"));
		Assert.True(session.Tap("WelcomeBonus/Collect"));
		session.Wait(2f);
		Assert.Equal(credits + bonus, App.Player.credits);
		Assert.Null(session.Label("WelcomeBonus/Amount"));

		// Back in the lobby and in again: no second welcome bonus.
		Assert.True(session.Tap("Club/Back"));
		session.Wait(2f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.True(session.Tap("Clubs"));
		session.Wait(3f);
		Assert.Equal("Club " + App.Player.id, session.Label("Club/ClubGroup/ClubName"));
		Assert.Null(session.Label("WelcomeBonus/Amount"));
		Assert.Equal(credits + bonus, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheClubsOpenFromLevelTwelve()
	{
		Session session = ClubPlayer(11, "Ann");
		Assert.False(session.Tap("Clubs"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheProfileAskedForOpensWithTheClubsAndRenamesThePlayer()
	{
		Session session = ClubPlayer(12, "Ann", "changeProfile", 1);
		Assert.True(session.Tap("Clubs"));
		session.Wait(3f);
		Assert.Equal("Ann", session.Label("Profile/Name"));
		Assert.False(PlayerPrefs.HasKey("changeProfile"));

		Assert.True(session.Tap("Profile/Edit"));
		GameObject.Find("Profile/Edit").GetComponent<UIInput>().text = "Bea";
		Assert.True(session.Tap("Profile/Edit"));
		Assert.Equal("Bea", App.Player.Properties.profile_name);
		Assert.Equal("Bea", session.Label("Profile/Name"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheClubPointsOfACollectedBonusShowAndReachTheClubWithTheNextSync()
	{
		// A player who has been to the clubs, whose periodic bonus is due (the wheel spun an hour ago).
		string fiveHoursAgo = DateTime.UtcNow.AddHours(-5).ToString();
		string anHourAgo = DateTime.UtcNow.AddHours(-1).ToString();
		Session session = ClubPlayer(12, "Ann", "first_time_in_clubs", 1, "player_last_daily_credits", fiveHoursAgo, "player_last_wheel_spin", anHourAgo, "wheel_free_spin", 0);
		Assert.True(session.Tap("BonusCollect/CollectGroup/CollectBonus"));
		Assert.True(session.Tap("LoginBonusPopup/Collect"));
		session.Wait(1f);
		Assert.Equal("Bonus collected", session.Label("ClubScoreNotification/Context"));
		Assert.Equal("+10 club points", session.Label("ClubScoreNotification/Points"));
		session.Wait(3f);
		Assert.Null(session.Label("ClubScoreNotification/Points"));

		// The game server kept them for the player's club: its points count up to them, the player's row holds them.
		Assert.True(session.Tap("Clubs"));
		session.Wait(3f);
		Assert.Equal("10", session.Label("Club/ClubGroup/Points"));
		Assert.Equal("10", session.Label("Board/Members/001_ClubPlate/Points"));
		Assert.Equal("", Errors());
	}
}
