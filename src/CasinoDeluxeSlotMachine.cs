/*
 * Runs a five-reel, four-row, line-pay slot with 50 fixed paylines and a wild-reel streak feature
 * on top of the SlotMachine base. InitMachineData fills the tables. PrepMachine picks the reel
 * set. SetSlotResults fills the grid, GetLineValue scores each line, and ActuateResults starts,
 * extends or ends the streak. winningStreak and reelsLocked persist between spins, so each streak
 * spin rebuilds on the wild reels the previous one locked. AnalyzeRNGControl can steer low-level,
 * low-credit players, and LogSample with PrintSampling gathers RTP figures per spin type.
 */
using UnityEngine;
using System;

public class CasinoDeluxeSlotMachine : SlotMachine
{
	/// <summary>
	/// Snapshot of whether a streak was running when the spin was prepared; LogSample uses it to
	/// split free-spin stats, since ActuateResults may change winningStreak later.
	/// </summary>
	protected bool secFeatureActive = false;
	/// <summary>
	/// Longest chain reached on any line this spin, reset in TallyLines and raised in GetLineValue;
	/// SetNearHit reads it to limit respin anticipation.
	/// </summary>
	protected int highestSymbolCount = 0;
	/// <summary>
	/// Set by runCasinoFTUX and cleared at the start of every AnalyzeRNGControl; when true,
	/// SetSlotResults forces the last reel onto its wild stack.
	/// </summary>
	protected bool doFeatureForFTUX = false;
	/// <summary>
	/// Zero when no streak is running; otherwise the reel at index numberOfReels - winningStreak is
	/// forced to wilds and locked on the next draw.
	/// </summary>
	public int winningStreak { get; protected set; }
	public CasinoDeluxeSlotMachine() : base() { }

	protected override void InitMachineData()
	{
		type = MachineType.CasinoDeluxe;

		// Payline entries below are row indices 0 to 3, one per reel.
		numberOfReels = 5;
		numberOfRows = 4;

		waysPay = false;

		hitrateAvg = 0.3754m;
		freespinSymbolsToTrigger = 2;
		freespinHitrate = 32.08m;
		freespinRTP = 0.335m;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33m;
		minigameRTP = 0.1271m;

		// Each payline gives the row to read on each of the five reels; for example {0,1,2,1,0}
		// dips from the top row to row 2 and back.
		lineStrings = new int[][]
		{
			new int[] { 0, 0, 0, 0, 0 },
			new int[] { 0, 0, 1, 0, 0 },
			new int[] { 3, 3, 2, 3, 3 },
			new int[] { 1, 1, 2, 1, 1 },
			new int[] { 2, 2, 1, 2, 2 },
			new int[] { 1, 1, 0, 1, 1 },
			new int[] { 2, 2, 3, 2, 2 },
			new int[] { 0, 0, 2, 0, 0 },
			new int[] { 3, 3, 1, 3, 3 },
			new int[] { 0, 1, 2, 1, 0 },
			new int[] { 3, 2, 1, 2, 3 },
			new int[] { 2, 1, 0, 1, 2 },
			new int[] { 1, 1, 1, 1, 1 },
			new int[] { 1, 2, 3, 2, 1 },
			new int[] { 0, 1, 0, 1, 0 },
			new int[] { 3, 2, 3, 2, 3 },
			new int[] { 1, 0, 1, 0, 1 },
			new int[] { 2, 3, 2, 3, 2 },
			new int[] { 1, 2, 1, 2, 1 },
			new int[] { 2, 1, 2, 1, 2 },
			new int[] { 0, 1, 1, 1, 0 },
			new int[] { 3, 2, 2, 2, 3 },
			new int[] { 1, 0, 0, 0, 1 },
			new int[] { 2, 3, 3, 3, 2 },
			new int[] { 2, 2, 2, 2, 2 },
			new int[] { 2, 1, 1, 1, 2 },
			new int[] { 1, 2, 2, 2, 1 },
			new int[] { 1, 2, 0, 2, 1 },
			new int[] { 2, 1, 3, 1, 2 },
			new int[] { 2, 3, 1, 3, 2 },
			new int[] { 1, 0, 2, 0, 1 },
			new int[] { 0, 0, 0, 1, 0 },
			new int[] { 0, 1, 0, 0, 0 },
			new int[] { 3, 2, 3, 3, 3 },
 			new int[] { 3, 3, 3, 2, 3 },
			new int[] { 0, 1, 2, 0, 0 },
			new int[] { 3, 3, 3, 3, 3 },
			new int[] { 3, 2, 1, 3, 3 },
			new int[] { 0, 0, 2, 1, 0 },
			new int[] { 3, 3, 1, 2, 3 },
			new int[] { 1, 0, 1, 2, 1 },
			new int[] { 2, 3, 2, 1, 2 },
			new int[] { 1, 2, 1, 0, 1 },
			new int[] { 2, 1, 2, 3, 2 },
			new int[] { 0, 0, 1, 1, 0 },
			new int[] { 0, 1, 1, 0, 0 },
			new int[] { 3, 3, 2, 2, 3 },
			new int[] { 3, 2, 2, 3, 3 },
			new int[] { 1, 1, 2, 2, 2 },
			new int[] { 2, 2, 1, 1, 1 }
		};

		// base payout multipliers on a 1-credit cost spin

		reelsData = new string[][] {
			new string[] { "08","06","05","07","04","09","05","bo","06","07","02","04","07","03","05","06","07","02","10","10","10","10","03","05","09","08","02","09","03","02","08","04","05" },
			new string[] { "06","07","05","03","06","08","wi","09","02","07","04","05","10","10","10","10","02","04","08","02","05","06","08","04","03","08","05","04","07","02" },
			new string[] { "07","03","05","06","07","05","06","wi","08","09","04","05","10","10","10","10","04","07","03","09","08","03","09","02","07","04","02","09","06","04" },
			new string[] { "02","08","03","02","07","03","05","08","06","05","wi","03","02","07","05","10","10","10","10","04","09","04","07","05","02","09","05","07","06","04","02","07","04","05","09","04" },
			new string[] { "09","06","03","wi","wi","wi","wi","wi","wi","02","06","07","05","bo","04","05","10","10","10","10","03","09","04","08","02","bo","07","08","04","07","05","03","08","06","04","05","07","08" },

			new string[] { "08","06","05","07","06","04","09","05","bo","06","07","02","04","07","03","05","06","07","02","10","10","10","10","03","05","09","08","04","06","02","09","03","02","08","04","05" },
			new string[] { "06","07","05","09","03","06","08","wi","wi","09","02","07","04","05","10","10","10","10","02","09","03","04","08","06","02","09","05","03","06","08","04","06","03","08","05","06","04","07","06","03","02","09" },
			new string[] { "07","03","05","06","07","05","06","wi","wi","08","09","04","05","10","10","10","10","04","07","03","06","09","08","05","03","09","02","07","04","02","09","06","05","04","06","05","03" },
			new string[] { "02","08","03","02","07","03","05","08","06","05","wi","wi","03","02","07","05","10","10","10","10","04","09","04","07","05","02","09","05","07","06","04","02","07","04","05","09","04" },
			new string[] { "09","06","03","wi","wi","wi","wi","wi","wi","wi","02","06","07","05","bo","04","05","10","10","10","10","03","09","04","08","02","bo","07","08","04","07","05","03","08","06","04","05","07","08" }
		};

		// Each payout array is indexed by chain length minus 2, so index 0 (two matching) pays
		// nothing and index 3 is a full five-reel chain; for example five "10" pay 120 times
		// spinBetLevel.
		payoutData.Add("02", new int[] { 0, 2, 10, 20 });
		payoutData.Add("03", new int[] { 0, 2, 10, 20 });
		payoutData.Add("04", new int[] { 0, 5, 10, 30 });
		payoutData.Add("05", new int[] { 0, 5, 10, 30 });
		payoutData.Add("06", new int[] { 0, 5, 15, 50 });
		payoutData.Add("07", new int[] { 0, 8, 20, 50 });
		payoutData.Add("08", new int[] { 0, 10, 20, 75 });
		payoutData.Add("09", new int[] { 0, 10, 20, 75 });
		payoutData.Add("10", new int[] { 0, 13, 25, 120 });
		payoutData.Add("wi", new int[] { 0, 0, 0, 0 });
		payoutData.Add("bo", new int[] { 0, 0, 0, 0 });

		allSymbols.Add("mg");

		freespinSymbolInfo = "Trigger Freespins\n* 2 symbols = 8 free spins, can retrigger\n* symbols on reels 1 and 5";
		minigameSymbolInfo = "Trigger Winning Streak feature\n* stack of wilds on reel 5\n* respin until lose, +1 wild stack each spin\n";
	}

	protected override void PrepMachine()
	{
		base.PrepMachine();
		// Captured before ActuateResults updates winningStreak, so it describes the streak state
		// this spin started in.
		secFeatureActive = winningStreak > 0;

		if (spinType == SpinType.FREESPIN)
		{
			// use the 'reace track' reel data
			currentReelData = 1;
		}
	}

	protected override void SetSlotResults()
	{
		// Counters restart each draw because they are incremented per cell below and then read by
		// the tally and feature methods.
		numRubySymbols = numWildSymbols = numMinigameSymbols = numFreespinSymbols = numScatterSymbols = 0;

		// The strip for reel i is row i + currentReelData * numberOfReels; for example reel 2 in
		// free spins reads row 7.
		for (var i = 0; i < numberOfReels; i++)
		{
			// choose random stops
			string[] rd = reelsData[i + (currentReelData * numberOfReels)];
			stops[i] = RandomSet.singleInRange(0, rd.Length - 1);

			// preset reel 5 to the stack of wilds for the FTUX feature
			if (doFeatureForFTUX && i == numberOfReels - 1)
			{
				// Stop 5 shows strip positions 5 to 8, which are all wilds on both last-reel
				// strips, giving the full wild stack that ActuateResults treats as a trigger.
				stops[i] = 5;
			}

			// Rows wrap around the strip end; on a 33-symbol strip, stop 32 shows positions 32, 0,
			// 1 and 2.
			for (var j = 0; j < numberOfRows; ++j)
			{
				// With winningStreak 0 the target index is 5, which matches no reel; with 1 it is
				// reel 4, with 2 it is reel 3, so each won streak spin adds one wild reel moving
				// left.
				if (i == numberOfReels - winningStreak)
				{
					// respin reel 5 always transforms into wilds
					slotResults[i, j] = SYMBOL_WILD;
				}
				else if (!reelsLocked[i])
				{
					// grab symbol data from appropriate reelsData array
					slotResults[i, j] = rd[(j + stops[i]) % rd.Length];
				}


				if (slotResults[i, j] == SYMBOL_SCATTER)
				{
					numScatterSymbols++;
				}

				if (slotResults[i, j] == SYMBOL_FREESPIN)
				{
					numFreespinSymbols++;
				}

				if (slotResults[i, j] == SYMBOL_MINIGAME)
				{
					numMinigameSymbols++;
				}

				if (slotResults[i, j] == SYMBOL_XP)
				{
					numRubySymbols++;
				}


				// Flags are cleared per cell before the wild check, so wilds start each spin
				// already marked as winning.
				slotWinningSymbols[i, j] = false;
				scatterWinningSymbols[i, j] = false;
				excitedSymbols[i, j] = false;


				if (slotResults[i, j] == SYMBOL_WILD)
				{
					numWildSymbols++;
					slotWinningSymbols[i, j] = true;
				}
			}

			if (i == numberOfReels - winningStreak)
			{
				// Locking the forced reel keeps its wilds for later streak spins; locks accumulate
				// until ActuateResults releases every reel when the streak ends.
				reelsLocked[numberOfReels - winningStreak] = true;
			}

			// Every reel starts with the normal effect; SetNearHit may raise some of them
			// afterwards.
			reelSpinEffects[i] = ReelSpinEffect.NORMAL;
		}
	}

	protected override void TallyLines()
	{
		// Reset before the base tally so the Math.Max in GetLineValue only reflects lines scored
		// this spin.
		highestSymbolCount = 0;
		base.TallyLines();
	}

	/// <summary>
	/// Walks the line left to right from reel 0, extending a chain while symbols match, are wild,
	/// or share a family, then prices the chain by its length and marks its cells.
	/// </summary>
	protected override decimal GetLineValue(int[] line, int[] winningSymbols)
	{
		decimal lineValue = 0;
		string lineSymbol = slotResults[0, line[0]];

		for (int i = 0; i < numberOfReels; i++)
		{
			// -1 marks a reel as not part of the winning chain; it stays so for every reel when
			// the line pays nothing.
			winningSymbols[i] = -1;
		}

		// skip unpaying symbols
		if (!IsLineSymbol(lineSymbol) && !IsWild(lineSymbol))
		{
			// A non-paying symbol on reel 0 ends the line at once, before highestSymbolCount is
			// updated.
			return 0;
		}

		// Reel 0 already counts as one link, so the scan below starts at reel 1.
		int count = 1;
		int wildCount = 0;

		// if the first is wild, we're paying wilds
		if (IsWild(lineSymbol))
		{
			// A leading wild stands in until the first real symbol is met, which then becomes
			// lineSymbol.
			lineSymbol = SYMBOL_WILD;
			wildCount++;
		}

		for (; count < numberOfReels; count++)
		{
			string symbol = slotResults[count, line[count]];

			// check to see if the symbol meets the criteria for the line value
			// this line pays on wilds, match if its not a wild symbol
			// or if the there is already a match
			if (!IsLineSymbol(symbol) && !IsWild(symbol))
			{
				// Any symbol that is neither a line symbol nor wild ends the chain here, leaving
				// count as the number of reels matched.
				break;
			}

			if (IsWild(symbol))
			{
				// Wilds extend the chain without changing which symbol the line pays on.
				wildCount++;
			}
			else if (symbol == lineSymbol || IsWild(lineSymbol))
			{
				lineSymbol = symbol;
			}
			else if (symbolFamilies[symbol] == symbolFamilies[lineSymbol])
			{
				// Two different symbols of one family collapse the line symbol to the family's
				// name, so the chain continues and pays on the family entry.
				lineSymbol = symbolFamilies[lineSymbol];
			}
			else
			{
				break;
			}
		}

		// After the loop count is the chain length; for example matches on reels 0 to 2 with a
		// break at reel 3 give 3.
		highestSymbolCount = Math.Max(highestSymbolCount, count);

		// A lone symbol on reel 0 never pays.
		if (count > 1)
		{
			string thisSymbol = lineSymbol;

			// extra symbol in chain is a wild
			for (int i = 0; i < wildCount; i++)
			{
				// Builds a key of the line symbol followed by one SYMBOL_WILD per wild, so a
				// payout table can price chains with wilds apart from plain ones.
				thisSymbol += SYMBOL_WILD;
			}

			if (!payoutData.ContainsKey(thisSymbol))
			{
				// Falls back to the plain symbol's payouts when no combined key exists.
				thisSymbol = lineSymbol;
			}
			 
			// For example "08" on reels 0 to 3 gives count 4 and payoutData["08"][2], which is 20
			// times spinBetLevel.
			lineValue = payoutData[thisSymbol][count - 2] * spinBetLevel;
		}

		// mark the symbols on the line as winning
		if (lineValue > 0)
		{
			for (int i = 0; i < count; i++)
			{
				slotWinningSymbols[i, line[i]] = true;
				winningSymbols[i] = line[i];
			}

			if (count == numberOfReels)
			{
				for (int i = 0; i < lineStrings.Length; i++)
				{
					// This == compares array references, so a line is recorded only when it is the
					// same instance held in lineStrings.
					if (lineStrings[i] == line)
					{
						fullWinningLines.Add(i);
					}
				}
			}
		}

		return lineValue;
	}

	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();

		if (numFreespinSymbols >= freespinSymbolsToTrigger)
		{
			// Replaces whatever award the base set: two or more freespin symbols anywhere on the
			// grid give 8 free spins.
			freespinsGained = 8;
		}
	}

	protected override void SetNearHit()
	{
		if (spinType == SpinType.RESPIN)
		{
			// anticipate on all but first two reels if locked
			reelSpinEffects[0] = ReelSpinEffect.SPECIAL_ON_SPIN;
			// From reel 2 on, anticipation stops at the first locked reel or past the longest
			// chain; for example with reel 4 locked only reels 2 and 3 are added.
			reelSpinEffects[1] = ReelSpinEffect.SPECIAL_ON_SPIN;
			
			for (var i = 2; i < numberOfReels; i++)
			{
				if (reelsLocked[i] || i > highestSymbolCount)
					break;

				reelSpinEffects[i] = ReelSpinEffect.SPECIAL_ON_SPIN;
			}
		}

		bool hitFound = false; 
		// if the first reel has a free spin symbol, highlight it!
		for (var i = 0; i < numberOfRows; i++)
		{
			// Freespin symbols only land on reels 0 and 4 through AddFreespinScatter, so a hit on
			// reel 0 is half of a trigger.
			if (slotResults[0, i] == SYMBOL_FREESPIN)
			{
				excitedSymbols[0, i] = hitFound = true;
			}
		}

		if (!hitFound)
		{
			return;
		}

		// if there is already a freespin symbol and there is a possibility on the last reel
		// highlight that position as well, and make all the symbols appear excited
		reelSpinEffects[4] = ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
		// Reel 4 is the other freespin reel, so it anticipates and any freespin symbol on it is
		// excited too.
		for (var i = 0; i < numberOfRows; i++)
		{
			if (slotResults[4, i] == SYMBOL_FREESPIN)
			{
				excitedSymbols[4, i] = true;
			}
		}
	}

	protected override void AddNearMisses()
	{
		// Teases are only added to paid base spins, never to respins, free spins or bonus spins.
		if (spinType != SpinType.NORMAL)
		{
			return;
		}

		bool hitFound = freespinFeatureTriggered;

		// Stops at the first line that paid; any win or a freespin trigger means no tease is
		// added.
		for (var i = 0; !hitFound && i < numberOfLines; hitFound |= lineCreditValues[i] > 0, i++);

		if (hitFound)
		{
			return;
		}

		// only 30% of near misses with this feature are weird tease, miraculous 'hold'
		if (RandomSet.singleInRange(0, 100) > 30)
		{
			return;
		}

		// A second draw decides whether the wild-stack tease is placed; any other result leaves
		// the grid unchanged.
		int result = RandomSet.singleInRange(0, 1);

		if (result == 0)
		{
			SetMinigameNearMiss();
		}
	}

	public override void SetMinigameNearMiss()
	{
		if (spinType == SpinType.FREESPIN)
		{
			// no winning streak in FG
			return;
		}

		// abort if the threat is already present, or if our desired threat is occupied by a winning symbol
		if (slotResults[numberOfReels - 1, 0] == SYMBOL_WILD || slotResults[numberOfReels - 1, numberOfRows - 1] == SYMBOL_WILD)
		{
			// A wild already on the last reel's top or bottom row means the tease would sit on an
			// existing threat, so nothing is placed.
			return;
		}

		// random direction above or below for extra fun
		int direction = RandomSet.singleInRange(0, 1) * 2 - 1;

		for (var i = 0; i < numberOfRows; i++)
		{
			// Indices are clamped, so direction +1 writes rows 1, 2, 3, 3 and leaves row 0
			// untouched, while -1 writes 0, 0, 1, 2 and leaves row 3; the stack is always one
			// short of the full reel that triggers a streak.
			SetSymbol(numberOfReels - 1, Math.Max(Math.Min(i + direction, numberOfRows - 1), 0), SYMBOL_WILD);
		}
	}

	protected override void ActuateResults()
	{
		// do default stuff as well (token discount and whatnot)
		base.ActuateResults();

		// Tournament and any other spin types never start or continue a streak.
		if (spinType != SpinType.NORMAL && spinType != SpinType.BONUS && spinType != SpinType.FREESPIN && spinType != SpinType.RESPIN)
		{
			// we only deal with things on a normal spin or filling in a response to a previous streak
			return;
		}

		if (winningStreak == 0)
		{
			// streak is triggered only by a stack of wilds on the last reel
			int i = 0;
			
			// The loop breaks at the first non-wild row, so i reaches numberOfRows only when the
			// whole last reel is wild.
			for (i = 0; i < numberOfRows; i++)
			{
				if (slotResults[numberOfReels - 1, i] != SYMBOL_WILD)
				{
					break;
				}
			}

			if (i == numberOfRows)
			{
				// make sure the machine knows that the winning streak is active
				winningStreak = 1;

				// lock the last reel
				reelsLocked[numberOfReels - 1] = true;

				// insert the respin token
				if (spinType == SpinType.NORMAL || spinType == SpinType.BONUS)
				{
					// in normal game, the trigger is a loss.
					// in freespin and respin, the trigger is a no-op.
					lastWin = 0;
					InsertToken(SpinType.RESPIN, spinBetLevel, 1);
				}

				// and since this is a retrigger scenario, add one freespin in the bag so you don't lose any in free spin mode
				if (spinType == SpinType.FREESPIN)
				{
					InsertToken(SpinType.FREESPIN, spinBetLevel, 1);
				}
			}
		}
		else
		{
			// The streak continues only if at least one line paid on this spin.
			var success = false;

			foreach (var line in lineCreditValues)
			{
				if (line > 0)
				{
					success = true;
				}
			}

			// Caps the streak at numberOfReels - 1: after the spin that forces reel 1 wild it ends
			// even on a win, so reel 0 is never forced.
			if (winningStreak >= numberOfReels - 1)
			{
				success = false;
			}

			if (success)
			{
				// if the player won anything on the second response spin, continue with a winning streak
				winningStreak++;

				// reinsert the token
				InsertToken(spinType, spinBetLevel, 1);
			}
			else
			{
				// unlock all the reels
				for (var i = 0; i < numberOfReels; i++)
				{
					// Both reel and per-symbol locks are cleared so the next spin draws every reel
					// freely.
					reelsLocked[i] = false;

					for (var j = 0; j < numberOfRows; j++)
					{
						symbolsLocked[i, j] = false;
					}
				}

				// okay we're done
				winningStreak = 0;
			}
		}
	}

	public override void AddFreespinScatter()
	{
		if (spinType == SpinType.FREESPIN)
		{
			// Free spins get no forced freespin scatter.
			return;
		}

		// Stepping by 4 visits only reels 0 and 4, the two reels that can carry freespin symbols.
		for (int reel = 0; reel < numberOfReels; reel += 4)
		{
			// check to see if there is already a bonus symbol on the reel
			
			int i = 0;

			for (; i < numberOfRows; i++)
			{
				if (slotResults[reel, i] == SYMBOL_FREESPIN)
				{
					break;
				}
			}

			if (i < numberOfRows)
			{
				// A reel that already shows a freespin symbol is left alone, so each reel holds at
				// most one forced symbol.
				continue;
			}
			
			// Places the symbol on a random row of this reel.
			SetSymbol(reel, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_FREESPIN);
		}
	}

	public override void AddMinigameScatter()
	{
		// lock reel only if we're not already in a winning streak
		if (winningStreak > 0)
		{
			// During a streak the last reel is already locked and wild, so no stack is forced.
			return;
		}

		// lock reel 5
		for (int i = 0; i < numberOfRows; i++)
		{
			// A full wild stack on the last reel is the condition ActuateResults checks to start a
			// streak.
			SetSymbol(numberOfReels - 1, i, SYMBOL_WILD);
		}
	}

	protected override void AnalyzeRNGControl()
	{
	    // Cleared before the base analysis so a previous spin's request cannot carry over.
	    doFeatureForFTUX = false;

		base.AnalyzeRNGControl();

		// The casino-specific control is merged into whatever the base chose with a bitwise OR.
		control |= runCasinoFTUX();
	}

	protected override SpinControl runFTUX()
	{
		// The base's generic FTUX path always yields NATURAL here; runCasinoFTUX supplies this
		// machine's FTUX control instead.
		return SpinControl.NATURAL;
	}

	protected SpinControl runCasinoFTUX()
	{
		// Steering applies only to players at or below maxFTUXLevel who hold less than twice the
		// starting credits.
		if (App.Player.level > SlotsRNGGod.maxFTUXLevel)
		{
			return SpinControl.NATURAL;
		}

		if (App.Player.credits >= Economy.initialCredits * 2)
		{
			return SpinControl.NATURAL;
		}

		if (spinType == SpinType.RESPIN)
		{
			// With less than five lowest-bet spins left, a respin is steered to pay between the
			// lowest bet's price and 1000 times the current price, allowing up to 3000 retries.
			if (App.Player.credits < 5 * PlayPriceForBetLevel(Economy.getBet(0)))
			{
				rngTargetRangeLow = PlayPriceForBetLevel(Economy.getBet(0));
				rngTargetRangeHigh = currentPlayPrice * 1000;
				rngRetriesLeft = 3000;
				return SpinControl.TARGET_RANGE;
			}
		}
		else if (spinType == SpinType.NORMAL)
		{
			if (App.Player.credits < 5 * PlayPriceForBetLevel(Economy.getBet(0)))
			{
				// At or below bet level 2, the low-credit player gets the wild-stack feature with
				// natural odds instead of a targeted payout.
				if (currentPlayPrice <= PlayPriceForBetLevel(Economy.getBet(2)))
				{
					// if we're at refund bet level or lower, give the good feature
					doFeatureForFTUX = true;
					return SpinControl.NATURAL;
				}

				rngTargetRangeLow = PlayPriceForBetLevel(Economy.getBet(0));
				rngTargetRangeHigh = currentPlayPrice * 1000;
				rngRetriesLeft = 3000;
				return SpinControl.TARGET_RANGE;
			}
		}

		// Other eligible spins ask the RNG for a hit.
		return SpinControl.DESIRE_HIT;
	}

	// statistics tracker methods

	protected override void LogSample()
	{
		// Tournament spins are kept out of every sample.
		if (spinType == SpinType.TOURNAMENT)
		{
			return;
		}

		// log the other stuff
		if (spinType == SpinType.NORMAL || spinType == SpinType.BONUS)
		{
			// Only paid spins add to sampleSpend, so respin and free-spin wins count against the
			// base-game stake.
			sampleSpend += spinBetLevel * betBaseMult;
			sampleMG_Spins += 1;

			// A hit here is a payout, a freespin trigger or a streak start, which ActuateResults
			// marks by setting winningStreak to 1.
			if (finalCreditPayout > 0 || freespinFeatureTriggered || winningStreak == 1)
			{
				sampleMG_Hits += 1;
			}

			sampleMG_Win += finalCreditPayout;

			if (freespinFeatureTriggered)
			{
				sampleMG_PriTrigs += 1;
			}

			if (winningStreak == 1)
			{
				sampleMG_SecTrigs += 1;
			}
		}

		if (spinType == SpinType.RESPIN)
		{
			sampleMG_Respins += 1;

			if (finalCreditPayout > 0)
			{
				sampleMG_RespinHits += 1;
			}

			sampleMG_RespinWin += finalCreditPayout;
		}

		// Free spins are split by whether a streak was active when the spin was prepared: plain
		// free spins here, streak free spins below.
		if (spinType == SpinType.FREESPIN && !secFeatureActive)
		{
			sampleFG_Spins += 1;

			if (finalCreditPayout > 0 || numFreespinSymbols >= freespinSymbolsToTrigger || winningStreak == 1)
			{
				sampleFG_Hits += 1;
			}

			sampleFG_Win += finalCreditPayout;

			if (numFreespinSymbols >= freespinSymbolsToTrigger)
			{
				sampleFG_PriTrigs += 1;
			}

			if (winningStreak == 1)
			{
				sampleFG_SecTrigs += 1;
			}
		}

		if (spinType == SpinType.FREESPIN && secFeatureActive)
		{
			sampleFG_Respins += 1;

			if (finalCreditPayout > 0)
			{
				sampleFG_RespinHits += 1;
			}

			sampleFG_RespinWin += finalCreditPayout;
		}
	}

	public override void PrintSampling()
	{
		// Totals add every bucket, including the Sec buckets that no branch of LogSample in this
		// class increments.
		int  totalSpins = sampleMG_Spins + sampleMG_Respins + sampleFG_Spins + sampleFG_Respins;
		decimal totalWins = sampleMG_Win + sampleMG_RespinWin + sampleMG_SecWin + sampleMG_RespinSecWin + sampleFG_Win + sampleFG_RespinWin + sampleFG_SecWin + sampleFG_RespinSecWin;

		string str = "^v^v^v  Sampled " + totalSpins + " Spins in " + type + " v^v^v^\n";
		// Every RTP share divides by sampleSpend, so each feature's wins are shown as a fraction
		// of paid base-game cost.
		str += "    machine RTP  --  " + perc(totalWins, sampleSpend) + "\n";
		str += "        MG             :  " + perc(sampleMG_Win, sampleSpend) + "\n";

		// Optional rows only appear when their bucket recorded a win.
		if (sampleMG_SecWin > 0)
		{
			str += "        MG feature     :  " + perc(sampleMG_SecWin, sampleSpend) + "\n";
		}

		if (sampleMG_RespinWin > 0)
		{
			str += "        streak         :  " + perc(sampleMG_RespinWin, sampleSpend) + "\n";
		}

		if (sampleMG_RespinSecWin > 0)
		{
			str += "        respin feature :  " + perc(sampleMG_RespinSecWin, sampleSpend) + "\n";
		}

		if (sampleFG_Win > 0)
		{
			str += "        FG             :  " + perc(sampleFG_Win, sampleSpend) + "\n";
		}

		if (sampleFG_SecWin > 0)
		{
			str += "        FG feature     :  " + perc(sampleFG_SecWin, sampleSpend) + "\n";
		}

		if (sampleFG_RespinWin > 0)
		{
			str += "        FG streak      :  " + perc(sampleFG_RespinWin, sampleSpend) + "\n";
		}

		if (sampleFG_RespinSecWin > 0)
		{
			str += "        FG respin feat :  " + perc(sampleFG_RespinSecWin, sampleSpend) + "\n";
		}

		str += "\n";
		str += "    Main Game\n";
		// Hit rates are shown both as a percentage and as one hit every N spins.
		str += "        hitrate          :  " + perc(sampleMG_Hits, sampleMG_Spins) + ", every " + div(sampleMG_Spins, sampleMG_Hits) + "\n";

		if (sampleMG_PriTrigs > 0)
		{
			str += "        FG trig rate     :  every " + div(sampleMG_Spins, sampleMG_PriTrigs) + "\n";
		}

		if (sampleMG_SecTrigs > 0)
		{
			str += "        streak trig rate :  every " + div(sampleMG_Spins, sampleMG_SecTrigs) + "\n";
		}

		if (sampleMG_Respins > 0)
		{
			// Streak spins are shown as a share of all main-game spins, counting streak spins
			// themselves.
			str += "        streak rate      :  " + perc(sampleMG_Respins, sampleMG_Respins + sampleMG_Spins) + " of MG spins are streak spins\n";
			str += "        streak hitrate   :  " + perc(sampleMG_RespinHits, sampleMG_Respins) + ", every " + div(sampleMG_Respins, sampleMG_RespinHits) + "\n";

			if (sampleMG_RespinPriTrigs > 0)
			{
				str += "        respin FG trig rate  :  every " + div(sampleMG_Respins, sampleMG_RespinPriTrigs) + "\n";
			}
			if (sampleMG_RespinSecTrigs > 0)
			{
				str += "        respin feature trig rate  :  every" + div(sampleMG_Respins, sampleMG_RespinSecTrigs) + "\n";
			}
		}

		str += "    Free Game\n";
		str += "        hitrate          :  " + perc(sampleFG_Hits, sampleFG_Spins) + ", every " + div(sampleFG_Spins, sampleFG_Hits) + "\n";

		if (sampleFG_PriTrigs > 0)
		{
			str += "        FG retrig rate   :  every " + div(sampleFG_Spins, sampleFG_PriTrigs) + "\n";
		}

		if (sampleFG_SecTrigs > 0)
		{
			str += "        streak trig rate :  every " + div(sampleFG_Spins, sampleFG_SecTrigs) + "\n";
		}
		
		if (sampleFG_Respins > 0)
		{
			str += "        streak rate      :  " + perc(sampleFG_Respins, sampleFG_Respins + sampleFG_Spins) + " of FG spins are streak spins\n";
			str += "        streak hitrate   :  " + perc(sampleFG_RespinHits, sampleFG_Respins) + ", every " + div(sampleFG_Respins, sampleFG_RespinHits) + "\n";

			if (sampleFG_RespinPriTrigs > 0)
			{
				str += "        respin FG trig rate:  every " + div(sampleFG_Respins, sampleFG_RespinPriTrigs) + "\n";
			}

			if (sampleFG_RespinSecTrigs > 0)
			{
				str += "        respin feature trig rate:  every" + div(sampleFG_Respins, sampleFG_RespinSecTrigs) + "\n";
			}
		}

		// The report goes to the Unity console as a warning.
		Debug.LogWarning(str);
	}
}
