/*
 * Boots fresh data folders and checks that lobby machines open by player level and that the window
 * queue skips a destroyed window.
 */
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	[Fact]
	public void TappingAnUnlockedMachineOpensItsGame()
	{
		// A new data folder means a new level 1 player.
		Session session = Session.Boot(StartTests.NewDataFolder(), 1);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);

		Assert.True(session.Tap("MachineDisplayRoot_Stacked"));
		session.Wait(1f);

		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.Equal("Stacked", LevelManager.CurrentLevel.levelName);
	}

	[Fact]
	public void ALockedMachineShowsItsLevelAndDoesNotOpen()
	{
		Session session = Session.Boot(StartTests.NewDataFolder(), 1);
		// FiveStar opens at level 2, and ReelsOne is already open.
		Assert.Equal("2", session.Label("MachineDisplayRoot_FiveStar/Locked/UnlockLevel"));
		Assert.Null(session.Label("MachineDisplayRoot_ReelsOne/Locked/UnlockLevel"));

		Assert.True(session.Tap("MachineDisplayRoot_FiveStar"));
		session.Wait(1f);

		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
	}

	[Fact]
	public void AWindowGoneFromTheQueueBeforeItsTurnLeavesTheNextToShow()
	{
		// A new player's lobby opens the bonus wheel; two windows queue behind it and the first is gone before its turn.
		Session session = Session.Boot(StartTests.NewDataFolder(), 1);
		session.Wait(3f);
		// Two inactive windows are queued behind the bonus wheel. The first is destroyed while it
		// waits, and closing the wheel must still show the second.
		GameObject gone = NGUITools.AddChild(OtherWindowsManager.Instance.gameObject);
		GameObject next = NGUITools.AddChild(OtherWindowsManager.Instance.gameObject);
		gone.SetActive(false);
		next.SetActive(false);
		OtherWindowsManager.Instance.ShowWindow(gone);
		OtherWindowsManager.Instance.ShowWindow(next);
		session.Wait(0.5f);
		Object.Destroy(gone);
		Assert.True(session.Tap("BonusWheelWindow/Close"));
		session.Wait(1f);
		Assert.True(next.activeSelf);
	}

	[Fact]
	public void MachinesOpenOnceThePlayerHasTheirLevel()
	{
		string data = StartTests.NewDataFolder();
		// The first boot creates the data. The level pref is then raised, so the second boot on
		// the same folder reads level 4.
		Session.Boot(data, 1);
		// A returning player who has reached level 4.
		PlayerPrefs.SetInt("player_level", 4);
		PlayerPrefs.Save();

		Session session = Session.Boot(data, 1);
		Assert.Equal("4", session.Label("TopBar/Level"));
		Assert.Null(session.Label("MachineDisplayRoot_Knight/Locked/UnlockLevel"));
		// Pyramid still needs level 6.
		Assert.Equal("6", session.Label("MachineDisplayRoot_Pyramid/Locked/UnlockLevel"));

		Assert.True(session.Tap("MachineDisplayRoot_Knight"));
		session.Wait(1f);

		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.Equal("Knight", LevelManager.CurrentLevel.levelName);
	}
}
