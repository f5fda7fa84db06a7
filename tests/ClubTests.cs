using System;
using Start;
using UnityEngine;
using Xunit;

// The clubs as a player meets them: the clubs screen from the lobby (from level 12), its sync with the game
// server, the welcome bonus, the members and the clubs' leaderboards, and the profile's new name.
public class ClubTests : PlayerTests
{
	// A returning player of this level whom the game server does not know yet: saving the progress gives them their
	// server id (the game server keeps a club per player).
	static Session ClubPlayer(int level, string name, bool changeProfile = false)
	{
		ReturningPlayer(level, 5000, 0);
		PlayerPrefs.SetString("player_profile_name", name);
		if (changeProfile)
		{
			PlayerPrefs.SetInt("changeProfile", 1);
		}
		Session session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		Assert.True(session.Tap("SettingsButton"));
		Assert.True(session.Tap("Settings/SaveProgress"));
		session.Wait(1f);
		Assert.True(session.Tap("SaveProgressPopUp/Close"));
		Assert.NotEqual(" ", App.Player.id);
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
		Session session = ClubPlayer(12, "Ann", true);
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

	// The members' board runs by the leaderboards' periods (LeaderboardLogic): the daily one first, then the tabs'
	// hourly and weekly ones, each counting down to its end (the next full hour, midnight, Sunday midnight UTC).
	[Fact]
	public void TheMembersBoardCountsDownToTheEndOfEachPeriod()
	{
		Session session = ClubPlayer(12, "Ann");
		Assert.True(session.Tap("Clubs"));
		session.Wait(3f);
		DateTime end = PeriodEnd(session);
		Assert.Equal(TimeSpan.Zero, end.TimeOfDay);
		Assert.True(end - DateTime.UtcNow <= TimeSpan.FromDays(1));

		Assert.True(session.Tap("Board/Hourly"));
		session.Wait(1f);
		end = PeriodEnd(session);
		Assert.Equal(0, end.Minute);
		Assert.True(end - DateTime.UtcNow <= TimeSpan.FromHours(1));
		Assert.Equal(1f, GameObject.Find("Board/Hourly/Label").GetComponent<UILabel>().alpha);
		Assert.Equal(0.5f, GameObject.Find("Board/Daily/Label").GetComponent<UILabel>().alpha);

		Assert.True(session.Tap("Board/Weekly"));
		session.Wait(1f);
		end = PeriodEnd(session);
		Assert.Equal(DayOfWeek.Sunday, end.DayOfWeek);
		Assert.Equal(TimeSpan.Zero, end.TimeOfDay);
		Assert.True(end - DateTime.UtcNow <= TimeSpan.FromDays(7));
		Assert.Equal("Ann", session.Label("Board/Members/001_ClubPlate/Name"));
		Assert.Equal("", Errors());
	}

	// When the board's countdown ("days:hh:mm:ss") ends, to the minute.
	static DateTime PeriodEnd(Session session)
	{
		string[] parts = session.Label("Board/TimeLeft").Split(':');
		TimeSpan left = new TimeSpan(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
		DateTime end = DateTime.UtcNow + left;
		return new DateTime((end.Ticks + TimeSpan.TicksPerMinute / 2) / TimeSpan.TicksPerMinute * TimeSpan.TicksPerMinute);
	}
}
