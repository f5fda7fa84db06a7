/*
 * Sets up a five-reel, three-row, twenty-line machine and runs its tumble sequence through the
 * SlotMachine hooks. ActuateResults marks every symbol on a paying line in burstingSymbols and
 * queues a RESPIN token. On that respin, SetSlotResults rebuilds each reel from the kept symbols
 * plus fresh ones taken at a new random stop, and records in symbolDropAmount how far each symbol
 * fell. During free spins, freespin symbols are banked in accumulatedFreespinSymbols, and a full
 * bank replaces the base freespin award. Both arrays are shared between these hooks, so they are
 * sized once in InitMachineData and then reused.
 */
using System.Collections.Generic;

/// <summary>
/// Tumbler: five reels of three rows paying on twenty lines, shown with tumbling reels. After a
/// line win (outside free spins) the winning symbols burst and a respin follows: the symbols left
/// drop down and new ones fall in from above, until a tumble wins nothing. Free spins and the
/// bonus-star bar work as in ReelsOne.
/// </summary>
public class TumblerSlotMachine : SlotMachine
{
	/// <summary>Stars filled in the bonus-star bar during the current free spins.</summary>
	public int accumulatedFreespinSymbols { get; protected set; }

	/// <summary>Rows each shown symbol fell, by [reel, row] (Reel.TumbleAnimate).</summary>
	public int[,] symbolDropAmount { get; protected set; }

	/// <summary>Symbols of the last win that burst at the start of the tumble, by [reel, row].</summary>
	public bool[,] burstingSymbols { get; protected set; }

	/// <summary>
	/// This is how many freespin symbols fill the bar during free spins.
	/// </summary>
	protected int bonusStarsForFreespins = 5;
	/// <summary>
	/// This is how many spins a full bar grants.
	/// </summary>
	protected int freespinsForBonusStars = 5;

	public TumblerSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.Tumble;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3754M;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		minigameSymbolsToTrigger = 3;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Each line lists the row index it passes through on each of the five reels.
		lineStrings = new int[][]
		{
			new int[] {1, 1, 1, 1, 1},
			new int[] {0, 0, 0, 0, 0},
			new int[] {2, 2, 2, 2, 2},
			new int[] {0, 1, 2, 1, 0},
			new int[] {2, 1, 0, 1, 2},
			new int[] {0, 0, 1, 2, 2},
			new int[] {2, 2, 1, 0, 0},
			new int[] {1, 0, 0, 0, 1},
			new int[] {1, 2, 2, 2, 1},
			new int[] {0, 1, 1, 1, 0},
			new int[] {2, 1, 1, 1, 2},
			new int[] {1, 0, 1, 2, 1},
			new int[] {1, 2, 1, 0, 1},
			new int[] {0, 1, 0, 1, 0},
			new int[] {2, 1, 2, 1, 2},
			new int[] {1, 1, 0, 1, 1},
			new int[] {1, 1, 2, 1, 1},
			new int[] {0, 0, 2, 0, 0},
			new int[] {2, 2, 0, 2, 2},
			new int[] {0, 2, 0, 2, 0}
		};

		// There is one 40-symbol strip per reel. SetSlotResults reads strip reel + currentReelData
		// * numberOfReels, so this set is strip set 0.
		reelsData = new string[][]
		{
			new string[] {
				"04", "01", "02", "mg", "06", "09", "04", "05", "02", "04", "06", "02", "04", "02", "03",
				"06", "05", "10", "02", "02", "04", "03", "06", "05", "05", "06", "09", "01", "01", "bo",
				"03", "04", "03", "02", "05", "04", "08", "10", "04", "03"
			},
			new string[] {
				"wi", "06", "02", "02", "08", "02", "05", "04", "04", "05", "01", "07", "07", "02", "05",
				"02", "02", "03", "04", "01", "02", "08", "03", "08", "wi", "02", "07", "mg", "01", "09",
				"bo", "02", "06", "05", "04", "03", "01", "02", "04", "04"
			},
			new string[] {
				"04", "05", "03", "06", "01", "wi", "08", "01", "08", "02", "03", "bo", "03", "04", "03",
				"06", "01", "05", "01", "03", "02", "06", "04", "wi", "07", "06", "02", "06", "08", "06",
				"04", "06", "07", "mg", "01", "04", "06", "09", "02", "01"
			},
			new string[] {
				"06", "05", "09", "07", "06", "08", "03", "03", "06", "01", "02", "05", "08", "06", "03",
				"09", "mg", "07", "02", "02", "03", "05", "02", "02", "wi", "02", "10", "03", "01", "01",
				"05", "03", "04", "wi", "02", "10", "bo", "03", "10", "01"
			},
			new string[] {
				"09", "04", "04", "mg", "03", "04", "05", "01", "04", "07", "03", "08", "10", "bo", "08",
				"03", "01", "04", "10", "02", "05", "03", "07", "02", "04", "09", "03", "03", "01", "02",
				"03", "05", "04", "07", "05", "03", "01", "07", "01", "07"
			}
		};

		payoutData.Add("01", new int[] {0, 15, 25, 140});
		payoutData.Add("02", new int[] {0, 15, 25, 140});
		payoutData.Add("03", new int[] {0, 15, 40, 160});
		payoutData.Add("04", new int[] {0, 15, 40, 160});
		payoutData.Add("05", new int[] {0, 25, 55, 200});
		payoutData.Add("06", new int[] {0, 25, 70, 270});
		payoutData.Add("07", new int[] {0, 40, 110, 410});
		payoutData.Add("08", new int[] {0, 55, 140, 540});
		payoutData.Add("09", new int[] {5, 70, 200, 810});
		payoutData.Add("10", new int[] {15, 110, 270, 1350});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 5, 15, 55});
		payoutData.Add("mg", new int[] {0, 5, 15, 55});

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		// These arrays are sized from the reel and row counts set above, so this must come after
		// those assignments.
		symbolDropAmount = new int[numberOfReels, numberOfRows];
		burstingSymbols = new bool[numberOfReels, numberOfRows];

		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins\n* 5 symbols in free spins fill the star bar: +5 spins";
		minigameSymbolInfo = "Trigger Minigame\n* 3 symbols\n* winning symbols burst and tumble";
	}

	protected override void SetSlotResults()
	{
		if (spinType != SpinType.RESPIN)
		{
			base.SetSlotResults();
			// every symbol falls in from above the reel
			for (int reel = 0; reel < numberOfReels; reel++)
			{
				for (int row = 0; row < numberOfRows; row++)
				{
					// The drop equals the row count (3), so every symbol of a fresh spin falls in
					// from above the reel.
					symbolDropAmount[reel, row] = numberOfRows;
					burstingSymbols[reel, row] = false;
				}
			}
			return;
		}

		// tumble: the burst symbols go, the others drop, new ones fill the top rows
		numRubySymbols = numWildSymbols = numMinigameSymbols = numFreespinSymbols = numScatterSymbols = 0;
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			string[] reelData = reelsData[reel + currentReelData * numberOfReels];
			List<string> kept = new List<string>();
			List<int> keptRows = new List<int>();
			for (int row = 0; row < numberOfRows; row++)
			{
				if (!burstingSymbols[reel, row])
				{
					kept.Add(slotResults[reel, row]);
					keptRows.Add(row);
				}
			}
			// newCount is the number of burst symbols on this reel. Example: rows 0 and 2 burst
			// and row 1 is kept, so newCount is 2. Rows 0 and 1 take new strip symbols with a drop
			// of 2, and row 2 takes the old row-1 symbol with a drop of 2 − 1 = 1.
			int newCount = numberOfRows - kept.Count;
			// A new stop is drawn for every reel, even one with nothing burst. New symbols are
			// read from consecutive strip positions, wrapping round with the modulo.
			stops[reel] = RandomSet.singleInRange(0, reelData.Length - 1);
			for (int row = 0; row < numberOfRows; row++)
			{
				if (row < newCount)
				{
					slotResults[reel, row] = reelData[(row + stops[reel]) % reelData.Length];
					symbolDropAmount[reel, row] = newCount;
				}
				else
				{
					slotResults[reel, row] = kept[row - newCount];
					symbolDropAmount[reel, row] = row - keptRows[row - newCount];
				}
				if (slotResults[reel, row] == SYMBOL_SCATTER)
					numScatterSymbols++;
				if (slotResults[reel, row] == SYMBOL_FREESPIN)
					numFreespinSymbols++;
				if (slotResults[reel, row] == SYMBOL_MINIGAME)
					numMinigameSymbols++;
				if (slotResults[reel, row] == SYMBOL_WILD)
					numWildSymbols++;
				if (slotResults[reel, row] == SYMBOL_XP)
					numRubySymbols++;
				// Win and excitement marks from the previous spin are cleared so they don't carry
				// into the tumbled window.
				slotWinningSymbols[reel, row] = false;
				scatterWinningSymbols[reel, row] = false;
				excitedSymbols[reel, row] = false;
			}
			// No special spin effect plays on a tumble.
			reelSpinEffects[reel] = ReelSpinEffect.NORMAL;
		}
	}

	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();

		// in free spins the symbols go to the bonus-star bar instead
		if (spinType == SpinType.FREESPIN)
		{
			// In free spins the base award is zeroed; ActuateResults then sets freespinsGained
			// from the star bank instead.
			freespinsGained = 0;
			freespinHitCreditValue = 0;
		}
	}

	protected override void ActuateResults()
	{
		if (freespinFeatureTriggered)
		{
			// A new free-spin trigger starts the bank from zero.
			accumulatedFreespinSymbols = 0;
		}
		if (spinType == SpinType.FREESPIN)
		{
			// With a bank of 3 and 3 symbols landing, the total is 6. That reaches 5, so 1 is kept
			// and 5 spins are gained. Only one award is made per spin: a bank that reaches 11
			// keeps 6 and pays again on the next spin.
			accumulatedFreespinSymbols += numFreespinSymbols;
			if (accumulatedFreespinSymbols >= bonusStarsForFreespins)
			{
				accumulatedFreespinSymbols -= bonusStarsForFreespins;
				freespinsGained = freespinsForBonusStars;
			}
		}
		// The bank runs first so the base class sees the freespinsGained it set.
		base.ActuateResults();

		// Only normal, bonus and respin results tumble; free spins never burst symbols.
		if (spinType != SpinType.NORMAL && spinType != SpinType.BONUS && spinType != SpinType.RESPIN)
		{
			return;
		}

		// the symbols of winning lines burst on the next (tumble) spin
		bool tumble = false;
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				burstingSymbols[reel, row] = false;
			}
		}
		for (int i = 0; i < numberOfLines; i++)
		{
			// Lines that paid nothing are skipped. A negative entry in lineWinningSymbols means
			// that reel is not part of the win.
			if (lineCreditValues[i] <= 0)
			{
				continue;
			}
			for (int reel = 0; reel < numberOfReels; reel++)
			{
				if (lineWinningSymbols[i][reel] >= 0)
				{
					// The stored value is the row of the winning symbol on that reel.
					burstingSymbols[reel, lineWinningSymbols[i][reel]] = tumble = true;
				}
			}
		}
		if (tumble)
		{
			// This queues a respin at the same bet. Each respin comes back through here, so the
			// chain ends only when a tumble has no paying line.
			InsertToken(SpinType.RESPIN, spinBetLevel);
		}
	}
}
