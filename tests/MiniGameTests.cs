using System;
using Start;
using UnityEngine;
using Xunit;

// The mini-games, entered from a machine as a player does: a spin that lands the mini-game symbols loads the level's
// MiniGame_ scene over the reels; its last window's collect button ends it and the spin pays what it won.
public class MiniGameTests : PlayerTests
{
	// Spins with the mini-game symbols forced onto the reels (the engine's own debug switch) until the scene is up.
	static void TriggerMiniGame(Session session)
	{
		SlotsEngine.Instance.debugForceMinigame = true;
		Assert.True(session.Tap("SpinButton"));
		SlotsEngine.Instance.debugForceMinigame = false;
		for (float waited = 0f; waited < 20f && GameObject.Find("MiniGameRoot") == null; waited += 0.5f)
		{
			session.Wait(0.5f);
		}
		Assert.NotNull(GameObject.Find("MiniGameRoot"));
		session.Wait(1f);
	}

	// Picks the first cloud of each row until the climb ends; returns the total the results window shows.
	static decimal ClimbStairway(Session session)
	{
		for (int row = 1; row <= 6 && session.Label("Results/ResultsLabel") == null; row++)
		{
			Assert.True(session.Tap("Clouds/" + row + "/1/Cloud"), "row " + row);
			session.Wait(3f);
		}
		return Number(session.Label("Results/ResultsLabel"));
	}

	[Fact]
	public void AMiniGameTriggeredByASpinPaysItsWinWhenCollected()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		decimal credits = App.Player.credits - Number(session.Label("TotalBetLabel"));
		TriggerMiniGame(session);
		Assert.Equal(StairwayScene.Name, GameControlUI.Instance.GetMiniGame());
		Assert.False(session.Tap("BetPlus"));

		decimal won = ClimbStairway(session);
		Assert.True(won > 0);
		Assert.Equal(credits, App.Player.credits);
		Assert.True(session.Tap("Results/Collect"));
		WaitForSpinEnd(session);
		Assert.Null(GameObject.Find("MiniGameRoot"));
		SlotMachine machine = SlotsEngine.Instance.machine;
		Assert.Equal(won, machine.minigameCreditValue);
		Assert.True(machine.finalCreditPayout >= won);
		Assert.Equal(credits + machine.finalCreditPayout, App.Player.credits);
		Assert.Equal(Shown(machine.finalCreditPayout), session.Label("LastWinLabel"));

		// The reels play on.
		SpinAndWait(session);
		Assert.Equal("", Errors());
	}
}
