/// <summary>
/// Pyramid: five reels of three rows paying on twenty lines. Three free-spin symbols anywhere give
/// ten free spins (the base rules); no secondary feature.
/// </summary>
public class PyramidSlotMachine : SlotMachine
{
	public PyramidSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		// The figures below describe the Pyramid machine only and are read as given.
		type = MachineType.Pyramid;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3612M;

		// Matches freespinSymbolInfo below, where 3 symbols trigger 10 spins.
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 88.20M;
		freespinRTP = 0.1105M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Twenty patterns of five entries, one entry per reel. Each entry is a row index from 0 to
		// 2, matching numberOfRows. For example, {0, 1, 2, 1, 0} moves one row per reel out to row
		// 2 and back.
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

		// Five strips, one per reel, each of forty symbols. "bo" appears once on every strip. "wi"
		// appears twice on each of the second, third and fourth strips and never on the first or
		// fifth.
		reelsData = new string[][]
		{
			new string[] {
				"06", "02", "05", "07", "01", "02", "08", "01", "03", "01", "02", "04", "04", "02", "07",
				"10", "04", "07", "02", "01", "03", "07", "07", "01", "03", "04", "06", "bo", "03", "09",
				"01", "03", "04", "02", "09", "10", "06", "07", "02", "04"
			},
			new string[] {
				"wi", "06", "02", "08", "bo", "06", "05", "02", "wi", "05", "06", "04", "06", "01", "07",
				"02", "02", "10", "02", "02", "05", "10", "05", "04", "02", "06", "01", "02", "05", "08",
				"01", "01", "06", "09", "06", "07", "01", "02", "03", "09"
			},
			new string[] {
				"02", "01", "04", "01", "02", "03", "09", "05", "08", "07", "02", "09", "03", "07", "06",
				"03", "06", "09", "01", "bo", "07", "05", "01", "02", "03", "01", "02", "07", "01", "01",
				"wi", "04", "02", "09", "wi", "06", "03", "02", "02", "03"
			},
			new string[] {
				"08", "02", "04", "10", "04", "05", "wi", "05", "04", "02", "06", "03", "09", "02", "03",
				"01", "04", "05", "04", "03", "08", "05", "04", "04", "03", "02", "02", "bo", "07", "07",
				"01", "06", "07", "01", "03", "03", "wi", "03", "06", "05"
			},
			new string[] {
				"07", "02", "01", "04", "05", "03", "05", "06", "09", "04", "06", "01", "04", "03", "06",
				"06", "bo", "01", "02", "04", "03", "04", "08", "02", "05", "03", "01", "03", "06", "08",
				"07", "02", "01", "04", "08", "01", "05", "07", "07", "06"
			}
		};

		// Each symbol has four entries that never decrease from left to right. Only "09" and "10"
		// have a nonzero first entry.
		payoutData.Add("01", new int[] {0, 15, 30, 150});
		payoutData.Add("02", new int[] {0, 15, 30, 150});
		payoutData.Add("03", new int[] {0, 15, 45, 190});
		payoutData.Add("04", new int[] {0, 15, 45, 190});
		payoutData.Add("05", new int[] {0, 30, 60, 230});
		payoutData.Add("06", new int[] {0, 30, 75, 310});
		payoutData.Add("07", new int[] {0, 45, 120, 460});
		payoutData.Add("08", new int[] {0, 60, 150, 620});
		payoutData.Add("09", new int[] {6, 75, 230, 930});
		payoutData.Add("10", new int[] {15, 120, 310, 1550});
		// "wi" pays nothing itself: all four of its entries are zero.
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 6, 15, 60});

		// Six rows of four values each, stored as given.
		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins";
		minigameSymbolInfo = "no secondary feature";
	}
}
