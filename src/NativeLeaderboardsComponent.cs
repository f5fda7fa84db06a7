/*
 * Provides the leaderboard app component, whose start hook first checks the overridable
 * ShouldInitializeLeaderboards flag and returns when it is false.
 */
using pririto.plugins;

public class NativeLeaderboardsComponent : AppComponent
{
	public NativeLeaderboardsComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName)
	{
		componentName = "NativeLeaderboardsComponent";
	}
	
	public override void onStartApp() 
	{
		if (!ShouldInitializeLeaderboards) return;
	}

	/// <summary>
	/// Defaults to true; subclasses override it per game.
	/// </summary>
	public virtual bool ShouldInitializeLeaderboards
	{
		get
		{
			return true;
		}
	}
}
