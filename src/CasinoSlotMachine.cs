/// <summary>
/// Casino: the winning-streak machine that CasinoDeluxe grew from, on its own reels and pays. A
/// stack of wilds filling the last reel starts the streak: the reel locks and a respin follows,
/// and each respin that wins turns one more reel (right to left) wild (CasinoDeluxeSlotMachine).
/// Two free-spin symbols on the first and last reels give 8 free spins.
/// </summary>
public class CasinoSlotMachine : CasinoDeluxeSlotMachine
{
	/// <summary>
	/// The constructor only runs the CasinoDeluxe constructor.
	/// </summary>
	public CasinoSlotMachine() : base() { }

	/// <summary>
	/// This override does not call the CasinoDeluxe version, so the type, rows, lines, strips and
	/// pays used here all come from this method.
	/// </summary>
	protected override void InitMachineData()
	{
		type = MachineType.Casino;

		numberOfReels = 5;
		// With four rows, the row indices in lineStrings run from 0 to 3.
		numberOfRows = 4;

		waysPay = false;

		hitrateAvg = 0.3754m;
		// Two free-spin symbols are enough to trigger. Each set of strips holds "bo" only on its
		// first and last reel, so a trigger needs both of those reels.
		freespinSymbolsToTrigger = 2;
		freespinHitrate = 32.08m;
		freespinRTP = 0.335m;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33m;
		minigameRTP = 0.1271m;

		// There are twenty-five lines. Each gives a row index from 0 to 3 per reel, so {3, 2, 1,
		// 2, 3} runs up from the bottom row index to row 1 and back.
		lineStrings = new int[][]
		{
			new int[] { 0, 0, 0, 0, 0 },
			new int[] { 1, 1, 1, 1, 1 },
			new int[] { 2, 2, 2, 2, 2 },
			new int[] { 3, 3, 3, 3, 3 },
			new int[] { 0, 1, 2, 1, 0 },
			new int[] { 3, 2, 1, 2, 3 },
			new int[] { 1, 2, 3, 2, 1 },
			new int[] { 2, 1, 0, 1, 2 },
			new int[] { 0, 0, 1, 0, 0 },
			new int[] { 3, 3, 2, 3, 3 },
			new int[] { 1, 1, 2, 1, 1 },
			new int[] { 2, 2, 1, 2, 2 },
			new int[] { 1, 1, 0, 1, 1 },
			new int[] { 2, 2, 3, 2, 2 },
			new int[] { 0, 1, 0, 1, 0 },
			new int[] { 3, 2, 3, 2, 3 },
			new int[] { 1, 0, 1, 0, 1 },
			new int[] { 2, 3, 2, 3, 2 },
			new int[] { 0, 1, 1, 1, 0 },
			new int[] { 3, 2, 2, 2, 3 },
			new int[] { 1, 2, 1, 2, 1 },
			new int[] { 2, 1, 2, 1, 2 },
			new int[] { 1, 0, 0, 0, 1 },
			new int[] { 2, 3, 3, 3, 2 },
			new int[] { 0, 0, 2, 0, 0 }
		};

		// first set: main game; second set: free spins (reel 5 starts with its stack of wilds at stop 5)
		reelsData = new string[][]
		{
			new string[] {
				"02", "07", "03", "03", "bo", "03", "06", "03", "02", "06", "07", "04", "10", "06", "03",
				"03", "03", "10", "03", "03", "07", "08", "03", "05", "06", "05", "04", "10", "04", "05",
				"02", "03", "04", "04", "05", "04"
			},
			new string[] {
				"06", "06", "05", "wi", "05", "08", "04", "07", "03", "02", "10", "06", "03", "04", "05",
				"05", "02", "02", "08", "03", "07", "06", "07", "04", "05", "05", "02", "06", "03", "02",
				"04", "04", "07", "07", "05", "03"
			},
			new string[] {
				"07", "03", "02", "04", "04", "05", "wi", "05", "08", "02", "03", "04", "07", "08", "05",
				"03", "08", "02", "07", "04", "03", "06", "05", "02", "06", "02", "04", "07", "07", "09",
				"03", "09", "02", "09", "02", "08"
			},
			new string[] {
				"05", "02", "05", "03", "04", "05", "02", "06", "09", "05", "03", "03", "03", "07", "08",
				"09", "05", "09", "09", "02", "06", "03", "02", "02", "03", "02", "04", "06", "03", "04",
				"05", "05", "04", "05", "wi", "07"
			},
			new string[] {
				"05", "04", "03", "05", "03", "wi", "wi", "wi", "wi", "wi", "wi", "04", "07", "06", "08",
				"04", "03", "02", "04", "02", "02", "08", "03", "02", "06", "05", "08", "bo", "03", "05",
				"06", "03", "03", "02", "bo", "03"
			},
			new string[] {
				"02", "05", "02", "03", "06", "09", "03", "02", "02", "02", "07", "03", "02", "08", "08",
				"04", "03", "05", "09", "02", "05", "07", "10", "03", "bo", "02", "02", "03", "10", "04",
				"10", "05", "04", "06", "10", "03"
			},
			new string[] {
				"02", "04", "04", "08", "02", "02", "02", "02", "06", "03", "05", "03", "02", "02", "04",
				"05", "02", "06", "07", "07", "06", "09", "07", "09", "03", "04", "07", "05", "03", "07",
				"05", "02", "07", "09", "02", "wi"
			},
			new string[] {
				"05", "05", "02", "02", "08", "08", "03", "05", "08", "03", "03", "02", "04", "wi", "05",
				"02", "06", "07", "04", "04", "02", "02", "05", "02", "06", "05", "06", "06", "02", "08",
				"04", "10", "02", "06", "02", "05"
			},
			new string[] {
				"03", "10", "06", "03", "07", "07", "04", "06", "08", "03", "06", "02", "04", "07", "02",
				"03", "05", "05", "03", "03", "wi", "02", "07", "03", "03", "04", "05", "02", "09", "07",
				"06", "05", "02", "03", "06", "03"
			},
			new string[] {
				"03", "02", "03", "02", "06", "wi", "wi", "wi", "wi", "wi", "wi", "06", "04", "08", "10",
				"06", "03", "bo", "05", "02", "04", "04", "07", "02", "07", "04", "02", "08", "07", "bo",
				"03", "10", "10", "02", "07", "09"
			}
		};

		// The codes start at "02", and no strip here holds "01". "wi" and "bo" pay nothing on a
		// line here.
		payoutData.Add("02", new int[] { 0, 3, 15, 25 });
		payoutData.Add("03", new int[] { 0, 3, 15, 25 });
		payoutData.Add("04", new int[] { 0, 6, 15, 40 });
		payoutData.Add("05", new int[] { 0, 6, 15, 40 });
		payoutData.Add("06", new int[] { 0, 6, 20, 65 });
		payoutData.Add("07", new int[] { 0, 10, 25, 65 });
		payoutData.Add("08", new int[] { 0, 15, 25, 95 });
		payoutData.Add("09", new int[] { 0, 15, 25, 95 });
		payoutData.Add("10", new int[] { 0, 15, 30, 150 });
		payoutData.Add("wi", new int[] { 0, 0, 0, 0 });
		payoutData.Add("bo", new int[] { 0, 0, 0, 0 });

		allSymbols.Add("mg");

		// These are the player-facing texts for the two features. The second one describes the
		// winning-streak respins that CasinoDeluxeSlotMachine runs.
		freespinSymbolInfo = "Trigger Freespins\n* 2 symbols = 8 free spins, can retrigger\n* symbols on reels 1 and 5";
		minigameSymbolInfo = "Trigger Winning Streak feature\n* stack of wilds on reel 5\n* respin until lose, +1 wild stack each spin\n";
	}
}
