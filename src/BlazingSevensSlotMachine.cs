/*
 * Sets up a three-reel, three-row, one-line machine on the SlotMachine base. InitMachineData fills
 * the reel strips, payouts, symbol families and stairway table. The overrides then shape spins:
 * AnalyzeRNGControl can force a hit for low-level players. SetNearHit and AddMinigameScatter both
 * work on the middle row of the last reel. AddJackpotSymbols places jackpot symbols on the middle
 * row and marks which reels show them.
 */
using UnityEngine;

public class BlazingSevensSlotMachine : SlotMachine
{
	public BlazingSevensSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.BlazingSevens;
		numberOfReels = 3;
		numberOfRows = 3;
		waysPay = false;

		hitrateAvg = 0.4329m;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 74.14m;
		freespinRTP = 0.1897m;

		minigameSymbolsToTrigger = 3;
		minigameHitrate = 87.79m;
		minigameRTP = 0.2454m;

		dalneVexFactor = 25m;

		// One payline, with the value 1 for each of the three reels.
		lineStrings = new int[][] {
			new int[] {1,1,1}
		};
		reelsData = new string[][] {
			new string[] {
				"10","05","06","05","06","09","05","08","07","05","08","05","09","06","05","07",
				"06","05","07","09","05","06","07","05","06","05","09","06","05","08",
				"06","05","07","08","05","10","06","05","06","05","06","05","06","07","05",
				"06","09","05","06","05","07","06","05","07","09","05","08","05","07","05","09",
				"05","06","07","05","07","05","08","06","05","09","05"
			}, 
			new string[] {
				"06","07","05","06","05","06","09","05","08","05","07","06","05","06",
				"08","05","06","07","05","10","07","05","06","05","09","07","05",
				"07","05","07","05","07","06","05","07","06","05","06","05","06","09",
				"05","08","07","05","07","05","09","05","08","06","05","08","05",
				"06","09","05","09","05","08","05","06","05","06","05","10","05","09",
				"06","05","06","05"
			}, 
			new string[] {
				"09","10","05","10","09","05","06","10","05","07","10","05","10","08",
				"05","wi","10","05","08","10","05","10","06","05","06","10","05","09","10","05",
				"08","10","05","10","07","05","07","06","05","06","10","05","10",
				"09","05","10","07","05","07","10","05","06","10","05","09","10","05",
				"10","06","05","10","09","05","06","10","05","10","06","05","07","10","05"
			}
		};
		// Each "wi" key pays double its plain key at index 1, e.g. "05" pays 1 and "05wi" pays 2,
		// "10" pays 300 and "10wi" pays 600; the other indexes stay zero.
		payoutData.Add("05", new int [] {0,1,0,0});
		payoutData.Add("05wi", new int [] {0,2,0,0});
		payoutData.Add("ab", new int [] {0,3,0,0});
		payoutData.Add("abwi", new int [] {0,6,0,0});
		payoutData.Add("06", new int [] {0,7,0,0});
		payoutData.Add("06wi", new int [] {0,14,0,0});
		payoutData.Add("07", new int [] {0,15,0,0});
		payoutData.Add("07wi", new int [] {0,30,0,0});
		payoutData.Add("08", new int [] {0,25,0,0});
		payoutData.Add("08wi", new int [] {0,50,0,0});
		payoutData.Add("a7", new int [] {0,70,0,0});
		payoutData.Add("a7wi", new int [] {0, 140,0,0});
		payoutData.Add("09", new int [] {0,100,0,0});
		payoutData.Add("09wi", new int [] {0, 200,0,0});
		payoutData.Add("10", new int [] {0, 300,0,0});
		payoutData.Add("10wi", new int [] {0, 600,0,0});
		// A wild on its own pays nothing, since all four entries are zero.
		payoutData.Add("wi", new int [4]);

		// Symbols 06, 07 and 08 fall into family "ab" and 09 and 10 into "a7", and both family
		// keys have their own payouts above.
		symbolFamilies.Add("05", "05");
		symbolFamilies.Add("ab", "ab");
		symbolFamilies.Add("06", "ab");
		symbolFamilies.Add("07", "ab");
		symbolFamilies.Add("08", "ab");
		symbolFamilies.Add("a7", "a7");
		symbolFamilies.Add("09", "a7");
		symbolFamilies.Add("10", "a7");
		symbolFamilies.Add("wi", "wi");

		stairwayData = new int[][] {
			new int[] {2,5,5,10},
			new int[] {0,3,8,10},
			new int[] {0,5,10,15},
			new int[] {0,0,8,10},
			new int[] {0,0,0,25},
			new int[] {0,0,0,50}
		};

		freespinSymbolInfo = "no freespins";
		minigameSymbolInfo = "Get Wild2X on 3rd reel";
	}

	protected override void AnalyzeRNGControl()
	{
		base.AnalyzeRNGControl();

		// The counter rises once per spin while the player is below level 3. When it reaches a
		// random threshold from 3 to 6 (the upper bound of Next is exclusive), a hit is forced and
		// the counter drops to -8. It then needs at least 11 more spins to reach 3 again.
		if (App.Player.level < 3) {
			SlotsRNGGod.blazingSevensFTUX++;
			if (SlotsRNGGod.blazingSevensFTUX >= rand.Next(3,7)) {
				SlotsRNGGod.blazingSevensFTUX = -8;
				control |= SpinControl.GUARANTEE_HIT;
			}
		}
	}


	protected override void SetNearHit()
	{
		// In reelsData only the third strip holds "wi", so this is the one cell that gets the
		// excited effect.
		if (slotResults[2, 1] == SYMBOL_WILD) {
			excitedSymbols[2,1] = true;
		}
	}

	public override void AddFreespinScatter()
	{
	}
	
		
	public override void AddMinigameScatter()
	{
		// With three reels this writes the wild into the same cell, reel 2 row 1.
		SetSymbol(numberOfReels-1,1,SYMBOL_WILD);
	}

	public override void AddJackpotSymbols(int count)
	{
		// A count of numberOfReels or more is clamped to 3 and counts as a jackpot hit.
		jackpotHit = false;
		if (count >= numberOfReels) {
			count = numberOfReels;
			jackpotHit = true;
		}
		
		RandomSet rs = new RandomSet();
		rs.addIntRange(0, numberOfReels-1);
		int resultReel;
		
		while (count > 0) {
			resultReel = rs.roll(false);
			// Without a jackpot hit, a roll that lands on a winning middle cell places nothing but
			// still uses up one of the count.
			if (jackpotHit || !slotWinningSymbols[resultReel,1]) {
				SetSymbol(resultReel, 1, SYMBOL_JACKPOT);
				if (jackpotHit) {
					scatterWinningSymbols[resultReel, 1] = slotWinningSymbols[resultReel,1] = true;
				}
			}
			count--;
		}

		// Tally runs again so the scatter marks set above count.
		if (jackpotHit) {
			Tally();
		}
		
		// Reels are checked from the left, and checking stops at the first reel with no jackpot
		// symbol. So the last reel gets ANTICIPATE_WHEN_REACHED only when every earlier reel
		// showed one.
		bool thisReelHasJP = false;
		for (int i = 0; i < numberOfReels; i++) {
			if (i == numberOfReels - 1) {
				reelSpinEffects[i] = ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
			}
			
			thisReelHasJP = false;
			for (int j = 0; j < numberOfRows; j++) {
				if (slotResults[i, j] == SYMBOL_JACKPOT) {
					excitedSymbols[i, j] = thisReelHasJP = true;
				}
			}
			if (!thisReelHasJP) {
				break; // quit checking if any reel does not contain jackpot symbol
			}
		}
	}
}
