using System;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Threading;
using Start;
using UnityEngine;
using Xunit;

// The tournaments as a player meets them: the BYOC bot tournaments of the machines (their definitions come
// from the game server), the tournament lobby and its claims, and the classic 40-spin tournaments.
public class TournamentTests : PlayerTests, IDisposable
{
	// A BYOC tournament on ReelsOne: short rounds (the game times them on the real clock: 5 to 15 seconds from
	// their start), a 100,000 prize pool and 20 bots that bet 1 a line, so that every place of its 21 players pays.
	const string ReelsOneTournament = "[\"Reels Cup\",10,0,[\"ReelsOne\"],100000,20,20,5,1,600,1,1,1,[1],1]";
	// The same with 30-second rounds (a round starts when the one before has ended, 5 seconds into its interval), long
	// enough to be played on a loaded machine.
	const string LongerReelsOneTournament = "[\"Reels Cup\",30,0,[\"ReelsOne\"],100000,20,20,5,1,600,1,1,1,[1],1]";

	public new void Dispose()
	{
		PutTournaments();
		base.Dispose();
	}

	// What the game server holds as tournament definitions (an operator's call; the game only reads them).
	static void PutTournaments(params string[] definitions)
	{
		string body = "{\"tournaments\":[" + string.Join(",", definitions) + "]}";
		using (HttpClient client = new HttpClient())
		{
			client.PutAsync(GameServer.Server.Start() + "/api/byoc_tournaments", new StringContent(body, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
		}
	}

	// The game times BYOC tournaments on the real clock: waits (a little simulated time each real tenth of a
	// second) until this label shows this text (or any text).
	static void WaitForLabel(Session session, string label, string text, double realSeconds)
	{
		WaitUntil(session, () => text == null ? session.Label(label) != null : session.Label(label) == text, realSeconds);
		Assert.Equal(text ?? session.Label(label), session.Label(label));
		Assert.NotNull(session.Label(label));
	}

	static void WaitUntil(Session session, Func<bool> done, double realSeconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < realSeconds)
		{
			Thread.Sleep(100);
			session.Wait(0.1f);
		}
	}

	[Fact]
	public void ABotTournamentIsPlayedOnItsMachineItsPrizeCollectedOnceAndTheNextRoundShown()
	{
		// Level 4: the spins do not reach the next level, whose popup would hold the window queue.
		PutTournaments(LongerReelsOneTournament);
		Session session = ReturningPlayer(4, 5000, 0, 4);
		// A round that has just begun leaves the time to play it.
		WaitUntil(session, () => BYOCTournamentManager.Instance.getTournamentForMachine("ReelsOne").getSecondsLeft() > 22, 60);
		EnterMachine(session, "ReelsOne");
		BYOCTournament tournament = UIBYOCTournamentHandler.Instance.currentTornament;
		Assert.Equal("Reels Cup", tournament.name);
		Assert.StartsWith("100,0", session.Label("TournamentStats/PrizePool"));

		decimal won = 0;
		for (int spin = 0; spin < 10 && won == 0; spin++)
		{
			SpinAndWait(session);
			won = tournament.playerScore;
		}
		Assert.True(won > 0);
		WaitForLabel(session, "TournamentStats/Points", won.ToString("#,##0"), 60);
		int place = tournament.getPlayerPlace();
		Assert.Equal(place.ToString(), session.Label("TournamentStats/Place"));

		// Leaving in a paying place asks first.
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(1f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		decimal prize = tournament.getPayoutAtPlace(int.Parse(session.Label("TournamentLeavePopUp/Place")));
		Assert.True(prize > 0);
		Assert.Equal(prize.ToString("#,##0"), session.Label("TournamentLeavePopUp/Prize"));
		Assert.NotEqual("", session.Label("TournamentLeavePopUp/Range"));
		Assert.True(session.Tap("TournamentLeavePopUp/Stay"));
		session.Wait(1f);

		WaitForLabel(session, "TournamentResultsPopUp/Place", null, 60);
		prize = tournament.getPlayerPayout();
		Assert.Equal(tournament.getPlayerPlace().ToString(), session.Label("TournamentResultsPopUp/Place"));
		Assert.Equal(prize.ToString("#,##0"), session.Label("TournamentResultsPopUp/Win/Amount"));
		decimal credits = App.Player.credits;
		Assert.True(session.Tap("TournamentResultsPopUp/Win/Collect"));
		session.Wait(1f);
		Assert.Equal(credits + prize, App.Player.credits);
		Assert.Null(session.Label("TournamentResultsPopUp/Place"));
		Assert.DoesNotContain(tournament, BYOCTournamentManager.Instance.getFinishedTourneys());
		// The HUD goes on with the next round at once: its time, pool and the player's points afresh.
		Assert.NotSame(tournament, UIBYOCTournamentHandler.Instance.currentTornament);
		Assert.NotEqual("0:00:00", session.Label("TournamentStats/Time"));
		Assert.StartsWith("100,0", session.Label("TournamentStats/PrizePool"));
		Assert.Equal("0", session.Label("TournamentStats/Points"));

		// After a restart the collected round is not there to claim again.
		Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		Assert.DoesNotContain(BYOCTournamentManager.Instance.getFinishedTourneys(), t => t.timeEnd.ToString() == tournament.timeEnd.ToString());
		Assert.Equal(credits + prize, App.Player.credits);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheTournamentLobbyListsTheTournamentsAndLaunchesTheirMachines()
	{
		PutTournaments("[\"Twin Reels\",600,0,[\"ReelsOne\",\"Stacked\"],50000,10,10,5,1,600,1,1,1,[1],1]");
		Session session = ReturningPlayer(1, 5000, 0);
		Assert.True(session.Tap("Tournaments"));
		session.Wait(1.5f);
		Assert.Equal("Twin Reels", session.Label("TournamentGamePanel(Clone)/Name"));
		Assert.True(int.Parse(session.Label("TournamentGamePanel(Clone)/Players")) >= 11);
		Assert.StartsWith("50,0", session.Label("TournamentGamePanel(Clone)/Prize"));
		Assert.Matches(@"^0:\d\d:\d\d$", session.Label("TournamentGamePanel(Clone)/Time"));
		Assert.Equal("0", session.Label("TournamentLobby/ClaimAmount"));

		// The second machine's launch button opens it, playing the tournament (the first, tapped while it loads, does
		// not); the HUD offers the other machine.
		Assert.True(session.Tap("TournamentGamePanel(Clone)/Machines/Stacked"));
		Assert.True(session.Tap("TournamentGamePanel(Clone)/Machines/ReelsOne"));
		session.Wait(2f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.Equal("Stacked", LevelManager.CurrentLevel.levelName);
		Assert.Equal("Twin Reels", UIBYOCTournamentHandler.Instance.currentTornament.name);
		Assert.Equal("ReelsOne", GameObject.Find("TournamentStats/Machines").GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AFinishedTournamentIsClaimedOnceFromTheLobby()
	{
		PutTournaments(ReelsOneTournament);
		Session session = ReturningPlayer(1, 5000, 0);
		// The player did not play: the place is below the 20 bots that scored, which still pays in a field of 21.
		WaitUntil(session, () => BYOCTournamentManager.Instance.getFinishedTourneys().Count > 0, 60);
		BYOCTournament finished = BYOCTournamentManager.Instance.getFinishedTourneys()[0];
		decimal prize = finished.getPlayerPayout();
		Assert.True(prize > 0);
		Assert.True(session.Tap("Tournaments"));
		session.Wait(1.5f);
		Assert.Equal("1", session.Label("TournamentLobby/ClaimAmount"));
		Assert.True(session.Tap("Claims"));
		session.Wait(0.5f);
		Assert.Equal("Reels Cup", session.Label("TournamentClaimPanel(Clone)/Name"));
		Assert.Equal(prize.ToString("#,##0"), session.Label("TournamentClaimPanel(Clone)/Prize"));

		decimal credits = App.Player.credits;
		Assert.True(session.Tap("TournamentClaimPanel(Clone)/Collect"));
		session.Wait(0.5f);
		Assert.Equal(credits + prize, App.Player.credits);
		Assert.Null(session.Label("TournamentClaimPanel(Clone)/Name"));
		Assert.Empty(BYOCTournamentManager.Instance.getFinishedTourneys());

		// The next round that finishes gets a panel of its own.
		WaitUntil(session, () => BYOCTournamentManager.Instance.getFinishedTourneys().Count > 0, 60);
		Assert.True(session.Tap("TournamentResults/Close"));
		Assert.True(session.Tap("Claims"));
		session.Wait(0.5f);
		Assert.Equal("Reels Cup", session.Label("TournamentClaimPanel(Clone)/Name"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void BotsThatBetAMultipleOfThePlayersBetOrKeepPacePlayAndStayInTheField()
	{
		// Bots of profiles 4 to 6 only (five or ten times the player's bet, or keeping pace), playing each second and
		// never dropping out.
		PutTournaments("[\"High Cup\",600,0,[\"ReelsOne\"],100000,20,20,1,0,600,1,1,1,[0,0,0,1,1,1],1]");
		Session session = ReturningPlayer(1, 5000, 0);
		WaitUntil(session, () => BYOCTournamentManager.Instance.getTournamentForMachine("ReelsOne") != null, 10);
		BYOCTournament tournament = BYOCTournamentManager.Instance.getTournamentForMachine("ReelsOne");
		WaitUntil(session, () => tournament.prize > 100000, 10);
		Assert.True(tournament.prize > 100000);
		// Every bot that joined (the player is the field's other one) is still in it.
		Assert.Equal(tournament.totalPlayers - 1, tournament.botList.Count);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AClassicTournamentIsPlayedForFortySpinsPaysItsPlaceAndIsListedInTheHistory()
	{
		Session session = ReturningPlayer(4, 5000, 0, 4);
		Assert.True(session.Tap("ClassicTournaments"));
		session.Wait(1f);
		// The game's list (data/tournaments): 100 players, 90% of their buy-ins in the pool.
		Assert.Equal("9,000", session.Label("1_tournament/Prize"));
		Assert.Equal("100", session.Label("1_tournament/BuyIn/Amount"));
		Assert.True(session.Tap("1_tournament"));
		session.Wait(0.5f);
		Assert.Equal("Reels One Classic", session.Label("TournamentDetails/Name"));
		Assert.Equal("2,500", session.Label("TournamentDetails/Credits0"));
		Assert.Equal("500", session.Label("TournamentDetails/Experience0"));
		Assert.True(session.Tap("TournamentDetails/Play"));
		Assert.False(session.Tap("TournamentDetails/Play"));
		session.Wait(2f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.Equal("ReelsOne", LevelManager.CurrentLevel.levelName);
		Assert.Equal(4900m, App.Player.credits);
		Assert.Equal("0/40", session.Label("TournamentHUD/Spins"));
		Assert.Null(session.Label("BetList/BetLabel"));

		// The 40 spins cost nothing more; their wins are the player's points against 99 others.
		for (int spin = 0; spin < 40; spin++)
		{
			SpinAndWait(session);
		}
		Assert.Equal("40/40", session.Label("TournamentHUD/Spins"));
		Assert.Equal(4900m, App.Player.credits - Game.getTournamentPayout(int.Parse(session.Label("TournamentWin/Place")) - 1));
		string place = session.Label("TournamentWin/Place");
		string prize = session.Label("TournamentWin/Credits");
		Assert.Equal(session.Label("TournamentHUD/Place"), place);
		Assert.Equal(Shown(App.Player.credits - 4900m), prize);
		Assert.Equal(Shown(Game.getTournamentExp(int.Parse(place) - 1)), session.Label("TournamentWin/Experience"));
		Assert.True(App.Player.experience > 0);

		// Collect leaves for the lobby, which opens the tournaments again; the history lists the one played.
		Assert.True(session.Tap("TournamentWin/Collect"));
		session.Wait(3f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.Equal("100", session.Label("1_tournament/BuyIn/Amount"));
		Assert.True(session.Tap("TournamentPanel/History"));
		session.Wait(0.5f);
		HistoryPlate plate = GameObject.Find("TournamentHistory/Plates").GetComponentInChildren<HistoryPlate>();
		Assert.Equal("Reels One", plate.nameLabel.text);
		Assert.Equal(place + Ordinal.AddOrdinal(int.Parse(place)), plate.rankLabel.text);
		Assert.Equal(prize, plate.payoutLabel.text);

		// And after a restart.
		session = Session.Boot(Application.persistentDataPath, 4);
		Assert.True(session.Tap("ClassicTournaments"));
		Assert.True(session.Tap("TournamentPanel/History"));
		session.Wait(0.5f);
		Assert.Equal(prize, GameObject.Find("TournamentHistory/Plates").GetComponentInChildren<HistoryPlate>().payoutLabel.text);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void AClassicTournamentBeyondThePlayersCreditsOnlyShowsATip()
	{
		Session session = ReturningPlayer(4, 50, 0, 4);
		Assert.True(session.Tap("ClassicTournaments"));
		session.Wait(1f);
		Assert.True(session.Tap("1_tournament"));
		Assert.NotNull(session.Label("1_tournament/Tip/Text"));
		Assert.Null(session.Label("TournamentDetails/Name"));
		session.Wait(2.5f);
		Assert.Null(session.Label("1_tournament/Tip/Text"));
		Assert.Equal(50m, App.Player.credits);
		Assert.Equal("", Errors());
	}
}
