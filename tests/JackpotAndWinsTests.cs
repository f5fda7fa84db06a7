using System;
using System.Diagnostics;
using Start;
using UnityEngine;
using Xunit;

// Issue 7 in the lobby and the slots game scene: the progressive jackpot, the win celebrations, machine leveling,
// the bet prompt and the low-credit flows.
public class JackpotAndWinsTests : PlayerTests
{
	[Fact]
	public void TheJackpotGrowsAndAHitPaysItAndResetsIt()
	{
		Session session = ReturningPlayer(10, 100000, 0);
		Assert.True(Number(session.Label("MachineDisplayRoot_BlazingSevens/Jackpot/JackpotLabel")) > 0);
		Assert.Null(session.Label("MachineDisplayRoot_ReelsOne/Jackpot/JackpotLabel"));

		EnterMachine(session, "BlazingSevens");
		Assert.True(session.Tap("MaxBet"));
		session.Wait(1f);
		decimal shown = Number(session.Label("GameControlUI/Jackpot/JackpotLabel"));
		Assert.True(shown > 0);

		// The jackpot roll is one in ten million; the engine's own debug switch makes it hit.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceJackpot = true;
		decimal credits = App.Player.credits - Number(session.Label("TotalBetLabel"));
		Assert.True(session.Tap("SpinButton"));
		// The win window counts up to the amount won and then closes.
		string counted = null;
		for (float waited = 0f; waited < 12f && (counted == null || session.Label("JackPotWinEffect/CoinLabel") != null); waited += 0.25f)
		{
			counted = session.Label("JackPotWinEffect/CoinLabel") ?? counted;
			session.Wait(0.25f);
		}
		decimal jackpot = Number(counted);
		Assert.True(jackpot >= shown);
		// The jackpot may hold a fraction of a credit that its label rounds.
		Assert.True(App.Player.credits > credits + jackpot - 1);
		Assert.Equal("0", session.Label("GameControlUI/Jackpot/JackpotLabel"));

		// From zero it grows again with the clock.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceJackpot = false;
		Stopwatch clock = Stopwatch.StartNew();
		while (session.Label("GameControlUI/Jackpot/JackpotLabel") == "0" && clock.Elapsed.TotalSeconds < 10)
		{
			session.Wait(0.5f);
		}
		Assert.True(Number(session.Label("GameControlUI/Jackpot/JackpotLabel")) > 0);
		Assert.Equal("", Errors());
	}
}
