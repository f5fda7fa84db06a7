/// <summary>
/// SuperWoman: five reels of three rows paying on twenty lines. Three free-spin symbols anywhere
/// give ten free spins (the base rules); no secondary feature.
/// </summary>
public class SuperWomanSlotMachine : SlotMachine
{
	/// <summary>
	/// No fields are set in the constructor; every value of the machine is assigned in
	/// InitMachineData.
	/// </summary>
	public SuperWomanSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		// The reel and row counts must agree with the tables below: each line has five row indices
		// from 0 to 2, and there are five reel strips.
		type = MachineType.SuperWoman;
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

		// Twenty lines, each giving a row index for every reel in order. For example, {0, 1, 2, 1,
		// 0} takes row 0 on reels one and five, row 1 on reels two and four, and row 2 on the
		// middle reel. The first three lines are the three straight rows.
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

		// There are five strips of forty codes each. Every strip holds exactly one "bo". "wi"
		// appears twice on each of the three middle strips and never on the first or last strip.
		reelsData = new string[][]
		{
			new string[] {
				"02", "09", "01", "04", "02", "08", "02", "02", "08", "06", "02", "01", "bo", "03", "04",
				"03", "01", "04", "04", "04", "05", "01", "05", "03", "08", "02", "01", "06", "05", "01",
				"01", "03", "02", "09", "07", "02", "06", "03", "04", "02"
			},
			new string[] {
				"01", "01", "05", "01", "01", "bo", "08", "08", "wi", "05", "08", "04", "05", "04", "08",
				"05", "wi", "05", "01", "01", "01", "01", "07", "07", "05", "03", "05", "04", "03", "05",
				"10", "05", "07", "03", "02", "03", "05", "05", "01", "08"
			},
			new string[] {
				"05", "03", "07", "wi", "03", "04", "08", "05", "03", "07", "03", "01", "03", "04", "05",
				"01", "03", "bo", "01", "01", "07", "01", "03", "07", "wi", "04", "04", "08", "01", "08",
				"01", "04", "03", "03", "03", "01", "02", "08", "03", "01"
			},
			new string[] {
				"10", "03", "06", "03", "02", "08", "03", "09", "02", "08", "02", "03", "01", "05", "bo",
				"05", "05", "03", "02", "04", "04", "05", "08", "06", "02", "06", "06", "06", "wi", "01",
				"04", "03", "08", "03", "01", "01", "wi", "08", "02", "02"
			},
			new string[] {
				"01", "03", "05", "01", "04", "05", "06", "03", "03", "09", "09", "08", "04", "03", "04",
				"07", "05", "01", "01", "07", "bo", "06", "07", "02", "08", "01", "04", "04", "02", "05",
				"05", "09", "08", "07", "01", "02", "03", "02", "02", "05"
			}
		};

		// Every code used on the strips gets one entry of four values here. Only "09" and "10"
		// have a nonzero first value. The other values rise along each row, so a later entry
		// always pays more than an earlier one for the same code.
		payoutData.Add("01", new int[] {0, 15, 30, 160});
		payoutData.Add("02", new int[] {0, 15, 30, 160});
		payoutData.Add("03", new int[] {0, 15, 50, 190});
		payoutData.Add("04", new int[] {0, 15, 50, 190});
		payoutData.Add("05", new int[] {0, 30, 65, 240});
		payoutData.Add("06", new int[] {0, 30, 80, 320});
		payoutData.Add("07", new int[] {0, 50, 130, 480});
		payoutData.Add("08", new int[] {0, 65, 160, 640});
		payoutData.Add("09", new int[] {6, 80, 240, 950});
		payoutData.Add("10", new int[] {15, 130, 320, 1590});
		// "wi" is zero in all four places, so it adds nothing through this table.
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 6, 15, 65});

		// These six rows of four are identical in TheFruit and ThunderBuffalo.
		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		// The "\n" splits each info text into a heading line and a detail line.
		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins";
		minigameSymbolInfo = "no secondary feature";
	}
}
