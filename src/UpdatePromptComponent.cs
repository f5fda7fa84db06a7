/*
 * Shows the update prompt after the first and each later server update, handing it the
 * configuration read from stored knobs, which a subclass may override.
 */
using pririto.storage;
public class UpdatePromptComponent : AppComponent
{
	public UpdatePromptComponent (string gameName, string gameObjectName) : base (gameName, gameObjectName)
	{
		this.componentName = "UpdatePromptComponent";
	}

	/// <summary>
	/// Does nothing at start, so no prompt shows before a server update.
	/// </summary>
	public override void onStartApp()
    {
    }

    public override void onInitialServerUpdate()
    {
        ShowUpdatePrompt();
    }

    public override void onServerUpdate()
    {
        ShowUpdatePrompt();
    }

	private void ShowUpdatePrompt()
	{
        UpdatePrompt.Init(this.UpdatePromptConfig);
	}

    public virtual JsonDictionary UpdatePromptConfig
    {
        get
        {
            return App.Storage.getKnobs().getUpdatePromptConfiguration();
        }
    }

}
