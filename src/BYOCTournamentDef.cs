/*
 * Holds a tournament's settings, read from a positional JSON array, and builds running tournaments
 * from them. createTourney copies the settings, seeds the starting bots and aligns the start to a
 * repeating cycle counted from midnight. updateTourney later pushes changed settings into an
 * existing tournament of the same name, leaving its bots, scores and prize alone.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System.Linq;

public class BYOCTournamentDef
{
  public String name = "Tournament";
  /// <summary>
  /// Length of one cycle; also the step used to find the current cycle start.
  /// </summary>
  public int durationSeconds = 3600;
  /// <summary>
  /// Minutes after midnight at which the cycle grid begins.
  /// </summary>
  public int cycleStartOffset;
  public List<String> machineList = new List<String>();
  public decimal initialPrize;
  public int initialBotCountLow = 20, initialBotCountHigh = 30;
  public decimal botPlayRate = 5m;
  public decimal botDropOutChance = 3m;
  public decimal newBotCreateRate = 5m;
  public int newBotCreateBaseLow = 1, newBotCreateBaseHigh = 3;
  public int newBotCreateRange = 2;
  public List<int> botProfileWeights = new List<int>();
  public decimal baselineBetLevel = 2500000;

	public BYOCTournamentDef ()
	{

	}

  public void loadJSON(String defstr)
  {
    loadDefObject((IList) MiniJSON.Json.Deserialize(defstr));
  }

  /// <summary>
  /// Fields are read in a fixed order, one array element each, and reading stops at the array's
  /// end, so a short array leaves the later fields at their defaults; machine ids and weights are
  /// added to the existing lists.
  /// </summary>
  public void loadDefObject(IList defobj)
  {
    int i = 0;
    if (i < defobj.Count)
      name = defobj[i++].ToString();
    if (i < defobj.Count)
      durationSeconds = int.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      cycleStartOffset = int.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
    {
      IList machines = (IList) defobj[i++];
      foreach (String machineId in machines)
      {
        machineList.Add(machineId);
      }
    }
    if (i < defobj.Count)
      initialPrize = decimal.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      initialBotCountLow = int.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      initialBotCountHigh = int.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      botPlayRate = decimal.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      botDropOutChance = decimal.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      newBotCreateRate = decimal.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      newBotCreateBaseLow = int.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      newBotCreateBaseHigh = int.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
      newBotCreateRange = int.Parse(defobj[i++].ToString());
    if (i < defobj.Count)
    {
      IList bpw = (IList) defobj[i++];
      foreach (object weight in bpw)
      {
        botProfileWeights.Add(int.Parse(weight.ToString()));
      }
    }
    if (i < defobj.Count)
      baselineBetLevel = decimal.Parse(defobj[i++].ToString());
  }

  /// <summary>
  /// Creates a tourney from this tournament definition.
  /// </summary>
  /// <returns>The tourney.</returns>
  public BYOCTournament createTourney()
  {
    BYOCTournament tourney = new BYOCTournament();
    tourney.name = name;
    tourney.machineList.AddRange(machineList);
    tourney.prize = initialPrize;
    // Weights must be set before addBot runs; if the list is empty, the roller stays empty and
    // addBot falls back to the default weights.
    tourney.setupBotProfileWeights(botProfileWeights);
    int count = RandomSet.singleInRange(initialBotCountLow, initialBotCountHigh);
    // The pre-decrement runs the body exactly count times, so a count of 25 adds 25 bots.
    while (--count >= 0)
      tourney.addBot();
    tourney.botPlayRate = botPlayRate;
    tourney.botDropOutChance = botDropOutChance;
    tourney.newBotInterval = newBotCreateRate;
    tourney.newBotCountBase = RandomSet.singleInRange(newBotCreateBaseLow, newBotCreateBaseHigh);
    tourney.newBotCountRange = newBotCreateRange;
    tourney.baselineBetLevel = baselineBetLevel;

    // Calculate the last interval
    DateTime now = DateTime.Now;
    // Starts at today's midnight plus the offset, then steps forward whole durations until now is
    // at most one duration past it; with 3600 seconds, no offset and now at 10:30, it lands on
    // 10:00.
    DateTime lastInterval = now.Subtract(now.TimeOfDay).AddMinutes(cycleStartOffset);
    while (now.Subtract(lastInterval).TotalSeconds > durationSeconds)
    {
      lastInterval = lastInterval.AddSeconds(durationSeconds);
    }
    tourney.lastTimestamp = lastInterval;
    tourney.timeEnd = lastInterval.AddSeconds(durationSeconds+5);
    // Seconds from now back to the cycle start, zero or negative once the cycle has begun (-1800
    // in the 10:30 example); since lastTimestamp is the cycle start, performTime catches up on the
    // elapsed time.
    tourney.secondsTilBotsPlay = (int) lastInterval.Subtract(now).TotalSeconds;
    tourney.secondsTilNewBots = tourney.secondsTilBotsPlay + newBotCreateRate;

    return tourney;
  }

  public void updateTourney(BYOCTournament tourney)
  {
    if (tourney.name != name)
      return;
    tourney.machineList.Clear();
    tourney.machineList.AddRange(machineList);
    tourney.setupBotProfileWeights(botProfileWeights);
    tourney.botPlayRate = botPlayRate;
    tourney.botDropOutChance = botDropOutChance;
    tourney.newBotInterval = newBotCreateRate;
    // The new-bot base count is rolled again on every update.
    tourney.newBotCountBase = RandomSet.singleInRange(newBotCreateBaseLow, newBotCreateBaseHigh);
    tourney.newBotCountRange = newBotCreateRange;
    tourney.baselineBetLevel = baselineBetLevel;
  }

}
