/// <summary>
/// Starburst: five reels of three rows paying on ten lines, with wilds only on the three middle
/// reels. A wild expands over its whole reel, that reel locks and a respin follows; each respin
/// that brings a new wild expands, locks and respins again. When a spin brings no new wild the
/// reels unlock. No free spins.
/// </summary>
public class StarburstSlotMachine : SlotMachine
{
	/// <summary>Reels whose wild expanded on this spin (and lock for the respin).</summary>
	public bool[] reelsExpandingAndLocking { get; protected set; }

	/// <summary>Row of the wild each expanding reel grew from.</summary>
	public int[] rowToExpandFrom { get; protected set; }

	public StarburstSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.Starburst;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.2254M;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Ten lines, the first ten of the twenty that ReelsOne and Stacked use.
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
		};

		// Five strips of thirty codes. Only the three middle strips carry a wi, one each, which
		// matches SetSlotResults skipping the first and last reel.
		reelsData = new string[][]
		{
			new string[] {
				"02", "04", "10", "03", "01", "02", "01", "03", "01", "02", "09", "06", "01", "06", "08",
				"04", "08", "08", "01", "03", "05", "05", "05", "03", "03", "06", "01", "08", "09", "04"
			},
			new string[] {
				"07", "01", "01", "03", "02", "01", "09", "03", "07", "05", "01", "08", "10", "05", "03",
				"03", "04", "01", "03", "03", "06", "06", "04", "05", "wi", "07", "06", "08", "02", "09"
			},
			new string[] {
				"01", "04", "04", "08", "08", "08", "02", "wi", "01", "03", "03", "01", "03", "08", "06",
				"06", "04", "02", "08", "04", "05", "01", "05", "01", "09", "02", "06", "02", "04", "08"
			},
			new string[] {
				"08", "02", "01", "01", "09", "wi", "06", "05", "05", "05", "01", "02", "06", "01", "04",
				"01", "03", "03", "06", "07", "04", "02", "06", "02", "01", "02", "04", "06", "09", "04"
			},
			new string[] {
				"01", "02", "08", "04", "07", "08", "05", "02", "04", "02", "02", "03", "06", "03", "04",
				"02", "02", "07", "01", "06", "09", "01", "03", "02", "05", "01", "05", "01", "04", "02"
			}
		};

		payoutData.Add("01", new int[] {0, 2, 4, 20});
		payoutData.Add("02", new int[] {0, 2, 4, 20});
		payoutData.Add("03", new int[] {0, 2, 7, 25});
		payoutData.Add("04", new int[] {0, 2, 7, 25});
		payoutData.Add("05", new int[] {0, 4, 9, 35});
		payoutData.Add("06", new int[] {0, 4, 10, 45});
		payoutData.Add("07", new int[] {0, 7, 20, 65});
		payoutData.Add("08", new int[] {0, 9, 20, 90});
		payoutData.Add("09", new int[] {1, 10, 35, 130});
		payoutData.Add("10", new int[] {2, 20, 45, 220});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		// Sized from numberOfReels, so these must be created after it is set. SetSlotResults and
		// ActuateResults both index them per reel.
		reelsExpandingAndLocking = new bool[numberOfReels];
		rowToExpandFrom = new int[numberOfReels];

		freespinSymbolInfo = "no freespins";
		minigameSymbolInfo = "Expanding wilds on reels 2, 3, 4\n* each expanding wild locks and gives a respin";
	}

	protected override void SetSlotResults()
	{
		base.SetSlotResults();

		// Each reel first has its flag cleared and its row reset to 0, so a 0 in rowToExpandFrom
		// has meaning only where that reel's flag is set.
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			reelsExpandingAndLocking[reel] = false;
			rowToExpandFrom[reel] = 0;
			// Locked reels are skipped, so a wild that already expanded on an earlier spin of the
			// chain never counts as new. Reels 0 and numberOfReels - 1 never expand.
			if (reelsLocked[reel] || reel == 0 || reel == numberOfReels - 1)
			{
				continue;
			}
			// Only the topmost wild is taken. Example: reel 2 showing 03, wi, 08 gives
			// rowToExpandFrom[2] = 1, and then all three rows are set to wild.
			for (int row = 0; row < numberOfRows; row++)
			{
				if (slotResults[reel, row] == SYMBOL_WILD)
				{
					reelsExpandingAndLocking[reel] = true;
					rowToExpandFrom[reel] = row;
					break;
				}
			}
			if (reelsExpandingAndLocking[reel])
			{
				for (int row = 0; row < numberOfRows; row++)
				{
					// This runs after base.SetSlotResults, so the grid this method leaves behind
					// holds the whole wild reel, not just the single wild that landed.
					SetSymbol(reel, row, SYMBOL_WILD);
				}
			}
		}
	}

	protected override void ActuateResults()
	{
		base.ActuateResults();

		bool expanded = false;
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			if (reelsExpandingAndLocking[reel])
			{
				// A lock set here stays through later respins; only the else branch below clears
				// it.
				reelsLocked[reel] = expanded = true;
			}
		}
		if (expanded)
		{
			// Example: a spin lands a wild on reel 1, which locks and brings a respin at the
			// current spinBetLevel. That respin lands one on reel 3, which locks alongside reel 1
			// and brings another respin. A respin with no new wild unlocks every reel, and the
			// chain ends.
			InsertToken(SpinType.RESPIN, spinBetLevel);
		}
		else
		{
			for (int reel = 0; reel < numberOfReels; reel++)
			{
				reelsLocked[reel] = false;
			}
		}
	}
}
