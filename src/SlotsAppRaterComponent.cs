/*
 * Supplies the slots app's rating prompt with its update-prompt configuration, read from the
 * stored knobs each time the property is accessed.
 */
using pririto.plugins;
using pririto.storage;

public class SlotsAppRaterComponent : AppRaterComponent
{
	public SlotsAppRaterComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName)
	{
		componentName = "BingoAppRaterComponent";
	}

	public override JsonDictionary UpdatePromptConfig 
	{
		get
		{
			return App.Storage.getKnobs().getUpdatePromptConfiguration();
		}
	}
}
