using System;
using Start;
using UnityEngine;
using Xunit;

// The game screen's features, as a player meets them: free spins, respins, bonus spins, each machine's own
// feature display and the pay table.
public class FreeSpinTests : PlayerTests
{
	// Spins until free spins trigger and their start bar shows; the engine's debug switch places their scatter, as
	// other scene parts draw from the same seeded random numbers.
	static void SpinUntilFreeSpins(Session session, int spins)
	{
		SlotsEngine.Instance.debugForceFreespin = true;
		for (int spin = 0; spin < spins && session.Label("FreeSpinStartBar/SpinsLabel") == null; spin++)
		{
			Assert.True(session.Tap("SpinButton"));
			for (float waited = 0f; waited < 30f && session.Label("FreeSpinStartBar/SpinsLabel") == null && session.Label("SpinButton/SpinLabel") != "spin!"; waited += 0.5f)
			{
				session.Wait(0.5f);
			}
			session.Wait(3f);
		}
		SlotsEngine.Instance.debugForceFreespin = false;
		Assert.NotNull(session.Label("FreeSpinStartBar/SpinsLabel"));
	}

	[Fact]
	public void FreeSpinsStartFromTheirBarRunWithoutTheBetAndEndWithTheirWinnings()
	{
		Session session = ReturningPlayer(70, 100000, 0, 2);
		EnterMachine(session, "Casino");
		SpinUntilFreeSpins(session, 5);
		SlotMachine machine = SlotsEngine.Instance.machine;
		int gained = machine.GetTokenCount(SlotMachine.SpinType.FREESPIN);
		Assert.True(gained > 0);
		Assert.Equal(gained.ToString(), session.Label("FreeSpinStartBar/SpinsLabel"));
		decimal credits = App.Player.credits;
		int plays = App.Player.LifetimePlays;

		Assert.True(session.Tap("SpinEmButton"));
		Assert.Equal((gained - 1).ToString(), session.Label("FreeSpinStatusBar/SpinsRemaining"));
		for (float waited = 0f; waited < 120f && session.Label("FreeSpinResults/TotalWon") == null; waited += 0.5f)
		{
			session.Wait(0.5f);
		}
		Assert.Equal(Shown(machine.totalFreespinPayout), session.Label("FreeSpinResults/TotalWon"));
		Assert.True(App.Player.LifetimePlays >= plays + gained);
		Assert.Equal(credits + machine.totalFreespinPayout, App.Player.credits);
		Assert.Equal(SlotMachine.SpinType.NONE, machine.NextToken());
		session.Wait(4f);
		Assert.Null(session.Label("FreeSpinResults/TotalWon"));
		Assert.Null(session.Label("FreeSpinStatusBar/SpinsRemaining"));
		Assert.Equal("", Errors());
	}
}
