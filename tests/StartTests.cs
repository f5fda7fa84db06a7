using System.IO;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "slots-test-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		return dir;
	}

	[Fact]
	public void NewPlayerIsCreatedAndKeptInTheDataFolder()
	{
		string data = NewDataFolder();
		Session.Boot(data, 1);
		Assert.Equal(1, App.Player.level);
		Assert.True(App.Player.credits > 0);
		decimal credits = App.Player.credits;
		Assert.True(File.Exists(Path.Combine(data, "PlayerPrefs.json")));

		Session.Boot(data, 1);
		Assert.Equal(credits, App.Player.credits);
		Assert.False(App.Player.isNew);
	}
}
