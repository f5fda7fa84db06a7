/*
 * The game's stored data (App.Storage, also SlotsApp.Data). Data models are read by name through
 * DataStoring, from the saved file when there is one, else from the game's bundled data, and kept
 * once loaded. It also keeps the player's tournament history (in PlayerPrefs), the tournament list
 * from the bundled data and the machines newly unlocked by levelling up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using pririto.storage;

public class Storage
{
	private const string TOURNAMENT_HISTORY_KEY = "tournament_history";

	private DataStoring dataStoring = new DataStoring();
	private Dictionary<string, DataModel> models = new Dictionary<string, DataModel>();
	private List<string> newlyUnlockedLocations = new List<string>();

	public List<Dictionary<string, object>> tournamentHistory;
	public List<Dictionary<string, object>> tournaments;

	public Storage()
	{
		tournamentHistory = LoadTournamentHistory();
		tournaments = new List<Dictionary<string, object>>();
		IDictionary tournamentData = LoadRaw("tournaments");
		IList list = tournamentData != null ? tournamentData["tournaments"] as IList : null;
		if (list != null)
		{
			foreach (object entry in list)
			{
				Dictionary<string, object> tournament = entry as Dictionary<string, object>;
				if (tournament != null)
				{
					tournaments.Add(tournament);
				}
			}
		}
	}

	/// <summary>
	/// The model stored under that name ("knobs" gives the KnobsModel), or null when unknown.
	/// </summary>
	public DataModel getData(string name)
	{
		DataModel model;
		if (models.TryGetValue(name, out model))
		{
			return model;
		}
		IDictionary data = LoadRaw(name) ?? new Dictionary<string, object>();
		switch (name)
		{
			case "knobs":
				model = new KnobsModel(data);
				break;
			default:
				return null;
		}
		models[name] = model;
		return model;
	}

	public KnobsModel getKnobs()
	{
		return (KnobsModel)getData("knobs");
	}

	/// <summary>
	/// The text of a value from the knobs data: data[key], then [index] and [innerIndex] when given
	/// (a number indexes a list, anything else names a key). Empty when there is no such value.
	/// </summary>
	public string getDataForKey(string key, string index, string innerIndex)
	{
		IDictionary data = getKnobs().getPersistentData();
		object value = data != null && data.Contains(key) ? data[key] : null;
		value = Step(value, index);
		value = Step(value, innerIndex);
		return value != null ? value.ToString() : string.Empty;
	}

	private static object Step(object value, string index)
	{
		if (value == null || string.IsNullOrEmpty(index))
		{
			return value;
		}
		int position;
		IList list = value as IList;
		if (list != null && int.TryParse(index, out position))
		{
			return position >= 0 && position < list.Count ? list[position] : null;
		}
		IDictionary dictionary = value as IDictionary;
		return dictionary != null && dictionary.Contains(index) ? dictionary[index] : null;
	}

	public string getPlayerVirtualCurrencies()
	{
		return Json.Serialize(new Dictionary<string, object> { { "credits", App.Player.credits.ToString() } });
	}

	/// <summary>
	/// The machine that unlocks at this player level, or null.
	/// </summary>
	public string IsNewMachineUnlocked(int playerLevel)
	{
		return LevelManager.getNewlyUnlockedMachine(playerLevel);
	}

	public void AddNewlyUnlockedLocations(string location)
	{
		if (!newlyUnlockedLocations.Contains(location))
		{
			newlyUnlockedLocations.Add(location);
		}
	}

	public void SaveTournaments()
	{
		List<object> saved = new List<object>();
		foreach (Dictionary<string, object> entry in tournamentHistory)
		{
			Dictionary<string, object> copy = new Dictionary<string, object>(entry);
			if (copy.ContainsKey("date") && copy["date"] is DateTime)
			{
				copy["date"] = ((DateTime)copy["date"]).ToString("o");
			}
			saved.Add(copy);
		}
		PlayerPrefs.SetString(TOURNAMENT_HISTORY_KEY, Json.Serialize(saved));
		PlayerPrefs.Save();
	}

	private List<Dictionary<string, object>> LoadTournamentHistory()
	{
		List<Dictionary<string, object>> history = new List<Dictionary<string, object>>();
		IList saved = Json.Deserialize(PlayerPrefs.GetString(TOURNAMENT_HISTORY_KEY, "[]")) as IList;
		if (saved == null)
		{
			return history;
		}
		foreach (object item in saved)
		{
			Dictionary<string, object> entry = item as Dictionary<string, object>;
			if (entry == null)
			{
				continue;
			}
			// Restore the types the history screen reads: date as DateTime, rank as int.
			if (entry.ContainsKey("date"))
			{
				entry["date"] = DateTime.Parse(entry["date"].ToString(), null, System.Globalization.DateTimeStyles.RoundtripKind);
			}
			if (entry.ContainsKey("rank"))
			{
				entry["rank"] = Convert.ToInt32(entry["rank"]);
			}
			history.Add(entry);
		}
		return history;
	}

	private IDictionary LoadRaw(string name)
	{
		return dataStoring.LoadData(name) ?? dataStoring.LoadFromResources(name);
	}
}
