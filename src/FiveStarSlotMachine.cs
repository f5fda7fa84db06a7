using System;

/// <summary>
/// FiveStar: five reels of three rows paying on twenty lines; the free-spin symbol (star) also
/// plays as a wild. Three stars give five free spins. During free spins a star on a reel fills and
/// locks that reel's star in the five-star bar; when the free spins end the total they won is
/// multiplied by the number of locked stars (at least 1), shown by ChooseABonus.
/// </summary>
public class FiveStarSlotMachine : SlotMachine
{
	/// <summary>Stars filled during the current free spins, one per reel.</summary>
	public bool[] freespinStarsLocked { get; protected set; }

	/// <summary>Multiplier for the free spins' total: the number of locked stars, at least 1.</summary>
	public int freespinTotalMult { get; protected set; }

	protected int freespinsForStars = 5;

	public FiveStarSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.FiveStar;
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

		reelsData = new string[][]
		{
			new string[] {
				"05", "01", "02", "02", "03", "04", "06", "02", "01", "06", "04", "06", "05", "01", "02",
				"05", "08", "04", "05", "05", "04", "05", "05", "04", "01", "07", "03", "02", "04", "04",
				"01", "04", "03", "01", "bo", "01", "05", "03", "05", "03"
			},
			new string[] {
				"08", "08", "03", "08", "04", "07", "09", "01", "02", "04", "04", "bo", "07", "06", "07",
				"09", "05", "03", "03", "05", "07", "wi", "09", "05", "02", "06", "07", "02", "07", "04",
				"06", "03", "05", "03", "02", "06", "03", "03", "01", "04"
			},
			new string[] {
				"03", "05", "01", "05", "03", "08", "05", "06", "02", "09", "02", "04", "04", "04", "04",
				"05", "04", "01", "07", "07", "04", "01", "01", "06", "03", "09", "06", "01", "06", "03",
				"wi", "08", "09", "03", "02", "bo", "05", "07", "02", "07"
			},
			new string[] {
				"07", "07", "10", "02", "03", "08", "bo", "05", "09", "10", "03", "04", "08", "02", "04",
				"01", "02", "03", "04", "06", "06", "06", "06", "03", "08", "08", "01", "03", "wi", "06",
				"08", "02", "01", "05", "08", "01", "06", "02", "08", "03"
			},
			new string[] {
				"07", "05", "01", "08", "06", "03", "01", "01", "04", "10", "03", "10", "03", "01", "01",
				"01", "04", "05", "06", "bo", "06", "05", "04", "03", "05", "03", "03", "01", "03", "05",
				"05", "01", "07", "06", "02", "05", "06", "05", "07", "05"
			}
		};

		payoutData.Add("01", new int[] {0, 15, 30, 140});
		payoutData.Add("02", new int[] {0, 15, 30, 140});
		payoutData.Add("03", new int[] {0, 15, 40, 170});
		payoutData.Add("04", new int[] {0, 15, 40, 170});
		payoutData.Add("05", new int[] {0, 30, 55, 210});
		payoutData.Add("06", new int[] {0, 30, 70, 280});
		payoutData.Add("07", new int[] {0, 40, 110, 410});
		payoutData.Add("08", new int[] {0, 55, 140, 550});
		payoutData.Add("09", new int[] {6, 70, 210, 830});
		payoutData.Add("10", new int[] {15, 110, 280, 1380});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 6, 15, 55});

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		freespinStarsLocked = new bool[numberOfReels];
		freespinTotalMult = 1;

		freespinSymbolInfo = "Trigger Freespins\n* 3 stars trigger 5 spins\n* stars are wild\n* each reel's star in free spins adds x1 to the total";
		minigameSymbolInfo = "no secondary feature";
	}

	public override bool IsWild(string symbol)
	{
		return symbol == SYMBOL_WILD || symbol == SYMBOL_FREESPIN;
	}

	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();
		if (spinType == SpinType.FREESPIN)
		{
			// no retrigger: the stars fill the bar instead
			freespinsGained = 0;
			freespinHitCreditValue = 0;
		}
		else if (freespinFeatureTriggered)
		{
			freespinsGained = freespinsForStars;
		}
	}

	protected override void ActuateResults()
	{
		if (spinType == SpinType.FREESPIN)
		{
			int locked = 0;
			for (int reel = 0; reel < numberOfReels; reel++)
			{
				if (HasSymbolInReel(SYMBOL_FREESPIN, reel))
				{
					freespinStarsLocked[reel] = true;
				}
				if (freespinStarsLocked[reel])
				{
					locked++;
				}
			}
			freespinTotalMult = Math.Max(1, locked);
		}
		base.ActuateResults();
		if (freespinFeatureTriggered)
		{
			for (int reel = 0; reel < numberOfReels; reel++)
			{
				freespinStarsLocked[reel] = false;
			}
			freespinTotalMult = 1;
		}
	}

	protected override void SetFinalPayout()
	{
		base.SetFinalPayout();

		// the last free spin pays the stars' multiple of what the free spins won
		if (spinType == SpinType.FREESPIN && NextToken() != SpinType.FREESPIN && freespinTotalMult > 1)
		{
			finalCreditPayout += totalFreespinPayout * (freespinTotalMult - 1);
			lastWin = finalCreditPayout;
		}
	}
}
