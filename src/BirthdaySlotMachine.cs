/// <summary>
/// BirthdayParty: five reels of three rows paying on twenty lines. Three free-spin symbols start
/// free spins; the player then picks one of three feature sets (BirthdayPartyChoiceSelection):
/// 15 spins at x1, 10 spins at x2 or 5 spins at x3. Until a pick is made a random set holds.
/// </summary>
public class BirthdaySlotMachine : SlotMachine
{
	/// <summary>
	/// featureSetSpins and featureSetMults are read in parallel by the same index, so index 1 means
	/// 10 spins paid at x2. SelectFeatureSet checks its index only against featureSetSpins.Length,
	/// so the two arrays must keep the same length.
	/// </summary>
	protected int[] featureSetSpins = {15, 10, 5};
	protected int[] featureSetMults = {1, 2, 3};
	/// <summary>
	/// This is the index of the chosen feature set. ActuateResults draws it at random when free
	/// spins trigger, SelectFeatureSet replaces it with the player's pick, and SetMultiplier reads
	/// it on every free spin.
	/// </summary>
	protected int featureSet;

	public BirthdaySlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.BirthdayParty;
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

		// Each of the twenty rows is one pay line. It gives the row index to use on reels 1 to 5
		// in turn, so {0, 1, 2, 1, 0} runs across rows 0, 1, 2, 1 and 0. Values must stay within 0
		// to numberOfRows - 1.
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

		// There are five strips of 40 stops, one per reel. Every code on them has a payoutData
		// entry. Each strip holds one "bo", and "wi" appears only on reels 2 to 4.
		reelsData = new string[][]
		{
			new string[] {
				"07", "06", "02", "06", "04", "06", "07", "02", "01", "05", "04", "01", "07", "02", "03",
				"02", "05", "01", "01", "01", "04", "02", "07", "01", "07", "03", "08", "06", "05", "01",
				"01", "04", "05", "09", "bo", "06", "04", "07", "07", "04"
			},
			new string[] {
				"10", "07", "08", "05", "01", "07", "05", "02", "02", "04", "04", "04", "03", "07", "02",
				"07", "04", "wi", "02", "04", "05", "02", "02", "05", "03", "03", "08", "10", "07", "02",
				"bo", "07", "09", "03", "09", "01", "wi", "01", "02", "01"
			},
			new string[] {
				"08", "07", "03", "07", "06", "02", "01", "wi", "04", "02", "06", "02", "06", "09", "08",
				"02", "02", "06", "07", "03", "05", "06", "wi", "05", "01", "03", "06", "02", "10", "05",
				"03", "bo", "03", "06", "04", "01", "01", "08", "07", "01"
			},
			new string[] {
				"05", "01", "04", "05", "10", "07", "08", "06", "03", "07", "04", "08", "03", "02", "02",
				"wi", "01", "04", "01", "07", "01", "03", "08", "bo", "02", "05", "01", "04", "06", "05",
				"02", "wi", "07", "02", "05", "02", "01", "05", "01", "02"
			},
			new string[] {
				"03", "09", "01", "01", "01", "03", "08", "04", "01", "10", "03", "09", "02", "07", "06",
				"03", "08", "04", "01", "07", "04", "04", "02", "04", "09", "04", "bo", "04", "02", "01",
				"06", "06", "01", "07", "08", "04", "02", "06", "04", "01"
			}
		};

		// Each symbol has four values. Only "09" and "10" pay at index 0, and "wi" pays nothing of
		// its own.
		payoutData.Add("01", new int[] {0, 15, 30, 160});
		payoutData.Add("02", new int[] {0, 15, 30, 160});
		payoutData.Add("03", new int[] {0, 15, 45, 190});
		payoutData.Add("04", new int[] {0, 15, 45, 190});
		payoutData.Add("05", new int[] {0, 30, 65, 240});
		payoutData.Add("06", new int[] {0, 30, 80, 310});
		payoutData.Add("07", new int[] {0, 45, 130, 470});
		payoutData.Add("08", new int[] {0, 65, 160, 630});
		payoutData.Add("09", new int[] {6, 80, 240, 940});
		payoutData.Add("10", new int[] {15, 130, 310, 1570});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 6, 15, 65});

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols: choose 15 spins x1, 10 spins x2 or 5 spins x3";
		minigameSymbolInfo = "no secondary feature";
	}

	/// <summary>
	/// Switches the free spins just won to feature set index (0 to 2): the queued free spins are
	/// topped up or taken away to its count and its multiplier applies.
	/// </summary>
	public void SelectFeatureSet(int index)
	{
		// An out-of-range index is ignored, so featureSet and the queued tokens stay as they were.
		if (index < 0 || index >= featureSetSpins.Length)
		{
			return;
		}
		// The change must be taken from the previous set before featureSet is overwritten. For
		// example, if the random set was 2 (5 spins) and the player picks 0 (15 spins), the change
		// is +10 and ten free-spin tokens are inserted. Going from 0 to 2 gives -10. Picking the
		// current set again gives 0 and changes nothing.
		int change = featureSetSpins[index] - featureSetSpins[featureSet];
		featureSet = index;
		if (change > 0)
		{
			InsertToken(SpinType.FREESPIN, spinBetLevel, change);
		}
		// Tokens are popped only while the next one is a free spin, so removal stops at any other
		// token type even if the change has not reached zero.
		while (change < 0 && NextToken() == SpinType.FREESPIN)
		{
			tokens.Pop();
			change++;
		}
		// Both counters are set to the set's full count, whatever number of tokens was actually
		// added or removed.
		startingFreespinCount = featureSetSpins[index];
		freespinsGained = featureSetSpins[index];
	}

	protected override void ActuateResults()
	{
		if (freespinFeatureTriggered)
		{
			// The set is drawn before base.ActuateResults runs, so the base call already sees this
			// set's spin count in freespinsGained.
			featureSet = RandomSet.singleInRange(0, featureSetSpins.Length - 1);
			freespinsGained = featureSetSpins[featureSet];
		}
		base.ActuateResults();
	}

	protected override void SetMultiplier()
	{
		// The base multiplier is set first and then overwritten only for free spins. With set 1,
		// every free spin pays at x2, while main-game spins keep the base value.
		base.SetMultiplier();
		if (spinType == SpinType.FREESPIN)
		{
			creditWinningsMult = featureSetMults[featureSet];
		}
	}
}
