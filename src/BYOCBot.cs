/*
 * Simulates one computer-controlled tournament entrant with a score and a behavior code. runBot
 * spends the bot's queued plays: for each play it picks a bet from the behavior, adds the wager to
 * a returned total, and adds a randomly drawn win multiple of that wager to the score. The win
 * table lives in static fields built once for all bots. CompareTo ranks bots by score.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;
using System.Linq;

public class BYOCBot : IComparable
{
  /// <summary>
  /// Stored as a plain int in behavior; 0 makes runBot skip all play, and 1 leaves the bet at the
  /// baseline passed in.
  /// </summary>
  public enum Behaviors
  {
    Inactive = 0,
    Baseline = 1,
    Doppel = 2,
    Doppel2x = 3,
    Doppel5x = 4,
    Doppel10x = 5,
    Pacekeeper = 6,
    Rand = 7,
    Min = 8,
    Low = 9,
    Median = 10,
    Max = 11
  };

  public decimal score;
  public int behavior;
  public int playsToMake;
  public int botNumber = 1;
  /// <summary>
  /// Multiplies each bet, both in the wager total and in the score gain.
  /// </summary>
  public int lineCount = 30;

  /// <summary>
  /// Shared by all bots, and the index that winRoller rolls selects an entry of winList, so both
  /// must be filled in the same order.
  /// </summary>
  private static RandomSet winRoller = null;
  private static List<decimal> winList = new List<decimal>();
  private static int numBots = 0;

  private static void initRoller()
  {
    if (winRoller == null)
    {
      winRoller = new RandomSet();
      winRoller.replacement = true;
      // Each line pairs the multiple at list position k with the number given for index k; index
      // 0, which wins nothing, gets by far the largest number, 580.
      winList.Add((0));         winRoller.add(0, 580);
      winList.Add(0.1m);        winRoller.add(1, 60);
      winList.Add(0.2m);        winRoller.add(2, 50);
      winList.Add(0.3m);        winRoller.add(3, 40);
      winList.Add(0.4m);        winRoller.add(4, 40);
      winList.Add(0.5m);        winRoller.add(5, 30);
      winList.Add(0.6m);        winRoller.add(6, 30);
      winList.Add(0.7m);        winRoller.add(7, 20);
      winList.Add(0.8m);        winRoller.add(8, 20);
      winList.Add(0.9m);        winRoller.add(9, 15);
      winList.Add((1));         winRoller.add(10, 10);
      winList.Add(1.5m);        winRoller.add(11, 10);
      winList.Add((2));         winRoller.add(12, 10);
      winList.Add(2.5m);        winRoller.add(13, 10);
      winList.Add((3));         winRoller.add(14, 10);
      winList.Add((4));         winRoller.add(15, 10);
      winList.Add((5));         winRoller.add(16, 10);
      winList.Add((6));         winRoller.add(17, 10);
      winList.Add((8));         winRoller.add(18, 7);
      winList.Add((10));        winRoller.add(19, 6);
      winList.Add((12));        winRoller.add(20, 5);
      winList.Add((15));        winRoller.add(21, 5);
      winList.Add((20));        winRoller.add(22, 5);
      winList.Add((25));        winRoller.add(23, 3);
      winList.Add((30));        winRoller.add(24, 1);
      winList.Add((35));        winRoller.add(25, 1);
      winList.Add((40));        winRoller.add(26, 1);
      winList.Add((50));        winRoller.add(27, 1);

    }
  }

  public BYOCBot(decimal score, int behavior)
  {
    numBots++;
    botNumber = numBots;
    initRoller();
    this.score = score;
    this.behavior = behavior;
  }

  public decimal runBot(decimal dropch, decimal baselineBet, decimal playerScore)
  {
    // Each tourneyBoost threshold reached adds one to the drop-out chance, so a boost of 9 adds 3.
    if (BYOCTournamentManager.tourneyBoost >= 5)
      dropch += 1m;
    if (BYOCTournamentManager.tourneyBoost >= 7)
      dropch += 1m;
    if (BYOCTournamentManager.tourneyBoost >= 9)
      dropch += 1m;
    if (BYOCTournamentManager.tourneyBoost >= 12)
      dropch += 1m;
    if (BYOCTournamentManager.tourneyBoost >= 15)
      dropch += 1m;
    decimal bet = 0;
    // Runs once per queued play and stops early once the bot drops out.
    while (behavior != 0 && playsToMake > 0)
    {
      decimal nbet=baselineBet;
      decimal creditBet = CurrencyMode.getCreditBetMode();
      if (SlotsEngine.Instance != null)
        creditBet = SlotsEngine.Instance.betLevelSelection;
      if (behavior == (int) Behaviors.Min)
        nbet = Economy.getBet(0);
      if (behavior == (int) Behaviors.Low)
        nbet = Economy.getBet(Economy.getBetCount()/4);
      if (behavior == (int) Behaviors.Median)
        nbet = Economy.getBet(Economy.getBetCount()/2);
      if (behavior == (int) Behaviors.Max)
        nbet = Economy.getBet(Economy.getBetCount()-1);
      if (behavior == (int) Behaviors.Rand)
        nbet = Economy.getBet(RandomSet.singleInRange(0, Economy.getBetCount()-1));
      if (behavior == (int) Behaviors.Doppel)
        nbet = creditBet;
      if (behavior == (int) Behaviors.Doppel2x)
        nbet = creditBet * 2;
      if (behavior == (int) Behaviors.Doppel5x)
        nbet = creditBet * 5;
      if (behavior == (int) Behaviors.Doppel10x)
        nbet = creditBet * 10;
      if (behavior == (int) Behaviors.Pacekeeper)
      {
        int index = Economy.getBetCount()-1;
        // Steps down from the top bet index while the bet times lineCount exceeds the player's
        // lead over this bot, stopping at index 0; a bot already ahead ends at index 0, and the
        // baseline then acts as a floor.
        while (index > 0 && Economy.getBet(index) * lineCount > playerScore - score)
          index--;
        nbet = Math.Max(Economy.getBet(index), baselineBet);
      }

      bet += lineCount * nbet;
      decimal winMult = winList[winRoller.roll(false)];
      // With nbet 100, 30 lines and a 1.5 multiple, score gains 4500 while bet grows by 3000.
      score += (winMult) * nbet * lineCount;
      // With dropch 3 the threshold is 300; a roll under it sets behavior to 0, which ends this
      // loop and every later call.
      if (RandomSet.singleInRange(0, 9999) < (dropch * 100))
        behavior = 0;
      playsToMake--;
    }
    // Total wagered across this call's plays, which the caller feeds into the prize pool.
    return bet;
  }

  /// <summary>
  /// Order is reversed so that sorting a list of bots puts the highest score first; equal scores
  /// compare as 0.
  /// </summary>
  public int CompareTo(object obj)
  {
    if (((BYOCBot) obj).score > score)
      return 1;
    else if (((BYOCBot) obj).score < score)
      return -1;
    return 0;
  }
}
