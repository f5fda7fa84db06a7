/*
 * Slots leaderboard component that keeps leaderboard initialization enabled by overriding
 * ShouldInitializeLeaderboards to return true.
 */
using pririto.plugins;

public class SlotsNativeLeaderboardsComponent : NativeLeaderboardsComponent
{
	public SlotsNativeLeaderboardsComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName)
	{
		componentName = "SlotsNativeLeaderboardsComponent";
	}
	public override bool ShouldInitializeLeaderboards
	{
		get
		{
			return true;
		}
	}
}
