using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System.Linq;

public class BYOCTournament
{
  private const int maxSecs = 60; //If the time is greatly off, perform this many virtual plays

  public String name = "TournamentName";
  public List<BYOCBot> botList = new List<BYOCBot>();
  public List<String> machineList = new List<String>();
  public DateTime lastTimestamp;
  public DateTime timeEnd;
  public int totalPlayers = 1;
  public decimal secondsTilNewBots;
  public decimal secondsTilBotsPlay;
  public decimal botPlayRate = 8m;
  public decimal botDropOutChance = 3m;
  public decimal newBotInterval = 100m;
  public int newBotCountBase = 5;
  public int newBotCountRange = 5;
  private List<int> botProfileWeights = new List<int>();

  public int botsNeedToPlay; //Only applies to 'seq' bots
  public decimal playerScore;
  public decimal baselineBetLevel = 2500000;

  public decimal prize;

  RandomSet botProfileRoller = new RandomSet();

  public BYOCTournament()
  {
  }

  public BYOCTournament(Dictionary<String, object> data)
  {
    deserialize(data);
  }

  public void addBot()
  {
    if (botProfileRoller.count() == 0)
    {
      setupDefaultBotProfileWeights();
    }
    botList.Add(new BYOCBot(0, botProfileRoller.roll(false)));
    totalPlayers++;
  }

  public void setupBotProfileWeights(List<int> bpw)
  {
    botProfileWeights.Clear();
    botProfileWeights.AddRange(bpw);
    botProfileRoller.clear();
    botProfileRoller.replacement = true;
    for (int i=0; i<botProfileWeights.Count; i++)
    {
      botProfileRoller.add(i+1, botProfileWeights[i]);
    }
  }

  public void setupDefaultBotProfileWeights()
  {
    List<int> defaults = new List<int>();
    defaults.AddRange(new int[] { 25, 25, 25, 10, 5, 10 });
    setupBotProfileWeights(defaults);
  }

  public void incPrize(decimal spend)
  {
    prize += spend * 0.001m;
  }

  public bool detectTimeCheat()
  {
    if (System.DateTime.Now.Subtract(lastTimestamp).TotalSeconds < -10)
      return true;
    return false;
  }

  public void performTime(int maxCatchUpSeconds=maxSecs)
  {
    int secondsToRun;
    int skippedSeconds;
    //We are going to run now
    {
      //Calculate exactly how many seconds elapsed since the last time we checked
      int secondsElapsed = (int) System.DateTime.Now.Subtract(lastTimestamp).TotalSeconds;

      //Don't run anything if the tourney is done
      if (System.DateTime.Now.Subtract(timeEnd).TotalSeconds > 0)
      {
        //But take away the amount of secs that passed to advance past the timeEnd
        secondsElapsed = (int) timeEnd.Subtract(lastTimestamp).TotalSeconds;
      }

      //If we haven't incremented any time, quit running
      if (secondsElapsed <= 0)
        return;

      //If significant time passed, only run up to a maximum #seconds at once
      skippedSeconds = secondsElapsed - maxCatchUpSeconds;

      //Only perform the #seconds that we need to (either the amount that passed or the max)
      secondsToRun = Math.Min(secondsElapsed, maxCatchUpSeconds);
    }
    //Run the number of required seconds
    while (secondsToRun > 0)
    {
      secondsToRun--;
      //Determine if bots need to play
      if ((secondsTilBotsPlay-=1m) <= 0)
      {
        for (int i=0; i<botList.Count; i++)
        {
          botList[i].playsToMake++;
          botsNeedToPlay++;
        }
        secondsTilBotsPlay += botPlayRate;
      }

      //Determine if new bots are to be added
      if ((secondsTilNewBots-=1m) <= 0)
      {
        int botsToAdd = newBotCountBase + RandomSet.singleInRange(0, newBotCountRange);
        while (botsToAdd > 0)
        {
          addBot();
          botsToAdd--;
        }
        secondsTilNewBots += newBotInterval;
      }
    }
    //After performing all these fast seconds, increment the timestamp to NOW
    //Unless we skipped a bunch of time, in which we increment a bit, leaving it further in the past
    //It will be NOW on the next call
    if (skippedSeconds > 0)
      lastTimestamp = DateTime.Now.AddSeconds(-skippedSeconds);
    else
      lastTimestamp = DateTime.Now;
  }

  public void runBots()
  {
    if (botsNeedToPlay > 0)
    {
      //Save the bot we want to remove for later
      BYOCBot botToRemove = null;

      //For all the bots...
      for (int i=0; i<botList.Count; i++)
      {
        //If it still plays, see how much it gets
        if (botList[i].behavior != (int) BYOCBot.Behaviors.Inactive)
        {
          incPrize(botList[i].runBot(botDropOutChance, baselineBetLevel, playerScore));
        }
        else //Otherwise it dropped out, and is setup to be removed
        {
          if (botToRemove == null || botToRemove.score > botList[i].score)
            botToRemove = botList[i];
        }
      }

      //Mark that they don't need more play
      botsNeedToPlay = 0;

      //Sort the array so players get placed
      botList.Sort();

      //Remove any removable bot if its far enough behind the player
      if (botToRemove != null && botList.IndexOf(botToRemove) > getPlayerPlace()+2)
        botList.Remove(botToRemove);
    }
  }

  public int getPlayerPlace()
  {
    int place = 1;
    for (int i=0; i<botList.Count; i++)
    {
      if (botList[i].score > playerScore)
        place++;
    }
    return place;
  }

  public decimal getPlayerPayout()
  {
    decimal payreturn = getPayoutAtPlace(getPlayerPlace());
    return payreturn;

  }

  public double getSecondsLeft()
  {
    return timeEnd.Subtract(System.DateTime.Now).TotalSeconds;
  }

  public BYOCBot getBotAtPlace(int place)
  {
    int baseindex = getPlayerPlace();
    if (place > baseindex)
      place--;
    return botList[place-1];
  }

  public decimal getPayoutAtPlace(int place)
  {
    if (totalPlayers <= 100)
      return getTop25Payout(place);
    return getTop50Payout(place);
  }
  private decimal getTop10Payout(int place)
  {
    if (place == 1)
      return Math.Truncate(prize * 0.400m);
    if (place == 2)
      return Math.Truncate(prize * 0.250m);
    if (place == 3)
      return Math.Truncate(prize * 0.125m);
    if (place <= 5)
      return Math.Truncate(prize * 0.05m);
    if (place <= 10)
      return Math.Truncate(prize * 0.025m);
    return 0m;
  }
  private decimal getTop25Payout(int place)
  {
    if (place == 1)
      return Math.Truncate(prize * 0.350m);
    if (place == 2)
      return Math.Truncate(prize * 0.200m);
    if (place == 3)
      return Math.Truncate(prize * 0.100m);
    if (place <= 5)
      return Math.Truncate(prize * 0.05m);
    if (place <= 10)
      return Math.Truncate(prize * 0.02m);
    if (place <= 25)
      return Math.Truncate(prize * 0.01m);
    return 0m;
  }
  private decimal getTop50Payout(int place)
  {
    if (place == 1)
      return Math.Truncate(prize * 0.300m);
    if (place == 2)
      return Math.Truncate(prize * 0.150m);
    if (place == 3)
      return Math.Truncate(prize * 0.075m);
    if (place <= 5)
      return Math.Truncate(prize * 0.05m);
    if (place <= 10)
      return Math.Truncate(prize * 0.02m);
    if (place <= 25)
      return Math.Truncate(prize * 0.01m);
    if (place <= 50)
      return Math.Truncate(prize * 0.005m);
    return 0m;
  }

  public Dictionary<String, object> serialize()
  {
    Dictionary<String, object> data = new Dictionary<String, object>();
    data.Add("n", name);
    data.Add("lt", lastTimestamp.ToString());
    data.Add("te", timeEnd.ToString());
    data.Add("stnb", secondsTilNewBots.ToString());
    data.Add("stbp", secondsTilBotsPlay.ToString());
    data.Add("ps", playerScore.ToString());
    data.Add("p", prize.ToString());
    data.Add("bpr", botPlayRate.ToString());
    data.Add("bdoc", botDropOutChance.ToString());
    data.Add("nbi", newBotInterval.ToString());
    data.Add("nbcb", newBotCountBase);
    data.Add("nbcr", newBotCountRange);
    data.Add("ml", machineList);
    data.Add("tp", totalPlayers);
    List<List<String>> bb = new List<List<string>>();
    foreach (BYOCBot bot in botList)
    {
      while (bb.Count < bot.behavior+1)
        bb.Add(new List<String>());
      bb[bot.behavior].Add(bot.score.ToString("0"));
    }
    data.Add("bots", bb);
    data.Add("bpw", botProfileWeights);
    data.Add("bbl", baselineBetLevel.ToString());
    return data;
  }

  public void deserialize(Dictionary<String, object> data)
  {
    name = data["n"].ToString();
    lastTimestamp = DateTime.Parse((String) data["lt"]);
    timeEnd = DateTime.Parse((String) data["te"]);
    secondsTilNewBots = decimal.Parse(data["stnb"].ToString());
    secondsTilBotsPlay = decimal.Parse(data["stbp"].ToString());
    playerScore = decimal.Parse((String) data["ps"]);
    prize = decimal.Parse((String) data["p"]);
    botPlayRate = decimal.Parse(data["bpr"].ToString());
    botDropOutChance = decimal.Parse(data["bdoc"].ToString());
    newBotInterval = decimal.Parse(data["nbi"].ToString());
    newBotCountBase = (int) data["nbcb"];
    newBotCountRange = (int) data["nbcr"];
    List<object> dmachineList = (List<object>) data["ml"];
    foreach (String s in dmachineList)
      machineList.Add(s);
    totalPlayers = (int) data["tp"];
    if (data.ContainsKey("bpw"))
    {
      List<object> dbpw = (List<object>) data["bpw"];
      List<int> bpw = dbpw.Select(item => (int) item).ToList();
      setupBotProfileWeights(bpw);
    }
    else
    {
      setupDefaultBotProfileWeights();
    }
    if (data.ContainsKey("bbl"))
    {
      baselineBetLevel = decimal.Parse(data["bbl"].ToString());
    }
    if (data.ContainsKey("bots"))
    {
      IList bots = (IList) data["bots"];
      for (int i=0; i<bots.Count; i++)
      {
        IList b = (IList) bots[i];
        foreach (String s in b)
        {
          botList.Add(new BYOCBot(decimal.Parse(s), i));
        }
      }
    }
    else
    {
      IList min = (IList) data["min"];
      IList mid = (IList) data["mid"];
      IList max = (IList) data["max"];
      IList rnd = (IList) data["rand"];
      IList dn = (IList) data["done"];
      foreach (String s in min)
        botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Inactive));
      foreach (String s in mid)
        botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Baseline));
      foreach (String s in max)
        botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Doppel));
      foreach (String s in rnd)
        botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Doppel2x));
      foreach (String s in dn)
        botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Doppel5x));

      if (data.ContainsKey("low"))
      {
        IList low = (IList) data["low"];
        foreach (String s in low)
          botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Doppel10x));
      }
      if (data.ContainsKey("dop"))
      {
        IList dop = (IList) data["dop"];
        foreach (String s in dop)
          botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Pacekeeper));
      }
      if (data.ContainsKey("dop2"))
      {
        IList dop2 = (IList) data["dop2"];
        foreach (String s in dop2)
          botList.Add(new BYOCBot(decimal.Parse(s), (int) BYOCBot.Behaviors.Rand));
      }
    }
  }
}
