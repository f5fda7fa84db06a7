/*
 * The slots game's view of the app: which game and umbrella game this build is (from App.Config),
 * its resource path name, and its stored data (App.Storage).
 */
public static class SlotsApp
{
	public static Storage Data
	{
		get { return App.Storage; }
	}

	public static string GamePathName
	{
		get { return App.Config.gamePathName; }
	}

	public static GlobalGameNames.GameNames getGame()
	{
		return App.Config.game;
	}

	/// <summary>
	/// The game this build was made as; the same as getGame here.
	/// </summary>
	public static GlobalGameNames.GameNames GetStaticGame()
	{
		return App.Config.game;
	}

	public static UmbrellaGames.GameNames GetUmbrellaGame()
	{
		return App.Config.umbrellaGame;
	}
}
