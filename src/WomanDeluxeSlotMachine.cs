/// <summary>
/// WomanDeluxe: five reels of three rows paying on twenty lines. Three free-spin symbols give ten
/// free spins; during free spins a wild on reel 2 or 4 expands over its whole reel.
/// </summary>
public class WomanDeluxeSlotMachine : SlotMachine
{
	/// <summary>True when some reel's wild expanded on this spin.</summary>
	public bool isAnyReelExpanding { get; protected set; }

	/// <summary>Reels whose wild expanded on this spin.</summary>
	public bool[] reelsExpanding { get; protected set; }

	/// <summary>Row of the wild each expanding reel grew from.</summary>
	public int[] rowToExpandFrom { get; protected set; }

	public WomanDeluxeSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.WomanDeluxe;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3754M;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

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

		reelsData = new string[][]
		{
			new string[] {
				"04", "02", "05", "05", "01", "09", "03", "06", "03", "07", "02", "02", "07", "08", "02",
				"03", "04", "04", "04", "03", "01", "08", "01", "08", "05", "07", "01", "04", "07", "01",
				"09", "10", "04", "01", "03", "02", "03", "09", "02", "bo"
			},
			new string[] {
				"01", "04", "09", "bo", "04", "08", "02", "06", "08", "wi", "01", "05", "03", "08", "03",
				"01", "05", "01", "08", "05", "07", "04", "06", "02", "05", "03", "03", "08", "06", "01",
				"04", "03", "06", "wi", "07", "01", "04", "02", "05", "05"
			},
			new string[] {
				"02", "06", "03", "06", "10", "01", "04", "08", "09", "06", "03", "02", "06", "08", "06",
				"08", "01", "02", "05", "wi", "03", "03", "wi", "01", "02", "01", "02", "02", "06", "02",
				"04", "01", "02", "01", "09", "02", "bo", "09", "04", "01"
			},
			new string[] {
				"05", "02", "04", "bo", "02", "02", "01", "09", "01", "01", "08", "07", "05", "03", "01",
				"wi", "03", "01", "02", "05", "05", "01", "01", "03", "06", "06", "03", "02", "08", "02",
				"04", "03", "09", "wi", "02", "03", "04", "06", "02", "09"
			},
			new string[] {
				"06", "08", "05", "05", "01", "01", "01", "08", "05", "05", "02", "03", "03", "03", "02",
				"02", "01", "01", "09", "02", "04", "09", "02", "07", "01", "01", "bo", "04", "07", "01",
				"03", "03", "09", "03", "03", "01", "05", "03", "03", "02"
			}
		};

		payoutData.Add("01", new int[] {0, 15, 30, 160});
		payoutData.Add("02", new int[] {0, 15, 30, 160});
		payoutData.Add("03", new int[] {0, 15, 50, 190});
		payoutData.Add("04", new int[] {0, 15, 50, 190});
		payoutData.Add("05", new int[] {0, 30, 65, 240});
		payoutData.Add("06", new int[] {0, 30, 80, 320});
		payoutData.Add("07", new int[] {0, 50, 130, 480});
		payoutData.Add("08", new int[] {0, 65, 160, 650});
		payoutData.Add("09", new int[] {6, 80, 240, 970});
		payoutData.Add("10", new int[] {15, 130, 320, 1610});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 6, 15, 65});

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		// These arrays are sized from numberOfReels, so they must be created after it is set.
		// SetSlotResults indexes them per reel on every spin.
		reelsExpanding = new bool[numberOfReels];
		rowToExpandFrom = new int[numberOfReels];

		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins\n* wilds on reels 2 and 4 expand in free spins";
		minigameSymbolInfo = "no secondary feature";
	}

	/// <summary>
	/// Expansion is worked out after the base class fills slotResults, so the scan sees the symbols
	/// that actually landed.
	/// </summary>
	protected override void SetSlotResults()
	{
		base.SetSlotResults();

		// Every flag and row is reset on each spin, so an expansion from an earlier free spin
		// never carries over. Spins other than FREESPIN return with everything left false.
		isAnyReelExpanding = false;
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			reelsExpanding[reel] = false;
			rowToExpandFrom[reel] = 0;
		}
		if (spinType != SpinType.FREESPIN)
		{
			return;
		}
		// Starting at 1 and stepping by 2 visits reel indexes 1 and 3 only; with five reels the
		// loop stops at 5. The strips at indexes 0 and 4 carry no "wi" anyway.
		for (int reel = 1; reel < numberOfReels; reel += 2)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				// The scan runs from row 0 and breaks at the first wild, so rowToExpandFrom keeps
				// the lowest row index. For example, wilds at rows 1 and 2 on reel 3 give
				// rowToExpandFrom[3] = 1.
				if (slotResults[reel, row] == SYMBOL_WILD)
				{
					reelsExpanding[reel] = isAnyReelExpanding = true;
					rowToExpandFrom[reel] = row;
					break;
				}
			}
			if (reelsExpanding[reel])
			{
				for (int row = 0; row < numberOfRows; row++)
				{
					// After the scan, every row of an expanding reel is overwritten with the wild
					// symbol, so the stored results show that whole reel as wild.
					SetSymbol(reel, row, SYMBOL_WILD);
				}
			}
		}
	}
}
