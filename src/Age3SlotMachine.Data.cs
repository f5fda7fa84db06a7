/// <summary>
/// Age3's configuration, the part the other two Age3SlotMachine files lack: three reels of three
/// rows paying on five lines; the floating symbol "04" also pays anywhere on a line. Four sets of
/// three strips (low, mid, high, bonus); the free spins play on the bonus set. Each set's stop
/// weights give every stop combination (packed as stop0*500 + stop1*20 + stop2) the weight 1.
/// </summary>
public partial class Age3SlotMachine
{
	public Age3SlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.Age3;

		numberOfReels = 3;
		numberOfRows = 3;
		waysPay = false;

		hitrateAvg = 0.3754m;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43m;
		freespinRTP = 0.1042m;

		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33m;
		minigameRTP = 0.1271m;

		lineStrings = new int[][]
		{
			new int[] {1, 1, 1},
			new int[] {0, 0, 0},
			new int[] {2, 2, 2},
			new int[] {0, 1, 2},
			new int[] {2, 1, 0}
		};

		// four sets of three strips of 20 (the packed stop code allows at most 20 on reels 2 and 3)
		reelsData = new string[][]
		{
			new string[] {
				"04", "03", "05", "bo", "09", "03", "07", "01", "03", "01", "06", "08", "02", "wi", "05",
				"02", "03", "08", "05", "06"
			},
			new string[] {
				"01", "09", "01", "05", "07", "10", "06", "07", "02", "02", "06", "02", "08", "bo", "05",
				"05", "08", "wi", "04", "01"
			},
			new string[] {
				"01", "10", "bo", "05", "04", "06", "wi", "07", "01", "06", "08", "03", "04", "03", "09",
				"03", "02", "01", "04", "02"
			},
			new string[] {
				"06", "03", "03", "01", "05", "bo", "02", "03", "09", "05", "04", "06", "wi", "02", "05",
				"06", "01", "02", "01", "02"
			},
			new string[] {
				"04", "04", "02", "02", "09", "04", "bo", "03", "04", "01", "05", "07", "03", "08", "03",
				"02", "03", "wi", "10", "01"
			},
			new string[] {
				"bo", "01", "05", "03", "01", "wi", "02", "06", "05", "02", "03", "02", "02", "01", "03",
				"08", "07", "08", "03", "07"
			},
			new string[] {
				"04", "02", "02", "01", "04", "wi", "03", "07", "02", "bo", "03", "03", "03", "03", "06",
				"01", "08", "01", "04", "07"
			},
			new string[] {
				"04", "04", "01", "bo", "01", "09", "04", "06", "04", "01", "06", "10", "02", "08", "02",
				"wi", "06", "03", "06", "01"
			},
			new string[] {
				"08", "07", "bo", "04", "03", "05", "01", "04", "07", "01", "01", "06", "wi", "02", "01",
				"06", "07", "09", "06", "02"
			},
			new string[] {
				"10", "04", "10", "08", "02", "bo", "05", "02", "03", "02", "03", "04", "05", "01", "wi",
				"02", "01", "03", "01", "03"
			},
			new string[] {
				"10", "07", "02", "09", "10", "06", "02", "06", "bo", "07", "04", "09", "09", "wi", "10",
				"07", "04", "04", "05", "01"
			},
			new string[] {
				"04", "09", "01", "08", "bo", "01", "03", "06", "wi", "09", "01", "03", "10", "07", "08",
				"09", "05", "03", "03", "05"
			}
		};

		// entry j - 1 pays a run of j; "04" pays 1, 2 or 3 anywhere on the line
		payoutData.Add("01", new int[] {0, 9, 45});
		payoutData.Add("02", new int[] {0, 9, 45});
		payoutData.Add("03", new int[] {0, 20, 95});
		payoutData.Add("04", new int[] {2, 9, 35});
		payoutData.Add("05", new int[] {0, 30, 140});
		payoutData.Add("06", new int[] {0, 30, 140});
		payoutData.Add("07", new int[] {0, 55, 280});
		payoutData.Add("08", new int[] {0, 75, 370});
		payoutData.Add("09", new int[] {0, 95, 460});
		payoutData.Add("10", new int[] {0, 140, 740});
		payoutData.Add("wi", new int[] {0, 0, 0});
		payoutData.Add("bo", new int[] {0, 0, 0});

		stopWeightsLow = StopWeightsForReelSet(0);
		stopWeightsMid = StopWeightsForReelSet(1);
		stopWeightsHigh = StopWeightsForReelSet(2);
		stopWeightsBonus = StopWeightsForReelSet(3);
		stopWeights = new short[][] { stopWeightsLow, stopWeightsMid, stopWeightsHigh, stopWeightsBonus };

		// every set has strips of the same lengths, so all sets share one total
		weightsTotal = reelsData[0].Length * reelsData[1].Length * reelsData[2].Length;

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

	/// <summary>Weight 1 for every stop combination of the set's three strips, indexed by the packed code.</summary>
	protected short[] StopWeightsForReelSet(int set)
	{
		int length0 = reelsData[set * numberOfReels].Length;
		int length1 = reelsData[set * numberOfReels + 1].Length;
		int length2 = reelsData[set * numberOfReels + 2].Length;
		short[] weights = new short[length0 * 500];
		for (int stop0 = 0; stop0 < length0; stop0++)
		{
			for (int stop1 = 0; stop1 < length1; stop1++)
			{
				for (int stop2 = 0; stop2 < length2; stop2++)
				{
					weights[stop0 * 500 + stop1 * 20 + stop2] = 1;
				}
			}
		}
		return weights;
	}
}
