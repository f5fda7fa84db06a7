/// <summary>
/// Werewolf2: the Werewolf hot streak (see WerewolfSlotMachine) on its own reels and pays.
/// </summary>
public class Werewolf2SlotMachine : WerewolfSlotMachine
{
	/// <summary>
	/// The constructor is empty; the machine's tables are all set in InitMachineData.
	/// </summary>
	public Werewolf2SlotMachine()
	{
	}

	/// <summary>
	/// This replaces the WerewolfSlotMachine tables entirely and never calls base, so every value
	/// the machine needs is assigned here.
	/// </summary>
	protected override void InitMachineData()
	{
		type = MachineType.Werewolf2;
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

		// These are the same twenty lines as the Tumbler machine, each giving a row index for each
		// of the five reels.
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

		// Each strip holds 42 symbols and exactly one "bo". Only the middle three reels carry
		// "wi", two on each, and no strip holds an "mg" code.
		reelsData = new string[][]
		{
			new string[] {
				"03", "02", "03", "07", "05", "01", "02", "05", "02", "02", "01", "04", "09", "07", "01",
				"08", "01", "01", "10", "10", "03", "06", "04", "01", "08", "02", "01", "02", "05", "02",
				"01", "07", "08", "07", "02", "05", "01", "09", "06", "bo", "01", "03"
			},
			new string[] {
				"05", "03", "04", "07", "08", "06", "03", "05", "08", "07", "bo", "06", "05", "04", "wi",
				"06", "01", "03", "03", "04", "01", "05", "04", "wi", "08", "02", "03", "01", "03", "07",
				"05", "01", "03", "01", "02", "01", "01", "09", "08", "05", "02", "02"
			},
			new string[] {
				"07", "03", "09", "04", "02", "10", "04", "04", "02", "05", "10", "08", "bo", "02", "03",
				"07", "05", "09", "06", "wi", "07", "05", "10", "01", "07", "07", "wi", "09", "02", "08",
				"01", "07", "02", "10", "04", "04", "04", "01", "03", "04", "06", "02"
			},
			new string[] {
				"09", "06", "06", "02", "02", "wi", "02", "05", "05", "wi", "07", "01", "08", "05", "09",
				"02", "03", "07", "07", "06", "03", "02", "08", "01", "10", "03", "03", "04", "04", "01",
				"01", "05", "07", "02", "04", "bo", "08", "01", "06", "01", "06", "05"
			},
			new string[] {
				"01", "05", "05", "04", "02", "08", "07", "05", "01", "09", "01", "04", "10", "bo", "02",
				"05", "04", "08", "07", "06", "01", "03", "05", "09", "09", "02", "08", "03", "03", "02",
				"03", "10", "07", "04", "02", "01", "02", "08", "01", "02", "08", "06"
			}
		};

		// Each symbol is given four payout values. Only "09" and "10" have a non-zero first entry.
		payoutData.Add("01", new int[] {0, 20, 35, 180});
		payoutData.Add("02", new int[] {0, 20, 35, 180});
		payoutData.Add("03", new int[] {0, 20, 55, 220});
		payoutData.Add("04", new int[] {0, 20, 55, 220});
		payoutData.Add("05", new int[] {0, 35, 70, 270});
		payoutData.Add("06", new int[] {0, 35, 90, 360});
		payoutData.Add("07", new int[] {0, 55, 140, 540});
		payoutData.Add("08", new int[] {0, 70, 180, 720});
		payoutData.Add("09", new int[] {7, 90, 270, 1080});
		payoutData.Add("10", new int[] {20, 140, 360, 1800});
		// A wild is registered with all-zero pays, so it earns nothing on its own.
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 7, 20, 70});

		// This stairway table matches the Tumbler machine's row for row.
		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		// These texts are shown to the player as the feature descriptions.
		freespinSymbolInfo = "Trigger Hotstreak\n* 3 symbols lock the bet\n* free respins until a respin loses";
		minigameSymbolInfo = "no secondary feature";
	}
}
