/// <summary>
/// ThunderBuffalo: five reels of three rows paying on twenty lines. Three free-spin symbols anywhere
/// give ten free spins (the base rules), in which each wild in view doubles the spin's win.
/// </summary>
public class ThunderBuffaloSlotMachine : SlotMachine
{
	/// <summary>
	/// No fields are set in the constructor; every value of the machine is assigned in
	/// InitMachineData.
	/// </summary>
	public ThunderBuffaloSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		// The reel and row counts must agree with the tables below: each line has five row indices
		// from 0 to 2, and there are five reel strips.
		type = MachineType.ThunderBuffalo;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3266M;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 60.25M;
		freespinRTP = 0.2510M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Twenty lines, each giving a row index for every reel in order. For example, {2, 2, 0, 2,
		// 2} takes row 2 everywhere except row 0 on the middle reel.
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
				"04", "02", "02", "02", "04", "06", "03", "08", "04", "02", "05", "02", "05", "04", "05",
				"03", "06", "08", "06", "05", "03", "06", "06", "08", "02", "06", "03", "03", "05", "bo",
				"10", "02", "02", "04", "03", "03", "02", "04", "04", "08"
			},
			new string[] {
				"07", "01", "04", "04", "10", "01", "04", "08", "02", "07", "02", "01", "02", "02", "04",
				"10", "03", "02", "04", "wi", "04", "04", "02", "bo", "09", "02", "wi", "03", "08", "03",
				"01", "06", "04", "03", "03", "06", "01", "07", "07", "02"
			},
			new string[] {
				"02", "05", "03", "01", "10", "02", "01", "06", "01", "05", "02", "05", "bo", "04", "03",
				"02", "02", "06", "01", "03", "02", "04", "06", "02", "02", "04", "wi", "02", "02", "02",
				"wi", "01", "08", "01", "03", "01", "06", "03", "07", "10"
			},
			new string[] {
				"08", "05", "04", "01", "04", "01", "04", "03", "01", "03", "bo", "04", "02", "03", "01",
				"07", "10", "07", "08", "02", "02", "04", "04", "09", "06", "08", "01", "07", "02", "wi",
				"05", "03", "04", "04", "01", "02", "04", "wi", "03", "06"
			},
			new string[] {
				"03", "03", "05", "08", "bo", "02", "08", "01", "06", "09", "01", "02", "10", "08", "08",
				"05", "03", "03", "02", "08", "01", "02", "02", "03", "05", "06", "03", "07", "04", "04",
				"04", "04", "03", "08", "03", "07", "07", "02", "04", "05"
			}
		};

		// Codes "01" to "04" share one row of values. Unlike the other two machines, every code
		// here has 0 in its first place, "09" and "10" included.
		payoutData.Add("01", new int[] {0, 12, 40, 125});
		payoutData.Add("02", new int[] {0, 12, 40, 125});
		payoutData.Add("03", new int[] {0, 12, 40, 125});
		payoutData.Add("04", new int[] {0, 12, 40, 125});
		payoutData.Add("05", new int[] {0, 25, 60, 250});
		payoutData.Add("06", new int[] {0, 40, 125, 400});
		payoutData.Add("07", new int[] {0, 50, 160, 525});
		payoutData.Add("08", new int[] {0, 60, 200, 650});
		payoutData.Add("09", new int[] {0, 100, 325, 975});
		payoutData.Add("10", new int[] {0, 125, 650, 1300});
		// new int[4] holds four zeros, the same as writing {0, 0, 0, 0} as the other machines do.
		payoutData.Add("wi", new int[4]);
		// The "bo" values are far higher than in SuperWoman or TheFruit: 520 in the last place
		// against 65 and 50.
		payoutData.Add("bo", new int[] {0, 50, 160, 520});

		// These six rows of four are identical in SuperWoman and TheFruit.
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
	/// Fixed at 1 for this machine, replacing whatever the base class returns.
	/// </summary>
	protected override decimal scatterPayoutMult
	{
		get { return 1M; }
	}

	protected override void SetMultiplier()
	{
		// The base multiplier is set first, so the increases below apply on top of its result.
		base.SetMultiplier();

		// Outside free spins the number of wilds has no effect on the multiplier.
		if (spinType == SpinType.FREESPIN)
		{
			// With numWildSymbols = 3, IncreaseMultiplier(2) runs three times; with 0 the loop
			// does not run and the base multiplier stands.
			for (int i = 0; i < numWildSymbols; i++)
			{
				IncreaseMultiplier(2M);
			}
		}
	}
}
