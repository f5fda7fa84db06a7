// The start: plays the part of Unity's player. Boots the engine stand-in (--data DIR, --seed N, --game NAME,
// --server DIR, the folder where the game server keeps what it holds, shared by the starts that name it, and
// --tournaments FILE, BYOC tournament definitions for the game server), registers the scenes built in code and reads
// typed commands: tap NAME-or-PATH, wait SECONDS, type TEXT (into the tapped text field),
// key KEYCODE, deeplink LINK (as the platform hands one to the game), show, quit.
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Path.Combine(Path.GetTempPath(), "slots-data");
			int seed = 1;
			string server = null;
			string tournaments = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data")
				{
					data = args[i + 1];
				}
				else if (args[i] == "--seed")
				{
					seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
				}
				else if (args[i] == "--game")
				{
					ApplicationConfigPrefab.Game = (GlobalGameNames.GameNames)Enum.Parse(typeof(GlobalGameNames.GameNames), args[i + 1]);
				}
				else if (args[i] == "--server")
				{
					server = args[i + 1];
				}
				else if (args[i] == "--tournaments")
				{
					tournaments = args[i + 1];
				}
			}
			if (tournaments != null)
			{
				// As an operator does: the BYOC tournament definitions put on the game server before the game asks.
				GameServer.Server.Open(server);
				using (HttpClient client = new HttpClient())
				{
					StringContent body = new StringContent(File.ReadAllText(tournaments), Encoding.UTF8, "application/json");
					client.PutAsync(GameServer.Server.Start() + "/api/byoc_tournaments", body).Result.EnsureSuccessStatusCode();
				}
			}
			Session session = Session.Boot(data, seed, server);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] parts = line.Trim().Split(new[] { ' ' }, 2);
				string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
				switch (parts[0])
				{
					case "tap":
						Console.WriteLine(session.Tap(arg) ? "tapped " + arg : "nothing to tap: " + arg);
						break;
					case "wait":
						session.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
						break;
					case "type":
						session.Type(arg);
						break;
					case "deeplink":
						if (!session.Deeplink(arg))
						{
							Console.WriteLine("cannot read link: " + arg);
						}
						break;
					case "turn":
						session.Turn();
						break;
					case "key":
						session.Key(arg);
						break;
					case "show":
						Console.Write(session.Show());
						break;
					case "quit":
						session.Quit();
						return 0;
					case "":
						break;
					default:
						Console.WriteLine("commands: tap NAME-or-PATH, wait SECONDS, type TEXT, key KEYCODE, deeplink LINK, show, quit");
						break;
				}
				if (EngineHost.Host.HasQuit)
				{
					return 0;
				}
			}
			session.Quit();
			return 0;
		}
	}
}
