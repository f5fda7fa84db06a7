/// <summary>
/// TheFruit: five reels of three rows paying on twenty lines. Three free-spin symbols anywhere give
/// ten free spins (the base rules); no secondary feature.
/// </summary>
public class TheFruitSlotMachine : SlotMachine
{
	/// <summary>
	/// No fields are set in the constructor; every value of the machine is assigned in
	/// InitMachineData.
	/// </summary>
	public TheFruitSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		// The reel and row counts must agree with the tables below: each line has five row indices
		// from 0 to 2, and there are five reel strips.
		type = MachineType.TheFruit;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3954M;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 95.00M;
		freespinRTP = 0.0980M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Twenty lines, each giving a row index for every reel in order. For example, {1, 0, 0, 0,
		// 1} takes row 1 on the outer reels and row 0 on the three middle ones. The lines are the
		// same twenty as in SuperWoman and ThunderBuffalo.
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
				"02", "01", "06", "03", "04", "05", "01", "05", "08", "06", "01", "02", "01", "01", "07",
				"03", "07", "05", "bo", "07", "09", "07", "01", "03", "03", "06", "01", "07", "05", "01",
				"02", "06", "10", "05", "01", "02", "04", "09", "10", "06"
			},
			new string[] {
				"01", "01", "05", "09", "01", "01", "wi", "04", "06", "wi", "01", "02", "04", "10", "01",
				"08", "08", "03", "09", "01", "04", "10", "bo", "02", "07", "02", "08", "01", "03", "06",
				"07", "01", "02", "05", "10", "01", "06", "05", "04", "04"
			},
			new string[] {
				"08", "04", "02", "07", "01", "07", "08", "08", "01", "05", "02", "01", "01", "08", "bo",
				"08", "01", "08", "05", "04", "04", "01", "01", "08", "wi", "07", "05", "01", "02", "01",
				"wi", "01", "03", "01", "08", "01", "05", "02", "04", "01"
			},
			new string[] {
				"01", "wi", "06", "05", "03", "03", "01", "02", "03", "bo", "10", "02", "06", "03", "02",
				"07", "02", "wi", "03", "04", "05", "04", "04", "09", "04", "08", "01", "01", "03", "02",
				"06", "03", "03", "03", "01", "01", "02", "07", "06", "03"
			},
			new string[] {
				"07", "02", "05", "05", "04", "06", "07", "02", "01", "04", "03", "01", "06", "01", "05",
				"07", "05", "04", "10", "06", "04", "06", "02", "02", "02", "09", "01", "02", "05", "07",
				"02", "07", "bo", "06", "05", "05", "04", "01", "08", "01"
			}
		};

		// Every code used on the strips gets one entry of four values. Each value is at or below
		// the matching one in SuperWoman; for example, "10" has 1190 in its last place against
		// 1590 there.
		payoutData.Add("01", new int[] {0, 10, 25, 120});
		payoutData.Add("02", new int[] {0, 10, 25, 120});
		payoutData.Add("03", new int[] {0, 10, 35, 140});
		payoutData.Add("04", new int[] {0, 10, 35, 140});
		payoutData.Add("05", new int[] {0, 25, 50, 180});
		payoutData.Add("06", new int[] {0, 25, 60, 240});
		payoutData.Add("07", new int[] {0, 35, 95, 360});
		payoutData.Add("08", new int[] {0, 50, 120, 480});
		// Only "09" and "10" start with a nonzero value; every other code has 0 in its first
		// place.
		payoutData.Add("09", new int[] {5, 60, 180, 720});
		payoutData.Add("10", new int[] {10, 95, 240, 1190});
		// "wi" is zero in all four places, so it adds nothing through this table.
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 5, 10, 50});

		// These six rows of four are identical in SuperWoman and ThunderBuffalo.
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
