/// <summary>
/// Stacked: five reels of three rows paying on twenty lines, with stacks of wilds on the middle
/// reels. Three free-spin symbols give ten free spins (also during free spins) and three minigame
/// symbols start the level's minigame.
/// </summary>
public class StackedSlotMachine : SlotMachine
{
	public StackedSlotMachine()
	{
	}

	/// <summary>
	/// Hit rate, line layout, feature settings and stairwayData match ReelsOne; only the strips and
	/// payouts differ.
	/// </summary>
	protected override void InitMachineData()
	{
		type = MachineType.Stacked;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3754M;

		// Three free-spin or three minigame symbols start their feature, the same counts as
		// ReelsOne.
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		minigameSymbolsToTrigger = 3;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// The same twenty lines as ReelsOne, one row index from 0 to 2 per reel.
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

		// Five strips of forty codes. Each of the three middle strips holds a run of three wi
		// codes at positions 5 to 7, which are the stacks the summary describes. The first and
		// last strips hold no wi at all.
		reelsData = new string[][]
		{
			new string[] {
				"04", "01", "05", "05", "06", "07", "01", "02", "03", "05", "03", "03", "05", "09", "02",
				"01", "01", "03", "01", "06", "01", "07", "mg", "02", "07", "07", "06", "08", "02", "06",
				"02", "02", "10", "08", "01", "04", "01", "04", "09", "bo"
			},
			new string[] {
				"01", "03", "03", "01", "04", "wi", "wi", "wi", "07", "07", "04", "06", "04", "01", "02",
				"02", "07", "10", "02", "03", "03", "10", "02", "02", "01", "07", "06", "10", "05", "03",
				"02", "bo", "03", "01", "07", "02", "mg", "02", "07", "01"
			},
			new string[] {
				"04", "01", "03", "06", "02", "wi", "wi", "wi", "02", "06", "08", "bo", "02", "01", "01",
				"03", "04", "01", "08", "02", "06", "10", "03", "mg", "02", "07", "02", "03", "07", "05",
				"06", "08", "02", "06", "07", "04", "03", "01", "05", "01"
			},
			new string[] {
				"01", "03", "02", "03", "02", "wi", "wi", "wi", "07", "04", "04", "10", "02", "04", "03",
				"09", "02", "06", "04", "06", "03", "05", "09", "03", "04", "09", "03", "04", "bo", "07",
				"04", "07", "02", "06", "mg", "06", "03", "02", "07", "01"
			},
			new string[] {
				"02", "02", "06", "02", "01", "08", "08", "01", "05", "02", "02", "06", "02", "bo", "05",
				"01", "02", "mg", "05", "07", "05", "01", "09", "06", "05", "07", "10", "01", "06", "06",
				"02", "02", "01", "10", "05", "08", "08", "06", "01", "06"
			}
		};

		// Every value here is at or below the matching ReelsOne value, the wi entry is all zeros,
		// and bo and mg share one table.
		payoutData.Add("01", new int[] {0, 10, 25, 120});
		payoutData.Add("02", new int[] {0, 10, 25, 120});
		payoutData.Add("03", new int[] {0, 10, 35, 140});
		payoutData.Add("04", new int[] {0, 10, 35, 140});
		payoutData.Add("05", new int[] {0, 25, 50, 180});
		payoutData.Add("06", new int[] {0, 25, 60, 240});
		payoutData.Add("07", new int[] {0, 35, 95, 360});
		payoutData.Add("08", new int[] {0, 50, 120, 480});
		payoutData.Add("09", new int[] {5, 60, 180, 720});
		payoutData.Add("10", new int[] {10, 95, 240, 1190});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 5, 10, 50});
		payoutData.Add("mg", new int[] {0, 5, 10, 50});

		// The same six-row table that ReelsOne and Starburst use.
		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		// Unlike ReelsOne, nothing here clears freespinsGained during free spins, so retriggering
		// is left to the base class as this text describes.
		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins, can retrigger";
		minigameSymbolInfo = "Trigger Minigame\n* 3 symbols";
	}
}
