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

	static string CarouselNodeShowing(int node)
	{
		Transform pivot = GameObject.Find("Carousel/node" + node.ToString("000") + "/Pivot").transform;
		return pivot.childCount > 0 ? pivot.GetChild(0).name : null;
	}
}
