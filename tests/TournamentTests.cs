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
	// A BYOC tournament on ReelsOne: a short round (the game times it on the real clock), a 100,000 prize
	// pool and 20 bots that bet 1 a line, so that every place of its 21 players pays.
	const string ReelsOneTournament = "[\"Reels Cup\",1,0,[\"ReelsOne\"],100000,20,20,5,1,600,1,1,1,[1],1]";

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
		Stopwatch clock = Stopwatch.StartNew();
		while ((text == null ? session.Label(label) == null : session.Label(label) != text) && clock.Elapsed.TotalSeconds < realSeconds)
		{
			Thread.Sleep(100);
			session.Wait(0.1f);
		}
		Assert.Equal(text ?? session.Label(label), session.Label(label));
		Assert.NotNull(session.Label(label));
	}

	[Fact]
	public void ABotTournamentIsPlayedOnItsMachineAndItsPrizeCollectedOnce()
	{
		PutTournaments(ReelsOneTournament);
		Session session = ReturningPlayer(1, 5000, 0, 4);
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
		decimal prize = tournament.getPlayerPayout();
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
		Assert.Empty(BYOCTournamentManager.Instance.getFinishedTourneys());

		// After a restart the collected tournament is not there to claim again.
		Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		Assert.DoesNotContain(BYOCTournamentManager.Instance.getFinishedTourneys(), t => t.name == "Reels Cup");
		Assert.Equal(credits + prize, App.Player.credits);
		Assert.Equal("", Errors());
	}
}
