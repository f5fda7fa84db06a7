/// <summary>
/// Werewolf: five reels of three rows paying on twenty lines. Three free-spin symbols in a normal
/// spin lock the bet and start a hot streak: free respins that go on while each one wins and end
/// (unlocking the bet) at the first respin without a line win. WereWolfHotStreakEffect shows the
/// locked bet as warming up and the running streak as the hot streak.
/// </summary>
public class WerewolfSlotMachine : SlotMachine
{
	/// <summary>True while the hot-streak respins run.</summary>
	public bool hotStreak { get; protected set; }

	/// <summary>
	/// Set on every tally by TallyFreespinFeature and read by ActuateResults on the same spin. It
	/// is true only when a NORMAL or BONUS spin shows at least freespinSymbolsToTrigger free-spin
	/// symbols.
	/// </summary>
	protected bool hotStreakTriggered;

	public WerewolfSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.Werewolf;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3754M;

		// Here the three free-spin symbols start the hot streak instead of free spins;
		// TallyFreespinFeature compares numFreespinSymbols with this value.
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Each entry gives, for reels 0 to 4 in turn, the row the line passes through. For
		// example, {0, 1, 2, 1, 0} runs from row 0 on reel 0 down to row 2 on reel 2 and back to
		// row 0 on reel 4.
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

		// Each strip holds 40 codes; "wi" appears only on the strips of reels 1 to 3, while "bo"
		// is on all five.
		reelsData = new string[][]
		{
			new string[] {
				"01", "05", "05", "02", "01", "04", "06", "03", "06", "07", "01", "04", "04", "01", "02",
				"05", "02", "07", "04", "06", "03", "06", "07", "08", "04", "08", "02", "bo", "03", "03",
				"10", "01", "05", "03", "04", "01", "04", "09", "01", "05"
			},
			new string[] {
				"05", "01", "04", "03", "07", "03", "02", "02", "bo", "01", "03", "05", "03", "02", "08",
				"01", "05", "01", "03", "03", "06", "02", "04", "04", "08", "03", "03", "03", "wi", "02",
				"03", "02", "05", "06", "01", "02", "wi", "05", "05", "03"
			},
			new string[] {
				"01", "08", "02", "06", "01", "wi", "06", "06", "09", "06", "07", "01", "04", "04", "03",
				"08", "03", "02", "05", "bo", "03", "01", "04", "02", "07", "02", "08", "02", "07", "wi",
				"02", "01", "10", "06", "03", "06", "10", "01", "05", "09"
			},
			new string[] {
				"04", "bo", "08", "09", "07", "01", "06", "01", "04", "07", "05", "05", "09", "03", "03",
				"05", "06", "01", "05", "02", "02", "01", "02", "09", "05", "07", "08", "02", "04", "02",
				"wi", "01", "04", "04", "09", "04", "wi", "02", "07", "01"
			},
			new string[] {
				"05", "06", "06", "09", "04", "09", "04", "02", "01", "01", "04", "03", "06", "09", "01",
				"02", "01", "05", "05", "07", "01", "01", "10", "03", "04", "02", "07", "06", "03", "04",
				"02", "03", "06", "02", "02", "04", "08", "05", "bo", "05"
			}
		};

		// Each symbol has four pay values; only "09" and "10" have a nonzero first value, and "wi"
		// has all zeros.
		payoutData.Add("01", new int[] {0, 20, 40, 190});
		payoutData.Add("02", new int[] {0, 20, 40, 190});
		payoutData.Add("03", new int[] {0, 20, 55, 230});
		payoutData.Add("04", new int[] {0, 20, 55, 230});
		payoutData.Add("05", new int[] {0, 40, 75, 280});
		payoutData.Add("06", new int[] {0, 40, 95, 380});
		payoutData.Add("07", new int[] {0, 55, 150, 570});
		payoutData.Add("08", new int[] {0, 75, 190, 750});
		payoutData.Add("09", new int[] {8, 95, 280, 1130});
		payoutData.Add("10", new int[] {20, 150, 380, 1880});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 8, 20, 75});

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		freespinSymbolInfo = "Trigger Hotstreak\n* 3 symbols lock the bet\n* free respins until a respin loses";
		minigameSymbolInfo = "no secondary feature";
	}

	/// <summary>
	/// hotStreak is raised here when the spin about to run is a respin and is cleared only in
	/// ActuateResults, when a respin ends without a line win.
	/// </summary>
	protected override void PrepMachine()
	{
		base.PrepMachine();
		if (spinType == SpinType.RESPIN)
		{
			hotStreak = true;
		}
	}

	protected override void TallyFreespinFeature()
	{
		// the symbols start a hot streak, not free spins
		freespinsGained = 0;
		// Zeroing these means the free-spin symbols award no free spins and no scatter credits in
		// this machine.
		freespinHitCreditValue = 0;
		freespinFeatureTriggered = false;
		// Limiting the check to NORMAL and BONUS spins keeps respins from retriggering. For
		// example, 3 free-spin symbols on a NORMAL spin start the streak, while 3 on a RESPIN
		// leave this false.
		hotStreakTriggered = (spinType == SpinType.NORMAL || spinType == SpinType.BONUS) && numFreespinSymbols >= freespinSymbolsToTrigger;
		if (!hotStreakTriggered)
		{
			return;
		}
		// Marks every free-spin symbol cell as both a winning and a scatter-winning cell, so the
		// trigger symbols are flagged like a win.
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				if (slotResults[reel, row] == SYMBOL_FREESPIN)
				{
					slotWinningSymbols[reel, row] = scatterWinningSymbols[reel, row] = true;
				}
			}
		}
		anyFeatureHit = true;
	}

	protected override void ActuateResults()
	{
		base.ActuateResults();

		// A respin continues the streak only if at least one entry in lineCreditValues is above
		// zero. If every line credits 0, lineWin stays false and the streak ends.
		if (spinType == SpinType.RESPIN)
		{
			bool lineWin = false;
			foreach (decimal line in lineCreditValues)
			{
				lineWin |= line > 0;
			}
			if (lineWin)
			{
				// Queues the next respin at the same bet level, which keeps the streak going.
				InsertToken(SpinType.RESPIN, spinBetLevel);
			}
			else
			{
				hotStreak = false;
				// The bet locked when the streak started is released only here, at the first
				// losing respin.
				MonoSingletonSelfGenerating<SlotsEngine>.Instance.UnlockBetSelection();
			}
		}
		else if (hotStreakTriggered)
		{
			// The bet is locked before the first respin token is queued, so every respin of the
			// streak runs at the bet that triggered it.
			MonoSingletonSelfGenerating<SlotsEngine>.Instance.LockBetSelection();
			lastWin = 0;
			startingFreespinCount = 1;
			InsertToken(SpinType.RESPIN, spinBetLevel);
		}
	}
}
