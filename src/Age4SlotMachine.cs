/// <summary>
/// Sets up a five-reel, four-row ways-pay machine: four straight row lines, twenty reel strips, a
/// payout table per symbol, stairway data and the bonus odds and trigger counts. Spin drawing and
/// scoring come from SlotMachine; this class only supplies data and adjusts a few steps. During
/// free spins, PrepMachine moves play to reel set 3 after the base preparation has run. Near-hit
/// shaping and minigame placement do nothing here. Free-spin symbols can be forced only onto the
/// three middle reels.
/// </summary>
public class Age4SlotMachine : SlotMachine
{
	/// <summary>
	/// Fills in the fixed data that the inherited spin and payout code reads; payoutData is added
	/// to here, so it must already exist and be empty.
	/// </summary>
	protected override void InitMachineData()
	{
		type = MachineType.Age4;
		numberOfReels = 5;
		numberOfRows = 4;
		// With waysPay set, wins are not limited to the four rows listed in lineStrings.
		waysPay = true;
		hitrateAvg = 0.3754m;
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43m;
		// Both RTP values are fractions, 0.1042 and 0.1271, unlike the hit rates, which are
		// written as plain numbers.
		freespinRTP = 1042m / 10000m;
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33m;
		minigameRTP = 12.71m / 100m;
		// Each line gives one row index per reel. lineStrings[0] is all zeros, the top row, and
		// the others are rows 1 to 3, so there are no diagonal or zigzag lines.
		lineStrings = new int[4][];
		lineStrings[0] = new int[5];
		lineStrings[1] = new int[5] { 1, 1, 1, 1, 1 };
		lineStrings[2] = new int[5] { 2, 2, 2, 2, 2 };
		lineStrings[3] = new int[5] { 3, 3, 3, 3, 3 };
		// Twenty strips of 60 to 80 entries. Strips 0, 5 and 10 are identical, and so are several
		// of strips 1 to 3, 6 to 8 and 11 to 12. Strips 16 to 18 hold many more "wi" entries than
		// the rest.
		reelsData = new string[20][];
		// This strip holds only the ten plain symbols "01" to "10", with no "bo", "wi" or "xp"
		// entries. Strips 4, 9, 14, 15 and 19 are plain in the same way.
		reelsData[0] = new string[70]
		{
			"10", "02", "05", "04", "09", "01", "03", "05", "10", "08",
			"06", "08", "01", "03", "09", "07", "02", "06", "10", "01",
			"09", "04", "09", "03", "08", "05", "07", "10", "06", "03",
			"10", "02", "07", "02", "03", "08", "03", "09", "04", "01",
			"07", "01", "03", "10", "06", "08", "05", "04", "10", "03",
			"05", "03", "10", "02", "09", "01", "09", "06", "09", "08",
			"04", "01", "03", "01", "07", "05", "02", "10", "01", "06"
		};
		// Strips 1 to 3 mix in "bo", "wi" and "xp" entries among the plain symbols; "bo" appears
		// five or six times per strip.
		reelsData[1] = new string[80]
		{
			"01", "05", "03", "09", "02", "04", "02", "06", "05", "04",
			"05", "10", "02", "09", "04", "bo", "04", "05", "02", "03",
			"10", "03", "xp", "08", "01", "05", "06", "09", "06", "02",
			"06", "01", "bo", "10", "06", "07", "01", "02", "09", "01",
			"02", "08", "07", "03", "07", "04", "07", "04", "08", "bo",
			"08", "06", "02", "07", "10", "06", "08", "07", "03", "06",
			"01", "06", "04", "bo", "04", "08", "04", "01", "04", "06",
			"wi", "01", "10", "03", "07", "02", "08", "02", "05", "bo"
		};
		reelsData[2] = new string[80]
		{
			"02", "10", "08", "bo", "05", "04", "07", "03", "05", "04",
			"01", "05", "08", "03", "08", "07", "03", "06", "bo", "04",
			"09", "07", "01", "07", "10", "xp", "06", "02", "05", "09",
			"01", "wi", "04", "01", "06", "01", "06", "bo", "02", "08",
			"02", "08", "01", "09", "01", "04", "05", "03", "06", "03",
			"bo", "05", "08", "01", "07", "02", "05", "01", "05", "04",
			"xp", "02", "05", "09", "01", "03", "bo", "07", "02", "03",
			"06", "03", "04", "03", "01", "03", "04", "07", "02", "07"
		};
		reelsData[3] = new string[80]
		{
			"07", "wi", "04", "06", "02", "bo", "02", "03", "01", "06",
			"03", "02", "xp", "08", "02", "04", "05", "09", "04", "03",
			"10", "03", "bo", "07", "05", "04", "09", "03", "02", "07",
			"04", "06", "01", "10", "01", "07", "01", "bo", "01", "08",
			"01", "04", "06", "02", "09", "02", "04", "02", "06", "02",
			"03", "05", "03", "05", "bo", "06", "03", "01", "08", "05",
			"03", "07", "06", "05", "04", "08", "04", "04", "02", "01",
			"bo", "04", "03", "04", "05", "01", "02", "05", "01", "02"
		};
		reelsData[4] = new string[80]
		{
			"10", "03", "08", "10", "04", "08", "05", "06", "04", "09",
			"07", "01", "09", "01", "04", "02", "06", "10", "06", "07",
			"03", "09", "06", "05", "01", "04", "02", "10", "04", "07",
			"10", "06", "08", "07", "01", "07", "04", "10", "01", "06",
			"01", "08", "03", "10", "03", "02", "03", "09", "05", "09",
			"05", "08", "05", "02", "09", "07", "06", "03", "09", "06",
			"09", "08", "05", "08", "02", "08", "09", "02", "08", "10",
			"02", "10", "07", "05", "07", "05", "03", "01", "07", "04"
		};
		reelsData[5] = new string[70]
		{
			"10", "02", "05", "04", "09", "01", "03", "05", "10", "08",
			"06", "08", "01", "03", "09", "07", "02", "06", "10", "01",
			"09", "04", "09", "03", "08", "05", "07", "10", "06", "03",
			"10", "02", "07", "02", "03", "08", "03", "09", "04", "01",
			"07", "01", "03", "10", "06", "08", "05", "04", "10", "03",
			"05", "03", "10", "02", "09", "01", "09", "06", "09", "08",
			"04", "01", "03", "01", "07", "05", "02", "10", "01", "06"
		};
		reelsData[6] = new string[80]
		{
			"01", "05", "03", "09", "02", "04", "02", "06", "05", "04",
			"05", "10", "02", "09", "04", "bo", "04", "05", "02", "03",
			"10", "03", "xp", "08", "01", "05", "06", "09", "06", "02",
			"06", "01", "bo", "10", "06", "07", "01", "02", "09", "01",
			"02", "08", "07", "03", "07", "04", "07", "04", "08", "bo",
			"08", "06", "02", "07", "10", "06", "08", "07", "03", "06",
			"01", "06", "04", "bo", "04", "08", "04", "01", "04", "06",
			"wi", "01", "10", "03", "07", "02", "08", "02", "05", "bo"
		};
		reelsData[7] = new string[80]
		{
			"02", "10", "08", "bo", "05", "04", "07", "03", "05", "04",
			"01", "05", "08", "03", "08", "07", "03", "06", "bo", "04",
			"09", "07", "01", "07", "10", "xp", "06", "02", "05", "09",
			"01", "wi", "04", "01", "06", "01", "06", "bo", "02", "08",
			"02", "08", "01", "09", "01", "04", "05", "03", "06", "03",
			"bo", "05", "08", "01", "07", "02", "05", "01", "05", "04",
			"xp", "02", "05", "09", "01", "03", "bo", "07", "02", "03",
			"06", "03", "04", "03", "01", "03", "04", "07", "02", "07"
		};
		// Strip 8 starts like strip 3 but differs in several later entries, so the sets are not
		// exact copies.
		reelsData[8] = new string[80]
		{
			"07", "wi", "04", "06", "02", "bo", "02", "03", "01", "06",
			"03", "02", "xp", "08", "02", "04", "05", "09", "10", "09",
			"10", "03", "bo", "07", "05", "04", "09", "03", "07", "04",
			"07", "06", "01", "10", "01", "07", "01", "bo", "01", "08",
			"01", "08", "06", "02", "09", "02", "04", "02", "06", "03",
			"06", "05", "03", "05", "bo", "06", "08", "03", "08", "05",
			"03", "07", "06", "05", "07", "08", "04", "04", "02", "01",
			"bo", "04", "03", "04", "05", "01", "05", "01", "05", "02"
		};
		reelsData[9] = new string[80]
		{
			"10", "03", "08", "10", "04", "08", "05", "06", "04", "09",
			"07", "01", "09", "01", "04", "02", "06", "10", "06", "07",
			"03", "09", "06", "05", "01", "04", "02", "04", "02", "04",
			"10", "06", "01", "07", "01", "07", "04", "10", "01", "06",
			"01", "08", "03", "10", "03", "02", "03", "09", "05", "09",
			"05", "08", "05", "02", "07", "03", "06", "03", "09", "06",
			"09", "08", "05", "08", "02", "08", "09", "02", "08", "10",
			"02", "10", "07", "05", "07", "05", "03", "01", "07", "04"
		};
		reelsData[10] = new string[70]
		{
			"10", "02", "05", "04", "09", "01", "03", "05", "10", "08",
			"06", "08", "01", "03", "09", "07", "02", "06", "10", "01",
			"09", "04", "09", "03", "08", "05", "07", "10", "06", "03",
			"10", "02", "07", "02", "03", "08", "03", "09", "04", "01",
			"07", "01", "03", "10", "06", "08", "05", "04", "10", "03",
			"05", "03", "10", "02", "09", "01", "09", "06", "09", "08",
			"04", "01", "03", "01", "07", "05", "02", "10", "01", "06"
		};
		reelsData[11] = new string[80]
		{
			"01", "05", "03", "09", "02", "04", "02", "06", "05", "04",
			"05", "10", "02", "09", "04", "bo", "04", "05", "02", "03",
			"10", "03", "xp", "08", "01", "05", "06", "09", "06", "02",
			"06", "01", "bo", "10", "06", "07", "01", "02", "09", "01",
			"02", "08", "07", "03", "07", "04", "07", "04", "08", "bo",
			"08", "06", "02", "07", "10", "06", "08", "07", "03", "06",
			"01", "06", "04", "bo", "04", "08", "04", "01", "04", "06",
			"wi", "01", "10", "03", "07", "02", "08", "02", "05", "bo"
		};
		reelsData[12] = new string[80]
		{
			"02", "10", "08", "bo", "05", "04", "07", "03", "05", "04",
			"01", "05", "08", "03", "08", "07", "03", "06", "bo", "04",
			"09", "07", "01", "07", "10", "xp", "06", "02", "05", "09",
			"01", "wi", "04", "01", "06", "01", "06", "bo", "02", "08",
			"02", "08", "01", "09", "01", "04", "05", "03", "06", "03",
			"bo", "05", "08", "01", "07", "02", "05", "01", "05", "04",
			"xp", "02", "05", "09", "01", "03", "bo", "07", "02", "03",
			"06", "03", "04", "03", "01", "03", "04", "07", "02", "07"
		};
		reelsData[13] = new string[80]
		{
			"07", "wi", "04", "06", "02", "bo", "10", "03", "09", "06",
			"03", "08", "xp", "08", "02", "09", "05", "09", "10", "09",
			"10", "03", "bo", "07", "05", "04", "09", "03", "07", "04",
			"07", "06", "01", "10", "01", "07", "01", "bo", "01", "08",
			"01", "08", "06", "02", "09", "02", "09", "02", "06", "04",
			"06", "05", "03", "05", "bo", "06", "08", "03", "08", "05",
			"03", "07", "06", "05", "07", "08", "04", "04", "02", "01",
			"bo", "04", "03", "04", "05", "10", "05", "10", "01", "02"
		};
		// At 66 entries this strip is shorter than its neighbours, which changes how often each
		// entry lands. Stop positions wrap modulo each strip's own length.
		reelsData[14] = new string[66]
		{
			"10", "03", "08", "10", "04", "08", "05", "06", "04", "09",
			"07", "01", "09", "01", "04", "06", "10", "06", "07", "09",
			"06", "05", "01", "04", "02", "04", "10", "01", "07", "01",
			"07", "10", "06", "08", "03", "10", "03", "02", "09", "05",
			"09", "05", "08", "02", "07", "03", "06", "03", "09", "06",
			"09", "08", "05", "08", "02", "08", "02", "10", "02", "05",
			"07", "05", "03", "01", "07", "04"
		};
		// Strips 15 and 19 have 60 entries of plain symbols only, while strips 16 to 18 between
		// them each carry about six "wi" entries.
		reelsData[15] = new string[60]
		{
			"10", "02", "05", "04", "09", "01", "03", "05", "08", "06",
			"01", "04", "07", "02", "06", "01", "09", "04", "03", "08",
			"05", "07", "06", "03", "10", "02", "07", "02", "04", "08",
			"03", "09", "04", "02", "07", "01", "03", "06", "08", "01",
			"05", "04", "10", "03", "07", "05", "02", "09", "01", "06",
			"08", "04", "02", "03", "01", "07", "05", "02", "01", "06"
		};
		reelsData[16] = new string[80]
		{
			"09", "bo", "06", "01", "08", "01", "05", "04", "xp", "04",
			"02", "07", "wi", "06", "01", "09", "01", "bo", "09", "07",
			"05", "09", "07", "05", "08", "02", "08", "02", "10", "wi",
			"10", "01", "10", "bo", "03", "06", "03", "06", "03", "02",
			"wi", "01", "04", "05", "04", "05", "07", "bo", "07", "02",
			"02", "06", "02", "06", "wi", "02", "01", "06", "01", "03",
			"06", "03", "03", "bo", "03", "05", "04", "09", "04", "04",
			"07", "05", "07", "05", "08", "04", "08", "wi", "08", "03"
		};
		reelsData[17] = new string[80]
		{
			"08", "03", "07", "02", "wi", "02", "09", "01", "01", "bo",
			"01", "04", "06", "04", "04", "05", "08", "01", "10", "wi",
			"09", "02", "07", "03", "02", "bo", "02", "03", "06", "03",
			"06", "05", "08", "05", "wi", "01", "10", "01", "10", "06",
			"05", "bo", "06", "05", "09", "06", "05", "wi", "03", "04",
			"03", "04", "07", "02", "07", "02", "02", "bo", "01", "05",
			"01", "08", "05", "xp", "08", "04", "07", "04", "07", "04",
			"08", "07", "03", "bo", "03", "09", "06", "wi", "06", "09"
		};
		reelsData[18] = new string[80]
		{
			"09", "bo", "08", "03", "04", "08", "06", "09", "06", "wi",
			"10", "06", "08", "06", "04", "bo", "04", "07", "04", "xp",
			"02", "03", "06", "wi", "03", "10", "01", "09", "05", "07",
			"03", "01", "02", "bo", "07", "06", "09", "07", "04", "09",
			"07", "05", "02", "wi", "09", "06", "04", "08", "07", "bo",
			"02", "05", "08", "05", "08", "05", "03", "05", "wi", "08",
			"02", "06", "07", "01", "07", "bo", "03", "02", "10", "05",
			"02", "01", "05", "wi", "01", "03", "01", "04", "01", "10"
		};
		reelsData[19] = new string[60]
		{
			"01", "10", "04", "02", "07", "04", "01", "09", "02", "10",
			"06", "02", "03", "02", "09", "02", "08", "04", "10", "09",
			"10", "05", "06", "05", "08", "06", "07", "08", "02", "03",
			"09", "04", "05", "08", "04", "07", "01", "04", "01", "04",
			"06", "03", "01", "03", "05", "03", "01", "10", "01", "09",
			"07", "06", "07", "03", "08", "02", "06", "05", "03", "05"
		};
		// Each array is indexed by match count minus one. Entry 0 is zero for every symbol, so the
		// shortest match never pays. Values rise with the symbol number; for example, "10" pays
		// 50, 200 and 1000 on the later counts.
		payoutData.Add("01", new int[4] { 0, 5, 15, 75 });
		payoutData.Add("02", new int[4] { 0, 5, 15, 75 });
		payoutData.Add("03", new int[4] { 0, 5, 25, 100 });
		payoutData.Add("04", new int[4] { 0, 5, 25, 100 });
		payoutData.Add("05", new int[4] { 0, 10, 50, 125 });
		payoutData.Add("06", new int[4] { 0, 10, 50, 125 });
		payoutData.Add("07", new int[4] { 0, 25, 100, 200 });
		payoutData.Add("08", new int[4] { 0, 30, 125, 250 });
		payoutData.Add("09", new int[4] { 0, 40, 150, 500 });
		payoutData.Add("10", new int[4] { 0, 50, 200, 1000 });
		// Empty arrays are all zeros, so "wi" and "bo" never pay as symbols of their own, although
		// they are still valid keys.
		payoutData.Add("wi", new int[4]);
		payoutData.Add("bo", new int[4]);
		// Six rows of four values, stored for inherited code; their use does not appear here.
		stairwayData = new int[6][]
		{
			new int[4] { 1, 2, 3, 5 },
			new int[4] { 0, 2, 4, 5 },
			new int[4] { 0, 3, 5, 7 },
			new int[4] { 0, 0, 4, 5 },
			new int[4] { 0, 0, 0, 12 },
			new int[4] { 0, 0, 0, 25 }
		};
	}

	/// <summary>
	/// Same base bet multiplier of 50 as Age3.
	/// </summary>
	public override decimal betBaseMult
	{
		get
		{
			return 50m;
		}
	}

	/// <summary>
	/// A multiplier of 1 leaves scatter payouts unscaled.
	/// </summary>
	protected override decimal scatterPayoutMult
	{
		get
		{
			return 1m;
		}
	}

	/// <summary>
	/// The reel set is overridden only after base.PrepMachine runs, so any choice the base makes
	/// during free spins is replaced by set 3; swapping the two steps would lose that override.
	/// </summary>
	protected override void PrepMachine()
	{
		base.PrepMachine();
		if (spinType == SpinType.FREESPIN)
		{
			currentReelData = 3;
		}
	}

	/// <summary>
	/// Empty override: no near-hit adjustment of reel results or spin effects happens on this
	/// machine.
	/// </summary>
	protected override void SetNearHit()
	{
	}

	/// <summary>
	/// Does nothing during free spins, so free spins cannot force a retrigger.
	/// </summary>
	public override void AddFreespinScatter()
	{
		if (spinType == SpinType.FREESPIN)
		{
			return;
		}
		// Only reels 1, 2 and 3 are visited. With a trigger count of 3, each middle reel without a
		// free-spin symbol gets one on a random row until the count is reached.
		for (int i = 1; i < 4 && numFreespinSymbols < freespinSymbolsToTrigger; i++)
		{
			int j = 0;
			while (j < numberOfRows && slotResults[i, j] != SlotMachine.SYMBOL_FREESPIN)
			{
				j++;
			}
			if (j == numberOfRows)
			{
				SetSymbol(i, RandomSet.singleInRange(0, numberOfRows - 1), SlotMachine.SYMBOL_FREESPIN);
			}
		}
	}

	/// <summary>
	/// Empty override: minigame symbols are never forced onto the reels.
	/// </summary>
	public override void AddMinigameScatter()
	{
	}
}
