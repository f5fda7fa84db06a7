/*
 * Tests that booting a session on a data folder creates a level-1 player with the starting
 * credits, writes PlayerPrefs.json there and opens the main menu, and that a later boot on that
 * folder reloads the player instead. Both tests read the static App.Player, and the assembly
 * attribute runs them one at a time.
 */
using System.IO;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	// A fresh data folder for one session's PlayerPrefs.
	internal static string NewDataFolder()
	{
		// The random name gives each call its own folder, so no test reads another's saved player.
		string dir = Path.Combine(Path.GetTempPath(), "slots-test-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		return dir;
	}

	[Fact]
	public void NewPlayerIsCreatedAndKeptInTheDataFolder()
	{
		string data = NewDataFolder();
		Session session = Session.Boot(data, 1);
		Assert.Equal(1, App.Player.level);
		Assert.Equal(Economy.initialCredits, App.Player.credits);
		decimal credits = App.Player.credits;
		Assert.True(File.Exists(Path.Combine(data, "PlayerPrefs.json")));
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.Equal("600", session.Label("TopBar/Credits"));
		Assert.Equal("1", session.Label("TopBar/Level"));

		// A second boot on the same folder loads the saved player, which isNew being false
		// confirms.
		session = Session.Boot(data, 1);
		Assert.Equal(credits, App.Player.credits);
		Assert.False(App.Player.isNew);
		Assert.Equal("600", session.Label("TopBar/Credits"));
		Assert.Equal("1", session.Label("TopBar/Level"));
	}

	[Fact]
	public void KeysCoinsAndPowerupsAreKeptAcrossSessions()
	{
		string data = NewDataFolder();
		Session.Boot(data, 1);
		App.Player.Properties.keys = 13;
		App.Player.Properties.coins = 4;
		App.Player.Properties.powerups["pu_test"] = 2;
		// The properties are changed after boot and saved here, before the next boot reads them
		// back.
		App.Player.SaveState();

		Session.Boot(data, 1);
		Assert.Equal(13, App.Player.Properties.keys);
		Assert.Equal(4, App.Player.Properties.coins);
		Assert.Equal(2, App.Player.Properties.GetPowerupQuantity("pu_test"));
	}
}
