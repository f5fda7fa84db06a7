/// <summary>
/// Knight: five reels of three rows paying on twenty lines. Three free-spin symbols anywhere give ten
/// free spins (the base rules); no secondary feature.
/// </summary>
public class KnightSlotMachine : SlotMachine
{
	/// <summary>
	/// Fills in the Knight machine's data for SlotMachine. The constructor does nothing;
	/// InitMachineData sets the grid size, the hit rates and returns, the paylines as row indexes,
	/// one strip of symbol codes per reel, each code's payout values and the feature texts for
	/// display. The size fields, lineStrings and reelsData must stay consistent: five reels, three
	/// rows and twenty lines.
	/// </summary>
	public KnightSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.Knight;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3754M;

		// Matches the three symbols named in freespinSymbolInfo; keep the two in step when
		// changing either.
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Each row is one payline: entry i is the row index used on reel i, always from 0 to
		// numberOfRows - 1. Each row needs numberOfReels entries, and the row count gives the
		// twenty lines.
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

		// One strip per reel, forty codes each. Every code on the strips, including bo and wi, has
		// a row in payoutData below, so a code added here should get one there too.
		reelsData = new string[][]
		{
			new string[] {
				"04", "05", "02", "05", "02", "04", "05", "04", "02", "01", "06", "01", "01", "07", "02",
				"03", "03", "05", "05", "03", "01", "03", "08", "06", "09", "09", "08", "06", "01", "05",
				"08", "06", "bo", "01", "04", "03", "07", "03", "01", "01"
			},
			new string[] {
				"03", "03", "02", "04", "07", "05", "04", "01", "03", "09", "wi", "03", "02", "07", "04",
				"03", "06", "01", "08", "04", "05", "08", "wi", "03", "04", "05", "05", "02", "01", "04",
				"05", "01", "bo", "02", "03", "01", "02", "02", "02", "01"
			},
			new string[] {
				"06", "03", "06", "wi", "04", "06", "07", "09", "01", "04", "02", "05", "wi", "08", "06",
				"02", "08", "01", "02", "02", "06", "01", "03", "bo", "01", "03", "01", "05", "02", "01",
				"03", "03", "06", "01", "01", "10", "06", "02", "02", "05"
			},
			new string[] {
				"09", "02", "04", "02", "02", "05", "07", "05", "04", "02", "wi", "03", "03", "bo", "08",
				"02", "05", "07", "04", "wi", "01", "05", "05", "05", "01", "03", "06", "09", "08", "09",
				"04", "02", "06", "02", "04", "02", "05", "06", "01", "08"
			},
			new string[] {
				"03", "10", "01", "04", "08", "02", "03", "04", "05", "07", "bo", "04", "03", "09", "03",
				"01", "08", "01", "05", "04", "06", "07", "02", "08", "03", "07", "01", "03", "02", "02",
				"01", "05", "04", "07", "02", "06", "06", "08", "04", "03"
			}
		};

		// Each code has four payout values. Only 09 and 10 pay anything at the first place, and wi
		// is zero at every place.
		payoutData.Add("01", new int[] {0, 20, 35, 180});
		payoutData.Add("02", new int[] {0, 20, 35, 180});
		payoutData.Add("03", new int[] {0, 20, 55, 210});
		payoutData.Add("04", new int[] {0, 20, 55, 210});
		payoutData.Add("05", new int[] {0, 35, 70, 270});
		payoutData.Add("06", new int[] {0, 35, 90, 350});
		payoutData.Add("07", new int[] {0, 55, 140, 530});
		payoutData.Add("08", new int[] {0, 70, 180, 710});
		payoutData.Add("09", new int[] {7, 90, 270, 1060});
		payoutData.Add("10", new int[] {20, 140, 350, 1770});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 7, 20, 70});

		// Six rows of four values; the later rows are zero in all but their last places.
		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		// Text for display; the newline splits the free-spin info onto two lines.
		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins";
		minigameSymbolInfo = "no secondary feature";
	}
}
