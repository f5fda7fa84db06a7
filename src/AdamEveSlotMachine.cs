/// <summary>
/// AdamEve: five reels of three rows paying on twenty lines. Three free-spin symbols anywhere give
/// ten free spins (the base rules); no secondary feature.
/// </summary>
public class AdamEveSlotMachine : SlotMachine
{
	public AdamEveSlotMachine()
	{
	}

	/// <summary>
	/// Fills the fields the base SlotMachine works from: grid size, trigger counts, rates,
	/// paylines, reel strips, payouts and the stairway table. The payout entries are added, not
	/// assigned, so payoutData is expected to hold none of these keys yet.
	/// </summary>
	protected override void InitMachineData()
	{
		type = MachineType.AdamEve;
		numberOfReels = 5;
		numberOfRows = 3;
		// False means wins are counted along the twenty entries of lineStrings below.
		waysPay = false;
		hitrateAvg = 0.3810M;

		// This matches the three symbols named in freespinSymbolInfo at the end of this method.
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 92.10M;
		freespinRTP = 0.1010M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Each line gives one row index per reel, and every index lies within 0 to numberOfRows -
		// 1. For example, {0, 1, 2, 1, 0} takes row 0 on reel 0, row 2 on the middle reel and row
		// 0 again on the last reel.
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

		// There is one strip of 40 codes per reel, in reel order. Every strip holds a single "bo",
		// and "wi" appears only on the three middle reels, twice on each.
		reelsData = new string[][]
		{
			new string[] {
				"07", "04", "01", "01", "03", "07", "02", "09", "02", "07", "01", "02", "10", "06", "05",
				"07", "02", "01", "01", "06", "06", "01", "01", "03", "03", "06", "08", "04", "04", "01",
				"08", "09", "09", "bo", "06", "07", "05", "03", "02", "02"
			},
			new string[] {
				"06", "03", "05", "05", "03", "01", "05", "bo", "09", "05", "06", "wi", "03", "02", "01",
				"10", "06", "03", "05", "04", "01", "02", "05", "wi", "09", "08", "03", "01", "05", "05",
				"05", "05", "01", "01", "06", "09", "05", "03", "02", "04"
			},
			new string[] {
				"02", "05", "01", "01", "05", "06", "07", "01", "06", "04", "06", "bo", "09", "03", "03",
				"08", "wi", "05", "01", "05", "09", "02", "01", "02", "03", "02", "wi", "02", "02", "08",
				"08", "03", "02", "01", "04", "07", "04", "06", "01", "03"
			},
			new string[] {
				"02", "05", "01", "01", "02", "03", "10", "08", "09", "03", "04", "02", "02", "02", "10",
				"bo", "02", "09", "01", "05", "02", "04", "wi", "01", "06", "02", "05", "01", "05", "03",
				"06", "01", "01", "07", "06", "06", "07", "02", "03", "wi"
			},
			new string[] {
				"03", "bo", "04", "09", "01", "05", "02", "09", "10", "01", "04", "02", "02", "03", "02",
				"05", "03", "01", "06", "01", "08", "04", "10", "04", "06", "06", "06", "06", "05", "01",
				"03", "08", "01", "09", "08", "01", "04", "03", "01", "02"
			}
		};

		// Each symbol has four entries against five reels. Only "09" and "10" pay something in the
		// first entry, "wi" pays nothing under its own key, and "10" tops the table at 1610 in its
		// last entry.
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

		// These are the same six rows as the stairway tables of the other machines in these files.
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
