using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Billing;
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

// What the tests of the game's jobs share: the log they read errors from, a returning player in the lobby,
// entering a machine and spinning as a player does.
public abstract class PlayerTests : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected PlayerTests()
	{
		Console.SetOut(log);
		// The welcome of a session's first lobby holds the window queue for a while; the tests start past it.
		Welcome.sessionPlays = 1;
	}

	public void Dispose()
	{
		// Purchases unpaid, the game SLOTS and the game's clock today again, for the tests after one that changed them.
		StoreBilling.Answer = StoreBilling.Cancel;
		ApplicationConfigPrefab.Game = GlobalGameNames.GameNames.SLOTS;
		DateTimeCheat.Days = 0;
		Console.SetOut(console);
	}

	static int seed;

	// A returning player with this level, credits and experience (their saved data), in the lobby; the seed fixes the spins
	// (the game server keeps what it holds in this folder, if one is named).
	protected static Session ReturningPlayer(int level, decimal credits, decimal experience, int seed = 3, string server = null)
	{
		PlayerTests.seed = seed;
		string data = StartTests.NewDataFolder();
		Session.Boot(data, seed, server);
		PlayerPrefs.SetInt("player_level", level);
		PlayerPrefs.SetString("player_credits", credits.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetString("player_experience", experience.ToString(CultureInfo.InvariantCulture));
		// Today's periodic bonus is collected: the lobby opens no bonus window.
		PlayerPrefs.SetString("player_last_daily_credits", DateTime.UtcNow.ToString());
		PlayerPrefs.Save();
		Session session = Session.Boot(data, seed, server);
		// The lobby spawns its machine buttons over its first frames.
		session.Wait(3f);
		return session;
	}

	// A returning player (as above) whose saved data also holds these keys and values (strings, ints or floats).
	protected static Session ReturningPlayer(int level, decimal credits, params object[] prefs)
	{
		ReturningPlayer(level, credits, 0);
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is int)
				PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
			else if (prefs[i + 1] is float)
				PlayerPrefs.SetFloat((string)prefs[i], (float)prefs[i + 1]);
			else
				PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		}
		PlayerPrefs.Save();
		Session session = Session.Boot(Application.persistentDataPath, 3);
		session.Wait(3f);
		return session;
	}

	protected static string HoursAgo(double hours)
	{
		return DateTime.UtcNow.AddHours(-hours).ToString();
	}

	// Economy's statics outlive a start (another game's init may leave some unset): what a test saves before it runs
	// as another game and puts back after.
	protected static Dictionary<FieldInfo, object> SaveEconomy()
	{
		Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
		foreach (FieldInfo field in typeof(Economy).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!field.IsLiteral && !field.IsInitOnly)
				saved[field] = Copy(field.GetValue(null));
		}
		return saved;
	}

	protected static void RestoreEconomy(Dictionary<FieldInfo, object> saved)
	{
		foreach (KeyValuePair<FieldInfo, object> value in saved)
			value.Key.SetValue(null, Copy(value.Value));
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		if (value is System.Collections.IList && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	protected static void EnterMachine(Session session, string machine)
	{
		Assert.True(session.Tap("MachineDisplayRoot_" + machine), machine);
		session.Wait(1.5f);
		Assert.True(GameScene.Name == Application.loadedLevelName, machine + " not entered");
		Assert.Equal(machine, LevelManager.CurrentLevel.levelName);
		// The spins depend on the seed alone, not on what the lobby drew before.
		Host.Seed(seed);
	}

	protected static decimal Number(string label)
	{
		return decimal.Parse(label, NumberStyles.Number, CultureInfo.CurrentCulture);
	}

	protected static string Shown(decimal value)
	{
		return value.ToString(Game.numberFormatInt);
	}

	// Taps spin and waits until the spin (and any free spins or respins it brings) is over and the button reads "spin!" again.
	protected static void SpinAndWait(Session session)
	{
		Assert.True(session.Tap("SpinButton"));
		WaitForSpinEnd(session);
	}

	protected static void WaitForSpinEnd(Session session)
	{
		int idle = 0;
		for (float waited = 0f; waited < 90f && idle < 4; waited += 0.5f)
		{
			session.Wait(0.5f);
			idle = session.Label("SpinButton/SpinLabel") == "spin!" ? idle + 1 : 0;
		}
		Assert.Equal("spin!", session.Label("SpinButton/SpinLabel"));
	}

	// Runs the game in steps until the condition holds or the time is up.
	protected static void WaitUntil(Session session, Func<bool> done, float seconds, float step)
	{
		for (float waited = 0f; waited < seconds && !done(); waited += step)
		{
			session.Wait(step);
		}
	}

	// Everything the game logged so far.
	protected string Logged()
	{
		return log.ToString();
	}

	protected string Errors()
	{
		List<string> errors = new List<string>();
		foreach (string line in log.ToString().Split('\n'))
		{
			if (line.StartsWith("ERROR"))
			{
				errors.Add(line);
			}
		}
		return string.Join("\n", errors);
	}
}
