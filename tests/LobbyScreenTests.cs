using Start;
using UnityEngine;
using Xunit;

// The lobby's own screens (issue 13), reached as a player does from the start.
public class LobbyScreenTests : PlayerTests
{
	[Fact]
	public void TheCarouselTurnsBackToTheMachineLastPlayed()
	{
		Session session = ReturningPlayer(4, 1000, 0);
		Assert.Equal("MachineDisplayRoot_ReelsOne", CarouselNodeShowing(0));
		EnterMachine(session, "Knight");
		Assert.Equal(LevelManager.Instance.GetLevelIndex("Knight"), PlayerPrefs.GetInt("levelIndex"));
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);

		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.True(CarouselRecycler.Instance().IsReady);
		Assert.Equal("MachineDisplayRoot_Knight", CarouselNodeShowing(0));
		Assert.Equal("MachineDisplayRoot_Tumble", CarouselNodeShowing(LevelManager.Instance.levels.Length - 3));
		EnterMachine(session, "Tumble");
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheTransitionScreenShowsOnEachLoadAndTheMachineInfo()
	{
		Session session = ReturningPlayer(1, 1000, 0);
		Assert.True(session.Tap("MachineDisplayRoot_Stacked/Info"));
		Assert.True(Shown("TransitionUI (instanced)/MenuToGame/MachineStats(Clone)/Exit"));
		Assert.Equal("• reel_stacked_info", session.Label("MenuToGame/MachineStats(Clone)/Features/Reels"));
		Assert.True(session.Tap("MenuToGame/MachineStats(Clone)/Exit"));
		Assert.False(Shown("TransitionUI (instanced)/MenuToGame"));
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);

		Assert.True(session.Tap("MachineDisplayRoot_Stacked"));
		Assert.True(Shown("TransitionUI (instanced)/MenuToGame/MachineStats(Clone)/Loading"));
		Assert.False(Shown("TransitionUI (instanced)/MenuToGame/MachineStats(Clone)/Exit"));
		session.Wait(1.5f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.True(session.Tap("BackToMenu"));
		Assert.Equal("Back to the lobby", session.Label("TransitionUI (instanced)/GameToMenu/Label"));
		session.Wait(4f);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.False(Shown("TransitionUI (instanced)/GameToMenu"));
		Assert.Equal("", Errors());
	}

	static bool Shown(string path)
	{
		GameObject go = EngineHost.Host.Find(path);
		return go != null && go.activeInHierarchy;
	}

	static string CarouselNodeShowing(int node)
	{
		Transform pivot = GameObject.Find("Carousel/node" + node.ToString("000") + "/Pivot").transform;
		return pivot.childCount > 0 ? pivot.GetChild(0).name : null;
	}
}
