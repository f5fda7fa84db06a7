/*
 * Asks for main-thread initialization by returning true from RunInMainThread, then starts the game
 * services plugin through GameServicesPlugin.Init in that main-thread hook.
 */
using pririto.plugins;

public class GooglePlayServicesComponent : AppComponent 
{
	public GooglePlayServicesComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName)
	{
		componentName = "GooglePlayServicesComponent";
	}

	public override bool RunInMainThread 
	{
    	get
		{
	        return true;
    	}
    }

	public override void initializeOnMainThread() 
	{
		GameServicesPlugin.Init();
	}
}
