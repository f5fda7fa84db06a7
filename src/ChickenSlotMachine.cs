/// <summary>
/// Chicken: five reels of three rows paying on twenty lines. Three free-spin symbols give ten free
/// spins. Three minigame symbols (on reels 1, 3 and 5) win a bonus prize of 5 to 50 times the
/// total bet, shown through the prize choice (FreeSpinUI.ShowChoosePrize).
/// </summary>
public class ChickenSlotMachine : SlotMachine
{
	/// <summary>True when this spin won the bonus prize.</summary>
	public bool bonusPrizeTriggered { get; protected set; }

	/// <summary>
	/// One multiple is drawn per prize, each index equally likely through RandomSet. The draw is
	/// then scaled by the bet in TallyMinigameFeature.
	/// </summary>
	protected int[] bonusPrizeMults = {5, 10, 15, 25, 50};

	public ChickenSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.Chicken;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3754M;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		// Three symbols are needed to trigger. Each of strips 1, 3 and 5 holds one "mg" and strips
		// 2 and 4 hold none, so a prize needs all three of those reels.
		minigameSymbolsToTrigger = 3;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// The twenty lines give a row index from 0 to 2 for each of the five reels.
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

		// There are five strips of 40 stops.
		reelsData = new string[][]
		{
			new string[] {
				"10", "08", "09", "06", "08", "04", "02", "01", "07", "10", "05", "09", "09", "10", "mg",
				"01", "08", "04", "03", "07", "08", "05", "01", "03", "04", "03", "07", "03", "04", "04",
				"01", "02", "05", "01", "04", "01", "04", "bo", "01", "06"
			},
			new string[] {
				"01", "03", "05", "10", "wi", "09", "03", "03", "01", "08", "06", "02", "02", "10", "07",
				"02", "07", "03", "03", "08", "07", "08", "01", "09", "04", "04", "01", "02", "02", "06",
				"07", "bo", "04", "01", "01", "wi", "04", "04", "06", "01"
			},
			new string[] {
				"07", "02", "03", "06", "01", "05", "08", "01", "02", "01", "01", "05", "02", "01", "01",
				"01", "01", "07", "02", "02", "02", "03", "mg", "01", "09", "02", "07", "07", "wi", "02",
				"03", "04", "wi", "02", "06", "01", "08", "bo", "03", "03"
			},
			new string[] {
				"05", "03", "08", "wi", "01", "08", "bo", "05", "04", "05", "05", "04", "02", "01", "06",
				"01", "wi", "06", "05", "05", "08", "04", "03", "09", "04", "04", "04", "01", "02", "02",
				"09", "01", "05", "03", "03", "07", "06", "02", "07", "07"
			},
			new string[] {
				"01", "03", "04", "02", "10", "01", "04", "04", "02", "01", "03", "05", "01", "01", "mg",
				"04", "01", "06", "07", "01", "03", "03", "07", "01", "07", "01", "10", "07", "06", "09",
				"04", "03", "07", "02", "04", "05", "02", "01", "02", "bo"
			}
		};

		payoutData.Add("01", new int[] {0, 15, 25, 140});
		payoutData.Add("02", new int[] {0, 15, 25, 140});
		payoutData.Add("03", new int[] {0, 15, 40, 160});
		payoutData.Add("04", new int[] {0, 15, 40, 160});
		payoutData.Add("05", new int[] {0, 25, 55, 200});
		payoutData.Add("06", new int[] {0, 25, 70, 270});
		payoutData.Add("07", new int[] {0, 40, 110, 410});
		payoutData.Add("08", new int[] {0, 55, 140, 540});
		payoutData.Add("09", new int[] {5, 70, 200, 820});
		payoutData.Add("10", new int[] {15, 110, 270, 1360});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 5, 15, 55});
		// The all-zero entry means "mg" pays nothing on lines. It still has a payoutData entry
		// like every other code on the strips.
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

		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins";
		minigameSymbolInfo = "Bonus Prize\n* 3 symbols on reels 1, 3, 5 win 5x to 50x the bet";
	}

	/// <summary>
	/// This override turns the minigame trigger into a direct prize.
	/// </summary>
	protected override void TallyMinigameFeature()
	{
		// the prize is paid here; no separate minigame is played
		minigameCreditValue = minigameHitCreditValue = 0;
		// The flag is always cleared, so no separate minigame round ever starts from this machine.
		minigameFeatureTriggered = false;
		bonusPrizeTriggered = numMinigameSymbols >= minigameSymbolsToTrigger;
		if (!bonusPrizeTriggered)
		{
			return;
		}
		// For example, drawing index 3 (25) at spinBetLevel 2 and betBaseMult 20 gives 25 × 2 × 20
		// = 1000 credits. minigameHitCreditValue stays 0.
		minigameCreditValue = bonusPrizeMults[RandomSet.singleInRange(0, bonusPrizeMults.Length - 1)] * spinBetLevel * betBaseMult;
		// Every SYMBOL_MINIGAME cell is marked in both the winning and scatter grids, so the prize
		// symbols show as a win.
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				if (slotResults[reel, row] == SYMBOL_MINIGAME)
				{
					slotWinningSymbols[reel, row] = scatterWinningSymbols[reel, row] = true;
				}
			}
		}
		// The flag is set only when a prize is won. This method never clears it.
		anyFeatureHit = true;
	}
}
