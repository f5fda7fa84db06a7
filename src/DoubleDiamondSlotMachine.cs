using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DoubleDiamondSlotMachine : SlotMachine
{
	protected int nudgeSteps;
	protected int nudgedReelData;
	protected string floatingSymbol = "02";
	protected HashSet<string> nudgeDownSymbols = new HashSet<string>();
	protected HashSet<string> nudgeUpSymbols = new HashSet<string>();
	protected RandomSet mainGameReelRoller = new RandomSet();

	public DoubleDiamondSlotMachine()
	{ }

	protected override void InitMachineData()
	{
		type = MachineType.DoubleDiamond;

		numberOfReels = 3;
		numberOfRows = 3;
		waysPay = false;

		hitrateAvg = .1522m;

		freespinSymbolsToTrigger = 1;
		freespinHitrate = 148.0m;
		freespinRTP = .2621m;

		minigameSymbolsToTrigger = 1;
		minigameHitrate = 87.79m;
		minigameRTP = .2454m;

		dalneVexFactor = 25;

		// 				 0          1          2
		lineStrings = new int[][] {
			new int[] {  1 ,  1 ,  1 },
			new int[] {  0 ,  0 ,  0 },
			new int[] {  2 ,  2 ,  2 },
		};

		reelsData = new string[][]{
			// reel strips for main game
			new string[]{
				  "03" , "01",
				  "06" , "01",
				  "05" , "01",
				  "08" , "01",
				 "12"  , "01",
				 "09"  , "01",
				 "wi" , "01",
				  "07" , "01",
				  "05" , "01",
				  "11" , "01",
				  "04" , "01",
				  "10" , "01",
				  "04" , "01",
				  "03" , "01",
				 "02"  , "01",
				  "03" , "01",
				  "04" , "01",
			},
			// small top-bottom
			new string[]{
				 "03"  , "01",
				  "08" , "01",
				  "05" , "01",
				  "06" , "01",
				  "12" , "01",
				  "07" , "01",
				  "04" , "01",
				 "wi" , "01",
				  "09" , "01",
				  "03" , "01",
				  "11" , "01",
				  "04" , "01",
				  "10" , "01",
				 "02"  , "01",
			},
			// small all
			new string[]{
				 "03"  , "01",
				  "06" , "01",
				  "05" , "01",
				  "12" , "01",
				  "08" , "01",
				 "02"  , "01",
				 "12"  , "01",
				  "09" , "01",
				 "wi" , "01",
				 "12"  , "01",
				  "07" , "01",
				 "02"  , "01",
				 "12"  , "01",
				  "11" , "01",
				 "12"  , "01",
				  "04" , "01",
				  "10" , "01",
				  "03" , "01",
				  "04" , "01",
				 "12"  , "01",
				 "12"  , "01",
				  "03" , "01",
				 "12"  , "01",
				  "04" , "01",
				  "05" , "01",
				 "12"  , "01",
				 "12"  , "01",
			},
			//freespin reel strip for main game
			new string[]{
				 "02"  , "01",
				 "12"  , "01",
				 "02"  , "01",
				 "12"  , "01",
			},
			// reel strips for main game
			new string[]{
				  "03" , "01",
				  "06" , "01",
				  "04" , "01",
				  "08" , "01",
				 "12"  , "01",
				  "09" , "01",
				  "05" , "01",
				  "03" , "01",
				  "07" , "01",
				 "02"  , "01",
				  "11" , "01",
				  "04" , "01",
				  "10" , "01",
				 "wi" , "01",
			},
			// reel strips for main game
			new string[]{
				  "03" , "01",
				  "08" , "01",
				  "05" , "01",
				  "11" , "01",
				 "12"  , "01",
				  "10" , "01",
				 "02"  , "01",
				 "wi" , "01",
				  "09" , "01",
				  "04" , "01",
				  "06" , "01",
				  "03" , "01",
				  "07" , "01",
				  "04" , "01",
			},
			// reel strips for main game
			new string[]{
				 "12"  , "01",
				  "09" , "01",
				  "03" , "01",
				  "06" , "01",
				  "03" , "01",
				  "07" , "01",
				  "05" , "01",
				  "08" , "01",
				  "04" , "01",
				  "03" , "01",
			},
			//freespin reel strip for main game
			new string[]{
				 "02"  , "01",
				 "12"  , "01",
				 "02"  , "01",
				 "12"  , "01",
			},
			// reel strips for main game
			new string[]{
				  "03" , "01",
				  "07" , "01",
				  "05" , "01",
				  "09" , "01",
				 "12"  , "01",
				  "08" , "01",
				  "03" , "01",
				  "06" , "01",
				  "03" , "01",
				  "04" , "01",
			},
			// reel strips for main game
			new string[]{
				  "03" , "01",
				  "06" , "01",
				  "05" , "01",
				  "08" , "01",
				 "12"  , "01",
				  "09" , "01",
				 "wi" , "01",
				  "07" , "01",
				 "02"  , "01",
				  "11" , "01",
				  "04" , "01",
				  "10" , "01",
				  "04" , "01",
				  "03" , "01",
				  "05" , "01",
				  "03" , "01",
				  "04" , "01",
			},
			// reel strips for main game
			new string[]{
				  "03" , "01",
				  "06" , "01",
				  "05" , "01",
				  "08" , "01",
				 "12"  , "01",
				  "09" , "01",
				  "04" , "01",
				 "wi" , "01",
				  "07" , "01",
				 "02"  , "01",
				  "11" , "01",
				  "04" , "01",
				  "10" , "01",
				  "03" , "01",
			},
			//freespin reel strip for main game
			new string[]{
				 "02"  , "01",
				 "12"  , "01",
				 "02"  , "01",
				 "12"  , "01",
				  "03" , "01",
			},
			// reel strips for single bonus game
			new string[]{
				  "03" , "01",
				  "03" , "03" , "01",
				 "12"  , "12" , "12" , "01",
				  "05" , "05" , "05" , "01",
				  "04" , "04" , "01",
				  "04" , "04" , "01",
				  "05" , "05" , "05" , "01",
				  "03" , "03" , "03" , "01",
				  "03" , "03" , "01",
				  "03" , "03" , "01",
			},
			// reel strips for single bonus game
			new string[]{
				  "05" , "05" , "01",
				  "05" , "05" , "01",
				  "03" , "03" , "03" , "03" , "12" , "12" , "12" , "03" , "03" , "03" , "03" , "01",
				  "04" , "04" , "04" , "01",
				  "03" , "03" , "01",
				  "03" , "03" , "01",
				  "04" , "04" , "01",
				  "04" , "04" , "04" , "01",
				  "03" , "03" , "01",
				  "03" , "03" , "01",
				  "03" , "03" , "01",
				  "03" , "03" , "01",
				  "04" , "04",
			},
			// reel strips for double bonus game
			new string[]{
				 "04"  , "04" , "01",
				 "12"  , "12" , "12" , "04" , "04" , "01",
				  "04" , "04" , "01",
				  "04" , "12" , "12" , "12" , "01",
				  "05" , "05" , "01",
				  "05" , "12" , "12" , "01",
				 "12"  , "12" , "01",
				  "03" , "03" , "01",
				  "03" , "03" , "01",
				  "03" , "03" , "01",
				 "12"  , "12" , "12" , "01",
			},
		};

		// payouts
		// key: string - symbol handle string or wild symbol handle plus matched symbol handle string
		// val: int[] where index i+1 = the x-of-a-kind payout for the symbol(s), e.g. .val[1] = 4 payout if there are 2 instances of symbol
		payoutData.Add("01", new int[] { 0, 0, 0 }); // cherry
		payoutData.Add("01wi", new int[] { 0, 0, 0 }); // cherry
		payoutData.Add("02", new int[] { 1, 3, 10 }); // double cherry + bonus wheel
		payoutData.Add("03", new int[] { 0, 0, 10 }); // single diamond
		payoutData.Add("06", new int[] { 0, 0, 10 }); // single diamond
		payoutData.Add("09", new int[] { 0, 0, 10 }); // single diamond
		payoutData.Add("1b", new int[] { 0, 0, 10 }); // single diamond
		payoutData.Add("1bwi", new int[] { 0, 0, 20 }); // single diamond
		payoutData.Add("04", new int[] { 0, 0, 20 }); // double diamond
		payoutData.Add("07", new int[] { 0, 0, 20 }); // double diamond
		payoutData.Add("10", new int[] { 0, 0, 20 }); // double diamond
		payoutData.Add("2b", new int[] { 0, 0, 20 }); // double diamond
		payoutData.Add("2bwi", new int[] { 0, 0, 40 }); // double diamond
		payoutData.Add("05", new int[] { 0, 0, 40 }); // triple diamond
		payoutData.Add("08", new int[] { 0, 0, 40 }); // triple diamond
		payoutData.Add("11", new int[] { 0, 0, 40 }); // triple diamond
		payoutData.Add("3b", new int[] { 0, 0, 40 }); // triple diamond
		payoutData.Add("3bwi", new int[] { 0, 0, 80 }); // triple diamond
		payoutData.Add("ab", new int[] { 0, 0, 3 }); // any bar
		payoutData.Add("abwi", new int[] { 0, 0, 6 }); // any bar
		payoutData.Add("12", new int[] { 0, 0, 80 }); // bar
		payoutData.Add("12wi", new int[] { 0, 0, 160 }); // bar
		payoutData.Add("wi", new int[] { 0, 0, 800 }); // wild

		// Symbol families. What this does is make the key act as the payout for the value symbol base in the winning line.
		symbolFamilies.Add("01", "01"); //cherry
		symbolFamilies.Add("02", "02"); // 2x cherry gold
		symbolFamilies.Add("ab", "ab"); // any bar
		symbolFamilies.Add("1b", "ab");
		symbolFamilies.Add("2b", "ab");
		symbolFamilies.Add("3b", "ab");
		symbolFamilies.Add("03", "1b");
		symbolFamilies.Add("06", "1b");
		symbolFamilies.Add("09", "1b");
		symbolFamilies.Add("04", "2b");
		symbolFamilies.Add("07", "2b");
		symbolFamilies.Add("10", "2b");
		symbolFamilies.Add("05", "3b");
		symbolFamilies.Add("08", "3b");
		symbolFamilies.Add("11", "3b");
		symbolFamilies.Add("12", "12");
		symbolFamilies.Add("wi", "wi");
		symbolFamilies.Add("jp", "jp");

		mainGameReelRoller.replacement = true;
		mainGameReelRoller.add(0, 45);
		mainGameReelRoller.add(1, 17);
		mainGameReelRoller.add(2, 18);
		mainGameReelRoller.add(3, 20);

		nudgeDownSymbols.Add("09");
		nudgeDownSymbols.Add("10");
		nudgeDownSymbols.Add("11");

		nudgeUpSymbols.Add("06");
		nudgeUpSymbols.Add("07");
		nudgeUpSymbols.Add("08");

		stairwayData = new int[][]{
			new int[]{  2, 5,  5, 10 },
			new int[]{  0, 3,  8, 10 },
			new int[]{  0, 5, 10, 15 },
			new int[]{  0, 0,  8, 10 },
			new int[]{  0, 0,  0, 25 },
			new int[]{  0, 0,  0, 50 },
		};
		
		
		// symbol info to be displayed in IAPopups
		freespinSymbolInfo = "Trigger Freespins" +
			"\n* no symbol -- 0.675% chance to trigger" +
			"\n* 5 spins";
		minigameSymbolInfo = "Get Wild on reel 3"
			+ "\n* wild multiplies payout by 2x";
	}

	// base payout mult used for calculating hitrate and whether or not to trigger FTUX hit guarantees
	public override decimal betBaseMult
	{
		get { return 1; }
	}

	// override to ensure that we don't prematurely spike the freespins "Break even" meter
	protected override decimal scatterPayoutMult
	{
		get { return 1; }
	}

	protected override void AnalyzeRNGControl()
	{
		base.AnalyzeRNGControl();

		// If the player is below level 3, some little extra boost is given
		if (App.Player.level < 3)
		{
			++SlotsRNGGod.blazingSevensFTUX; // count UP "FTUX toward 0" so we don't grant too many "free" wins

			if (SlotsRNGGod.blazingSevensFTUX >= SlotMachine.rand.Next(3, 7))
			{
				// give a gift and reset the meter
				SlotsRNGGod.blazingSevensFTUX = -8;
				control |= SpinControl.GUARANTEE_HIT;
			}
		}
	}

	protected override void PrepMachine()
	{
		base.PrepMachine();

		// figure out which reel we need
		if (spinType == SpinType.FREESPIN)
			currentReelData = 4;
		else if (nudging)
		{
			currentReelData = nudgedReelData;
		}
		else
			nudgedReelData = currentReelData = mainGameReelRoller.roll(false);

		// everything else is just normal slot machine stuffs
	}

	// Different from base version because we only need to do the first game line when we're doing the main game
	// Ways pays will override this, if done
	protected override void TallyLines()
	{
		int linesToEvaluate = spinType == SpinType.FREESPIN ? 3 : 1;
		for (int lineIndex = 0; lineIndex < numberOfLines; ++lineIndex)
			lineCreditValues[lineIndex] = lineIndex < linesToEvaluate ? GetLineValue(lineStrings[lineIndex], lineWinningSymbols[lineIndex]) : 0;
	}
	// VERY different from base version because this machine's game plays differently than all base machines (except Multi-Strike)
	// Line payouts are determined by symbol base values, not just any symbol
	protected override decimal GetLineValue(int[] line, int[] winningSymbols)
	{
		decimal linePayout = 0;
		string currentSymbol = symbolFamilies[slotResults[0, line[0]]];

		for (int r = 0; r < numberOfReels; ++r)
			winningSymbols[r] = -1;

		int matchingSymbols = 1, wildCount = 0; // note the "1" - we only evaluate the symbol families starting with reel 1
		
		// a family-member wild can either multiply the symbol once or make the symbol expand to two families (like a mini-WILD on a single reel)
		if (IsWild(currentSymbol)) // (e.g. if reel1 is a double or triple)
		{ // yes, evaluate payout as wild-dependent wild
			currentSymbol = SYMBOL_WILD;
			++wildCount;
		}

		for (; matchingSymbols < numberOfReels; ++matchingSymbols) // skip reel 1
		{
			var nextSymbol = symbolFamilies[slotResults[matchingSymbols, line[matchingSymbols]]];

			if (IsWild(nextSymbol))
			{ // next symbol is a wild, evaluate payout as wild-dependent wild
				++wildCount;
			}
			else if (nextSymbol == currentSymbol || IsWild(currentSymbol))
			{
				currentSymbol = nextSymbol;
			}
			else if (symbolFamilies[nextSymbol] == symbolFamilies[currentSymbol])
			{
				currentSymbol = symbolFamilies[currentSymbol];
			}
			else
			{
				break;
			}
		}

		if (matchingSymbols == numberOfReels && currentSymbol != floatingSymbol && payoutData.ContainsKey(currentSymbol))
		{ // if the first N symbols are all the same N symbol, we may have a win on our hands

			var combo = currentSymbol;
			if (wildCount > 0 && wildCount < numberOfReels)
				combo += SYMBOL_WILD; // proper formatting to indicate adjacent WILD and symbol

			linePayout = payoutData[combo][matchingSymbols - 1] * spinBetLevel;
		}

		if (linePayout > 0)
		{ // found a win!

			// Only tag the number of matching symbols as winning, to highlight them for the player
			for (int r = 0; r < matchingSymbols; ++r)
			{ // go in horizontal order, highlight symbols
				slotWinningSymbols[r, line[r]] = true;
				winningSymbols[r] = line[r];
			}

			return linePayout;
		}
		// else floating symbols pay wherever they land on the line

		matchingSymbols = 0; // count floating symbols
		for (int r = 0; r < numberOfReels; ++r)
			if (slotResults[r, line[r]] == floatingSymbol)
				++matchingSymbols;
		if (matchingSymbols > 0)
		{
			linePayout = payoutData[floatingSymbol][matchingSymbols - 1] * spinBetLevel;

			// since we already know there are floaters, only highlight the relevant symbols
			for (int r = 0; r < numberOfReels; ++r)
			{ // go in horizontal order, highlight symbols
				if (slotResults[r, line[r]] == floatingSymbol)
				{
					slotWinningSymbols[r, line[r]] = true;
					winningSymbols[r] = line[r];
				}
			}
		}

		return linePayout;
	}

	protected override void TallyFreespinFeature()
	{
		freespinHitCreditValue = freespinsGained = 0;
		freespinFeatureTriggered = false;

		if (spinType != SpinType.NORMAL && spinType != SpinType.BONUS && spinType != SpinType.RESPIN)
			return;

		// FORCE FREESPIN:  ************************************************
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceFreespin)
		{
			freespinFeatureTriggered = true;
			freespinsGained = 5;
			anyFeatureHit = anyFeatureHit || freespinFeatureTriggered;
		}

		if (RandomSet.singleInRange(0, 9999) < (int)(10000 / freespinHitrate))
		{
			freespinFeatureTriggered = true;
			freespinsGained = 5;
			anyFeatureHit = anyFeatureHit || freespinFeatureTriggered;
		}
	}

	protected override void ActuateResults()
	{
		// Bonus Object : check for nudge and trigger respin
		nudgeSteps = 0;

		for (int r = 0; r < numberOfReels; ++r)
			if (nudgeDownSymbols.Contains(slotResults[r, 0]))
			{
				reelNudgeSteps[r] = -1;
				++nudgeSteps;
			}
			else if (nudgeUpSymbols.Contains(slotResults[r, numberOfRows - 1]))
			{
				reelNudgeSteps[r] = 1;
				++nudgeSteps;
			}
			else
				reelNudgeSteps[r] = 0;

		if (nudgeSteps > 0)
		{
			// reward player a respin if any reel needs a nudge
			InsertToken(SpinType.RESPIN, spinBetLevel, 1);

			for (int r = 0; r < numberOfReels; ++r)
				reelsLocked[r] = reelNudgeSteps[r] == 0; // True at stopped position

			// costs no tokens
			for (int i = 0; i < numberOfLines; ++i)
				lineCreditValues[i] = 0;
			lastWin = 0;

			freespinFeatureTriggered = false;
			freespinsGained = 0;
		}
		else
			for (int r = 0; r < numberOfReels; ++r)
				reelsLocked[r] = false;

		base.ActuateResults();
	}

	protected override void SetFinalPayout()
	{
		base.SetFinalPayout();

		this.nudging = this.nudgeSteps > 0;
	}

	public override void AddFreespinScatter()
	{
	}
	public override void AddMinigameScatter()
	{
		SetSymbol(numberOfReels - 1, 1, SYMBOL_WILD);
	}
	public override void AddJackpotSymbols(int count)
	{
		// don't need to tell the game that they just awarded this symbol 
		jackpotHit = false;
		if (count >= numberOfReels)
		{
			count = numberOfReels;
			jackpotHit = true;
		}

		RandomSet rs = new RandomSet();
		rs.addIntRange(0, numberOfReels - 1);

		int reelToAddFloater;
		
		for (; count > 0; --count)
		{
			reelToAddFloater = rs.roll(false);
			if (!jackpotHit && slotWinningSymbols[reelToAddFloater, 1])
				continue;

			// add Floater
			SetSymbol(reelToAddFloater, 1, SYMBOL_JACKPOT); // Center
			SetSymbol(reelToAddFloater, 0, "01"); // Top
			SetSymbol(reelToAddFloater, 2, "01"); // Bottom

			// we CAN win the jackpot this way
			if (jackpotHit)
				scatterWinningSymbols[reelToAddFloater, 1] = slotWinningSymbols[reelToAddFloater, 1] = true;
		}

		// recalculate all results if we won the jackpot
		if (jackpotHit)
			Tally();

		bool anyExcited;
		for (int r = 0; r < numberOfReels; ++r)
		{
			// anticipate the last, last reel
			if (r == numberOfReels - 1)
				reelSpinEffects[r] = ReelSpinEffect.ANTICIPATE_WHEN_REACHED;

			// excite the floater
			anyExcited = false;
			for (int i = 0; i < numberOfRows; ++i)
				if (slotResults[r, i] == SYMBOL_JACKPOT)
					anyExcited = excitedSymbols[r, i] = true;
			if (!anyExcited)
				break;
		}
	}
}
