/// <summary>
/// AtlantisCity: five reels of three rows paying on twenty lines. Three free-spin symbols give ten
/// free spins; the free-spin symbols landing during them are counted for the results window
/// (AtlantisCityResults), with the free spins' total payout.
/// </summary>
public class AtlantisSlotMachine : SlotMachine
{
	/// <summary>Free-spin symbols landed during the current free spins.</summary>
	public int totalFreespinBonusSymbols { get; protected set; }

	public AtlantisSlotMachine()
	{
	}

	/// <summary>
	/// The grid, paylines and stairway table are the same as AdamEve's. The strips and payouts
	/// differ, and every payout entry here is equal to or a little higher than AdamEve's.
	/// </summary>
	protected override void InitMachineData()
	{
		type = MachineType.AtlantisCity;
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

		// There are twenty lines, each naming one row per reel. The set is identical to AdamEve's.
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

		// There are five strips of 40 codes. Each strip has one "bo", and "wi" appears twice on
		// each of reels 1 to 3 and never on the first or last reel.
		reelsData = new string[][]
		{
			new string[] {
				"02", "02", "05", "02", "05", "02", "06", "03", "05", "02", "05", "04", "08", "09", "01",
				"05", "06", "02", "02", "03", "07", "08", "03", "05", "07", "07", "07", "06", "01", "01",
				"04", "bo", "06", "04", "01", "09", "05", "01", "06", "04"
			},
			new string[] {
				"bo", "01", "03", "08", "06", "01", "06", "wi", "03", "04", "02", "wi", "10", "02", "02",
				"06", "04", "03", "05", "03", "04", "03", "02", "03", "09", "01", "10", "04", "10", "08",
				"07", "01", "02", "06", "06", "03", "07", "04", "07", "03"
			},
			new string[] {
				"02", "07", "01", "02", "06", "06", "07", "06", "04", "10", "04", "09", "03", "06", "04",
				"05", "09", "07", "wi", "02", "08", "02", "05", "06", "02", "wi", "01", "02", "01", "03",
				"bo", "04", "06", "05", "02", "05", "06", "05", "01", "02"
			},
			new string[] {
				"07", "05", "04", "03", "02", "01", "02", "02", "wi", "06", "01", "09", "04", "03", "04",
				"02", "bo", "04", "02", "05", "02", "04", "08", "06", "06", "01", "01", "07", "09", "05",
				"wi", "04", "08", "05", "07", "01", "03", "04", "02", "05"
			},
			new string[] {
				"03", "01", "04", "01", "01", "03", "02", "06", "01", "03", "02", "01", "08", "06", "04",
				"07", "03", "01", "08", "05", "01", "01", "01", "01", "06", "08", "bo", "06", "04", "04",
				"02", "01", "01", "06", "05", "03", "01", "07", "01", "06"
			}
		};

		// "wi" pays nothing under its own key. "09" and "10" are the only symbols with a nonzero
		// first entry, and "10" reaches 1700 in its last entry.
		payoutData.Add("01", new int[] {0, 15, 35, 170});
		payoutData.Add("02", new int[] {0, 15, 35, 170});
		payoutData.Add("03", new int[] {0, 15, 50, 200});
		payoutData.Add("04", new int[] {0, 15, 50, 200});
		payoutData.Add("05", new int[] {0, 35, 70, 250});
		payoutData.Add("06", new int[] {0, 35, 85, 340});
		payoutData.Add("07", new int[] {0, 50, 140, 510});
		payoutData.Add("08", new int[] {0, 70, 170, 680});
		payoutData.Add("09", new int[] {7, 85, 250, 1020});
		payoutData.Add("10", new int[] {15, 140, 340, 1700});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 7, 15, 70});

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

	/// <summary>
	/// The count is added only while the spin is a free spin, and then the base step runs. The flag
	/// is read after that step, so when it is set the total starts again at 0, which also drops the
	/// count just added. For example, counts of 1 and 2 on two free spins give 3, and a spin that
	/// leaves the flag set gives 0.
	/// </summary>
	protected override void ActuateResults()
	{
		if (spinType == SpinType.FREESPIN)
		{
			// The total accumulates across the free spins until the reset below; base-game spins
			// never add to it.
			totalFreespinBonusSymbols += numFreespinSymbols;
		}
		base.ActuateResults();
		if (freespinFeatureTriggered)
		{
			// Clearing only here means the total keeps its value after the free spins end, until
			// the flag is next set after a base step.
			totalFreespinBonusSymbols = 0;
		}
	}
}
