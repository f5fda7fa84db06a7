/*
 * InitMachineData fills the machine's tables, and the overrides hook into the base spin.
 * PrepMachine picks the reel set and the free-spin multiplier. TallyFreespinFeature sizes the free
 * spins. TallyMinigameFeature pays the feature prize directly and marks its two symbols.
 * SetMultiplier applies the multiplier. freegameLineMult is written in PrepMachine and read in
 * SetMultiplier, so within a spin the first must run before the second. AddMinigameScatter forces
 * the prize symbols onto the end reels.
 */
using System.Collections.Generic;

/// <summary>
/// GoldenDragon: five reels of three rows paying on twenty lines. A prize symbol on both the first and
/// the last reel wins a feature prize of 2 to 20 times the total bet. Three or more free-spin
/// symbols give 10, 15 or 25 free spins; each free spin picks its win multiplier from
/// freegameLineMultList (GoldenDragonUI shows the orbs).
/// </summary>
public class GoldenDragonSlotMachine : SlotMachine
{
	/// <summary>Rows of the prize symbols on the first and the last reel when the prize is won.</summary>
	public int featurePrizeRowFirstReel { get; protected set; }
	/// <summary>
	/// Both rows are -1 after a tally in which the prize was not won, and they keep their values
	/// until the next tally.
	/// </summary>
	public int featurePrizeRowLastReel { get; protected set; }

	/// <summary>Multiplier of the current free spin (1 outside free spins).</summary>
	public int freegameLineMult { get; protected set; }

	/// <summary>Multipliers a free spin can get (at most six, one per orb).</summary>
	public List<int> freegameLineMultList { get; protected set; }

	protected int[] featurePrizeMults = {2, 3, 5, 10, 20};

	public GoldenDragonSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		// key numbers for calculating theoretical data
		type = MachineType.GoldenDragon;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3334M;

		// trigger
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 44.78M;               // 1 in
		freespinRTP = .3532M;                   // percent
		minigameSymbolsToTrigger = 2;
		minigameHitrate = 85.33M;               // 1 in
		minigameRTP = .1271M;                   // percent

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

		// There are ten strips, twice numberOfReels. PrepMachine sets currentReelData to 1 for
		// free spins, which selects the set the base class uses.
		reelsData = new string[][]
		{
			new string[] {
				"06", "10", "05", "03", "05", "10", "07", "04", "04", "05", "09", "03", "03", "03", "05",
				"08", "mg", "09", "04", "05", "03", "06", "bo", "07", "03", "05", "10", "06"
			},
			new string[] {
				"08", "09", "wi", "03", "04", "07", "05", "04", "03", "07", "06", "04", "06", "03", "03",
				"06", "08", "bo", "05", "05", "10", "03", "06", "04", "03", "07", "05", "08"
			},
			new string[] {
				"08", "07", "07", "03", "05", "wi", "07", "04", "07", "03", "04", "07", "10", "05", "05",
				"07", "04", "bo", "05", "05", "06", "03", "04", "06", "06", "07", "04", "06"
			},
			new string[] {
				"06", "03", "05", "05", "07", "07", "wi", "03", "03", "04", "10", "03", "04", "08", "09",
				"10", "04", "04", "04", "07", "07", "05", "05", "04", "03", "10", "03", "bo"
			},
			new string[] {
				"03", "mg", "07", "06", "05", "07", "03", "04", "04", "07", "03", "03", "10", "05", "07",
				"06", "bo", "09", "10", "07", "05", "06", "03", "09", "07", "03", "04", "09"
			},
			new string[] {
				"09", "04", "04", "03", "08", "08", "06", "04", "04", "04", "08", "08", "03", "03", "08",
				"05", "04", "10", "07", "mg", "03", "03", "06", "08", "03", "05", "bo", "05"
			},
			new string[] {
				"07", "08", "04", "08", "05", "04", "bo", "06", "05", "06", "04", "05", "07", "05", "07",
				"03", "wi", "10", "04", "04", "04", "03", "09", "06", "07", "05", "05", "03"
			},
			new string[] {
				"06", "04", "04", "07", "04", "04", "03", "07", "03", "09", "05", "07", "05", "10", "07",
				"07", "10", "07", "05", "bo", "03", "04", "05", "wi", "06", "06", "07", "03"
			},
			new string[] {
				"04", "08", "06", "05", "04", "03", "03", "07", "08", "bo", "08", "06", "03", "07", "03",
				"03", "08", "07", "04", "05", "07", "05", "03", "wi", "07", "04", "03", "05"
			},
			new string[] {
				"06", "06", "bo", "08", "08", "04", "07", "05", "06", "05", "10", "04", "08", "05", "05",
				"09", "03", "09", "07", "07", "05", "04", "05", "mg", "06", "04", "04", "09"
			}
		};

		payoutData.Add("03", new int[] {0, 9, 15, 120});
		payoutData.Add("04", new int[] {0, 9, 15, 120});
		payoutData.Add("05", new int[] {0, 9, 24, 120});
		payoutData.Add("06", new int[] {0, 9, 24, 120});
		payoutData.Add("07", new int[] {0, 15, 45, 300});
		payoutData.Add("08", new int[] {0, 15, 45, 300});
		payoutData.Add("09", new int[] {0, 15, 45, 750});
		payoutData.Add("10", new int[] {0, 15, 45, 750});
		// new int[4] is all zeros: the wild and the prize symbol pay nothing from the table. The
		// prize is paid only through TallyMinigameFeature.
		payoutData.Add("wi", new int[4]);
		payoutData.Add("bo", new int[] {0, 15, 30, 75});
		payoutData.Add("mg", new int[4]);

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		freegameLineMultList = new List<int> {2, 3, 5, 8, 10, 15};
		freegameLineMult = 1;

		freespinSymbolInfo = "Trigger Freespins\n* 3/4/5 symbols trigger 10/15/25 spins\n* each spin gets a multiplier";
		minigameSymbolInfo = "Feature Prize\n* symbol on reels 1 and 5 wins 2x to 20x the bet";
	}

	protected override decimal scatterPayoutMult
	{
		get { return 1M; }
	}

	protected override void PrepMachine()
	{
		base.PrepMachine();

		// This is reset on every spin, so a base spin that follows free spins pays x1.
		freegameLineMult = 1;
		if (spinType == SpinType.FREESPIN)
		{
			currentReelData = 1;
			// Example: if index 3 is picked, the multiplier is 8, and SetMultiplier then sets
			// creditWinningsMult to 8 for this spin.
			freegameLineMult = freegameLineMultList[RandomSet.singleInRange(0, freegameLineMultList.Count - 1)];
		}
	}

	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();

		// Three symbols keep the count the base class sets. Four give 15, and five or more give
		// 25, overriding it.
		if (numFreespinSymbols == 4)
		{
			freespinsGained = 15;
		}
		if (numFreespinSymbols >= 5)
		{
			freespinsGained = 25;
		}
	}

	protected override void TallyMinigameFeature()
	{
		// the prize is paid here; no separate minigame is played
		minigameCreditValue = minigameHitCreditValue = 0;
		minigameFeatureTriggered = false;

		int lastReel = numberOfReels - 1;
		featurePrizeRowFirstReel = featurePrizeRowLastReel = -1;
		// If a reel showed the symbol in more than one row, the last matching row wins, because
		// each match overwrites the one before.
		for (int row = 0; row < numberOfRows; row++)
		{
			if (slotResults[0, row] == SYMBOL_MINIGAME)
			{
				featurePrizeRowFirstReel = row;
			}
			if (slotResults[lastReel, row] == SYMBOL_MINIGAME)
			{
				featurePrizeRowLastReel = row;
			}
		}
		// Both end reels must show the symbol; one reel alone pays nothing.
		if (featurePrizeRowFirstReel < 0 || featurePrizeRowLastReel < 0)
		{
			return;
		}

		// Example: a pick of 5 with spinBetLevel 2 and betBaseMult 20 gives 5 × 2 × 20 = 200
		// credits.
		minigameCreditValue = featurePrizeMults[RandomSet.singleInRange(0, featurePrizeMults.Length - 1)] * spinBetLevel * betBaseMult;
		// Both flags are set so the two symbols are treated as winning, both as line and as
		// scatter symbols.
		slotWinningSymbols[0, featurePrizeRowFirstReel] = scatterWinningSymbols[0, featurePrizeRowFirstReel] = true;
		slotWinningSymbols[lastReel, featurePrizeRowLastReel] = scatterWinningSymbols[lastReel, featurePrizeRowLastReel] = true;
		anyFeatureHit = true;
	}

	protected override void SetMultiplier()
	{
		base.SetMultiplier();

		if (spinType == SpinType.FREESPIN)
		{
			// During free spins this replaces whatever multiplier the base set.
			creditWinningsMult = freegameLineMult;
		}
	}

	public override void AddMinigameScatter()
	{
		// One prize symbol goes into a random row of each end reel, which meets the condition
		// TallyMinigameFeature checks.
		SetSymbol(0, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_MINIGAME);
		SetSymbol(numberOfReels - 1, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_MINIGAME);
	}
}
