/*
 * Gives a mini-game scene the game's own look. The game's MinigameHolder (Resources
 * "game/<gamePathName>/MinigameHolder_<gamePathName>") names a themed atlas per mini-game; on
 * Awake the scene's reference atlas is pointed at this mini-game's one. gameName is the game the
 * scene stands for when it runs on its own, without the app's data.
 */
using UnityEngine;

public class MiniGameLoadAtlas : MonoBehaviour
{
	public GlobalGameNames.GameNames gameName;
	public LevelManager.MiniGame miniGame;
	public UIAtlas referenceAtlas;

	private static MinigameHolder holder;

	public static MinigameHolder GrabMinigameHolder()
	{
		if (holder == null)
		{
			string gamePathName = App.Config != null ? App.Config.gamePathName : string.Empty;
			holder = Resources.Load("game/" + gamePathName + "/MinigameHolder_" + gamePathName, typeof(MinigameHolder)) as MinigameHolder;
			if (holder == null)
			{
				Debug.LogWarning("MiniGameLoadAtlas: no MinigameHolder for " + gamePathName);
				holder = ScriptableObject.CreateInstance<MinigameHolder>();
			}
		}
		return holder;
	}

	private void Awake()
	{
		MinigameHolder.MinigameAttributes attributes = GrabMinigameHolder().GetAttributeFromName(miniGame.ToString());
		if (referenceAtlas != null && attributes != null && attributes.themedAtlas != null)
		{
			referenceAtlas.replacement = attributes.themedAtlas;
		}
	}
}
