/*
 * The app component that holds the rating prompt's configuration. A game supplies it by overriding
 * UpdatePromptConfig (SlotsAppRaterComponent reads the update-prompt knobs); the store address in
 * it ("android_url") is where a rating is left.
 */
using pririto.storage;

public class AppRaterComponent : AppComponent
{
	public AppRaterComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "AppRaterComponent";
	}

	public virtual JsonDictionary UpdatePromptConfig
	{
		get
		{
			return new JsonDictionary();
		}
	}

	public string StoreUrl
	{
		get
		{
			return UpdatePromptConfig.getString("android_url", string.Empty);
		}
	}
}
