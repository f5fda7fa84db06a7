// Stand-in for the game server: a small HTTP server on 127.0.0.1 (a free port) that keeps the players, clubs and events sent to it (in memory, or in
// plain JSON files in a folder that the starts on this machine share), answers only the paths the game calls, and validates no purchase or subscription.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MiniJSON;

namespace GameServer
{
	public static class Server
	{
		static HttpListener listener;
		static string url;
		static readonly Random random = new Random();
		static int lastPlayerId;
		static string folder;

		static readonly Dictionary<string, Dictionary<string, object>> players = new Dictionary<string, Dictionary<string, object>>();
		static readonly Dictionary<string, Dictionary<string, object>> clubs = new Dictionary<string, Dictionary<string, object>>();
		static readonly List<object> events = new List<object>();
		static List<object> tournaments = new List<object>();

		// Starts the server once per process and returns its base URL ("http://127.0.0.1:<port>").
		public static string Start()
		{
			if (url != null)
			{
				return url;
			}
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port;
			listener = new HttpListener();
			listener.Prefixes.Add(url + "/");
			listener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
			return url;
		}

		// Keeps what the server holds in this folder from now on, reading what it holds there (a start of its own); null keeps
		// it in memory only, as it is.
		public static void Open(string folder)
		{
			lock (players)
			{
				Server.folder = folder;
				if (folder == null)
				{
					return;
				}
				Directory.CreateDirectory(folder);
				players.Clear();
				foreach (KeyValuePair<string, object> pair in Read("players.json", new Dictionary<string, object>()))
				{
					players[pair.Key] = (Dictionary<string, object>)pair.Value;
				}
				clubs.Clear();
				foreach (KeyValuePair<string, object> pair in Read("clubs.json", new Dictionary<string, object>()))
				{
					clubs[pair.Key] = (Dictionary<string, object>)pair.Value;
				}
				events.Clear();
				events.AddRange(Read("events.json", new List<object>()));
				tournaments = Read("tournaments.json", new List<object>());
			}
		}

		static T Read<T>(string file, T none)
		{
			string path = Path.Combine(folder, file);
			return File.Exists(path) ? (T)Json.Deserialize(File.ReadAllText(path)) : none;
		}

		// Writes what the server holds to its folder, if it has one.
		static void Save()
		{
			if (folder != null)
			{
				File.WriteAllText(Path.Combine(folder, "players.json"), Json.Serialize(players));
				File.WriteAllText(Path.Combine(folder, "clubs.json"), Json.Serialize(clubs));
				File.WriteAllText(Path.Combine(folder, "events.json"), Json.Serialize(events));
				File.WriteAllText(Path.Combine(folder, "tournaments.json"), Json.Serialize(tournaments));
			}
		}

		static void Serve()
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				HttpListenerRequest request = context.Request;
				string method = request.Headers["X-HTTP-Method-Override"] ?? request.HttpMethod;
				string body;
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
				Dictionary<string, object> data = Json.Deserialize(body) as Dictionary<string, object> ?? new Dictionary<string, object>();
				Dictionary<string, object> answer;
				lock (players)
				{
					answer = Answer(method, request.Url.AbsolutePath.TrimEnd('/'), data);
					Save();
				}
				HttpListenerResponse response = context.Response;
				if (answer == null)
				{
					response.StatusCode = 404;
					answer = new Dictionary<string, object>();
				}
				byte[] bytes = Encoding.UTF8.GetBytes(Json.Serialize(answer));
				response.ContentType = "application/json";
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
				response.Close();
			}
		}

		// The answer to one request, or null for a path the game does not call (404).
		static Dictionary<string, object> Answer(string method, string path, Dictionary<string, object> data)
		{
			string[] parts = path.Split('/');
			string id = parts.Length > 3 ? parts[3] : null;
			if (parts.Length < 3 || parts.Length > 4 || parts[1] != "api")
			{
				return null;
			}
			switch (parts[2] + " " + method)
			{
			case "players POST":
				if (id == null)
				{
					do
					{
						lastPlayerId++;
					}
					while (players.ContainsKey(lastPlayerId.ToString()));
					return NewPlayer(lastPlayerId.ToString(), data);
				}
				return id == "import" ? Import(data) : null;
			case "players PUT":
				return id != null ? UpdatePlayer(id, data) : null;
			case "clubs PUT":
				return id != null ? Contribute(id, data) : null;
			case "clubs GET":
				return id != null ? Leaderboard(id) : null;
			case "events POST":
				events.Add(data);
				return data;
			case "purchases POST":
			case "subscriptions POST":
				return Pair("validated", false);
			case "subscriptions PUT":
				Dictionary<string, object> answer = Pair("success", false);
				answer["subscription"] = new Dictionary<string, object>();
				return answer;
			case "byoc_tournaments PUT":
				// The tournament definitions, as the game's BYOCTournamentDef reads them; none at first.
				tournaments = data.GetValueOrDefault("tournaments") as List<object> ?? new List<object>();
				return Tournaments();
			case "byoc_tournaments GET":
				return Tournaments();
			}
			return null;
		}

		static Dictionary<string, object> Tournaments()
		{
			Dictionary<string, object> answer = Pair("success", true);
			answer["tournaments"] = tournaments;
			return answer;
		}

		// A new player: the server gives the support id and link code.
		static Dictionary<string, object> NewPlayer(string id, Dictionary<string, object> data)
		{
			Dictionary<string, object> player = new Dictionary<string, object>(data);
			player["id"] = id;
			player["support"] = string.Format("{0:0000}-{1:0000}-{2:0000}", random.Next(10000), random.Next(10000), players.Count + 1);
			player["link_code"] = random.Next(1000000).ToString("000000");
			players[id] = player;
			return player;
		}

		// Keeps what is sent; the id, support id and link code stay the server's. An id the server
		// does not know (another server's) is kept as a player under that id with the codes the client sends.
		static Dictionary<string, object> UpdatePlayer(string id, Dictionary<string, object> data)
		{
			Dictionary<string, object> player;
			if (!players.TryGetValue(id, out player))
			{
				player = new Dictionary<string, object>(data);
				player["id"] = id;
				players[id] = player;
			}
			foreach (KeyValuePair<string, object> pair in data)
			{
				if (pair.Key != "id" && pair.Key != "support" && pair.Key != "link_code")
				{
					player[pair.Key] = pair.Value;
				}
			}
			return player;
		}

		// The player saved under this support id and link code, or not found.
		static Dictionary<string, object> Import(Dictionary<string, object> data)
		{
			foreach (Dictionary<string, object> player in players.Values)
			{
				if (Equals(player["support"], data.GetValueOrDefault("support")) && Equals(player["link_code"], data.GetValueOrDefault("link_code")))
				{
					return player;
				}
			}
			return null;
		}

		// The milestones of a club's score and the credits each one reached adds to the club's bonus of the day (the
		// game shows them with its economy's multiplier, which is 1 for this game).
		static readonly int[] milestones = { 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000 };
		static readonly int[] milestoneRewards = { 15, 25, 50, 75, 125, 250, 750, 1250, 2500, 7500, 12500, 25000 };

		// Each player has a club of their own; what the player sends is kept and a contribution adds
		// to the club's score and to its milestone bonus. No day ends here: no rank, MVP or
		// yesterday's bonus is given.
		static Dictionary<string, object> Contribute(string id, Dictionary<string, object> data)
		{
			Dictionary<string, object> club = Club(id);
			Dictionary<string, object> member = (Dictionary<string, object>)((List<object>)club["members"])[0];
			member["name"] = data.GetValueOrDefault("name", member["name"]);
			member["avatar"] = data.GetValueOrDefault("avatar", member["avatar"]);
			member["fbid"] = data.GetValueOrDefault("fbid", member["fbid"]);
			int contribution = Convert.ToInt32(data.GetValueOrDefault("contribution", 0));
			member["contribution"] = (int)member["contribution"] + contribution;
			club["score"] = (int)club["score"] + contribution;
			int bonus = 0;
			for (int i = 0; i < milestones.Length && milestones[i] <= (int)club["score"]; i++)
			{
				bonus += milestoneRewards[i];
			}
			club["current_bonus"] = bonus;
			club["ranked_on"] = DateTime.UtcNow.ToString("yyyy-MM-dd");
			club["leaderboard_rank"] = Rank(club);
			return club;
		}

		// The clubs ranked by score: the fifty above the player's club, it and the fifty below, and the top ten.
		static Dictionary<string, object> Leaderboard(string id)
		{
			Dictionary<string, object> club = Club(id);
			List<Dictionary<string, object>> ranked = Ranked();
			List<object> leaderboard = new List<object>();
			foreach (Dictionary<string, object> each in ranked)
			{
				Dictionary<string, object> row = Pair("name", each["name"]);
				row["score"] = each["score"];
				leaderboard.Add(row);
			}
			Dictionary<string, object> answer = Pair("success", true);
			int rank = ranked.IndexOf(club) + 1;
			int first = Math.Max(rank - 51, 0);
			answer["leaderboard_rank"] = rank;
			answer["leaderboard"] = leaderboard.GetRange(first, Math.Min(101, leaderboard.Count - first));
			answer["leaderboard_top"] = leaderboard.GetRange(0, Math.Min(10, leaderboard.Count));
			return answer;
		}

		static Dictionary<string, object> Club(string id)
		{
			Dictionary<string, object> club;
			if (!clubs.TryGetValue(id, out club))
			{
				Dictionary<string, object> member = Pair("me", true);
				member["id"] = id;
				member["name"] = "";
				member["avatar"] = 0;
				member["fbid"] = "";
				member["vip"] = 0;
				member["contribution"] = 0;
				member["mvp_bonus"] = 0;
				club = Pair("success", true);
				club["name"] = "Club " + id;
				club["score"] = 0;
				club["rank_bonus"] = 0;
				club["current_bonus"] = 0;
				club["previous_bonus"] = 0;
				club["members"] = new List<object> { member };
				club["commendables"] = new List<object>();
				club["commendations"] = new List<object>();
				club["ranked_on"] = DateTime.UtcNow.ToString("yyyy-MM-dd");
				clubs[id] = club;
			}
			return club;
		}

		static List<Dictionary<string, object>> Ranked()
		{
			List<Dictionary<string, object>> ranked = new List<Dictionary<string, object>>(clubs.Values);
			ranked.Sort((a, b) => ((int)b["score"]).CompareTo((int)a["score"]));
			return ranked;
		}

		static int Rank(Dictionary<string, object> club)
		{
			return Ranked().IndexOf(club) + 1;
		}

		static Dictionary<string, object> Pair(string key, object value)
		{
			Dictionary<string, object> answer = new Dictionary<string, object>();
			answer[key] = value;
			return answer;
		}
	}
}
