/*
 * The network game promoted this week, from the knobs' "game_of_the_week" configuration:
 *   {"name": "Some Slots", "package": "com.example.someslots", "icon": "someslots.png", "reward": 50000}
 * The promotion is available while one is configured and the game is not installed yet.
 */
using pririto.plugins;
using pririto.storage;

public class GameOfTheWeek : MonoSingletonSelfGenerating<GameOfTheWeek>
{
	public const string KNOB = "game_of_the_week";

	private JsonDictionary Configuration
	{
		get
		{
			if (App.Storage == null)
			{
				return new JsonDictionary();
			}
			return new JsonDictionary(App.Storage.getKnobs().getPersistentData()).getJsonDictionary(KNOB);
		}
	}

	public string promoName
	{
		get { return Configuration.getString("name", string.Empty); }
	}

	public string promoPackageName
	{
		get { return Configuration.getString("package", string.Empty); }
	}

	public string promoIconImageUrl
	{
		get { return Configuration.getString("icon", string.Empty); }
	}

	public decimal installedReward
	{
		get { return Configuration.getInt("reward", 0); }
	}

	public bool isAvailable
	{
		get
		{
			string package = promoPackageName;
			return !string.IsNullOrEmpty(package) && !InstalledAppsPlugin.IsInstalled(package);
		}
	}
}
