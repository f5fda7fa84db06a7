using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Start;
using UnityEngine;
using Xunit;

// The clubs as a player meets them: the clubs screen from the lobby (from level 12), its sync with the game
// server, the welcome bonus, the members and the clubs' leaderboards, and the profile's new name.
public class ClubTests : PlayerTests
{
	// A returning player of this level whom the game server does not know yet: saving the progress gives them their
	// server id (the game server keeps a club per player). Their saved data also holds these keys and values (strings,
	// or ints).
	static Session ClubPlayer(int level, string name, params object[] prefs)
	{
		ReturningPlayer(level, 5000, 0);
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
		Assert.Contains("music ClubsMusic", session.Show());
		Assert.Equal("Ann", session.Label("Board/Members/001_ClubPlate/Name"));
		// The clubs the game server keeps (other tests' too), ranked by their points: the player's where its rank says.
		int rank = int.Parse(session.Label("Club/ClubGroup/ClubRank"));
		Assert.Equal("Club " + App.Player.id, session.Label("YourRank/" + (rank - 1).ToString("000") + "_ClubRankPlate/Name"));
		Assert.Equal("You are 1st with 0 points", session.Label("Club/ClubGroup/Rank"));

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
		Assert.Contains("music MainMenuMusic", session.Show());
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
		ClubPlayer(12, "Ann", "first_time_in_clubs", 1);
		PlayerPrefs.SetString("player_last_daily_credits", DateTime.UtcNow.AddHours(-5).ToString());
		PlayerPrefs.SetString("player_last_wheel_spin", DateTime.UtcNow.AddHours(-1).ToString());
		PlayerPrefs.SetInt("wheel_free_spin", 0);
		PlayerPrefs.Save();
		Session session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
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
	// Points the game server holds for a club today, as if sent by an earlier session of its player.
	static void ClubPoints(string id, int points)
	{
		using (HttpClient client = new HttpClient())
		{
			string body = "{\"contribution\":" + points + "}";
			client.PutAsync(GameServer.Server.Start() + "/api/clubs/" + id, new StringContent(body, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
		}
	}

	[Fact]
	public void TheClubsAreRankedByTheirPointsANewDayIsReportedAndTheMilestoneBonusIsPaidOnce()
	{
		// The player was last in the clubs yesterday; today their club holds 1,200 points (the milestones of 500 and
		// 1,000: 15 + 25 credits) and another club 2,500.
		string yesterday = DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd");
		Session session = ClubPlayer(12, "Ann", "first_time_in_clubs", 1, "lastClubRankedOn", yesterday);
		string other = "club-" + Path.GetRandomFileName();
		ClubPoints(App.Player.id, 1200);
		ClubPoints(other, 2500);
		Assert.True(session.Tap("Clubs"));
		session.Wait(3f);

		// The report of the new day: the club, its rank and points, its members.
		Assert.Equal("Club " + App.Player.id, session.Label("DailyReport/Report/Name"));
		Assert.Equal("2nd", session.Label("DailyReport/Report/Rank"));
		Assert.Equal("1,200", session.Label("DailyReport/Report/Points"));
		Assert.Equal("Ann", session.Label("DailyReport/Report/Members/001_ClubPlate/Name"));
		Assert.True(session.Tap("DailyReport/Report/Close"));

		// The leaderboards: the other club first with the first prize, the player's second.
		Assert.Equal("Club " + other, session.Label("TopThree/000_ClubRankPlate/Name"));
		Assert.Equal("100000", session.Label("TopThree/000_ClubRankPlate/Prize"));
		Assert.Equal("2.", session.Label("YourRank/001_ClubRankPlate/Rank"));
		Assert.Equal("Club " + App.Player.id, session.Label("YourRank/001_ClubRankPlate/Name"));
		Assert.Equal("2", session.Label("Club/ClubGroup/ClubRank"));

		// The milestone bonus is collected once.
		decimal credits = App.Player.credits;
		Assert.Equal("+40", session.Label("ClubReward/Amount"));
		Assert.True(session.Tap("ClubReward/Collect"));
		Assert.True(session.Tap("ClubReward/Collect"));
		session.Wait(1f);
		Assert.Equal(credits + 40, App.Player.credits);
		Assert.Null(session.Label("ClubReward/Amount"));
		Assert.Equal("+50", session.Label("NextReward/Credits"));

		// In again the same day: no report, nothing more to collect.
		Assert.True(session.Tap("Club/Back"));
		session.Wait(2f);
		Assert.True(session.Tap("Clubs"));
		session.Wait(3f);
		Assert.Equal("Club " + App.Player.id, session.Label("Club/ClubGroup/ClubName"));
		Assert.Null(session.Label("DailyReport/Report/Name"));
		Assert.Null(session.Label("ClubReward/Amount"));
		Assert.Equal(credits + 40, App.Player.credits);
		Assert.Equal("", Errors());
	}
}
