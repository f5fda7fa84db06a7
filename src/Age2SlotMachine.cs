/*
 * Fills in the configuration a SlotMachine base class reads for one machine type. InitMachineData
 * sets the grid size, trigger counts and rates, row lines, twenty reel strips, a payout table and
 * a stairway table, and two property overrides return fixed multipliers. PrepMachine runs the base
 * preparation first and then, during free spins, forces the reel-data index to 3.
 * AddFreespinScatter reads slotResults, so it relies on them already holding the drawn symbols,
 * and tops up the middle three reels with SYMBOL_FREESPIN outside free spins. The near-hit and
 * minigame hooks are overridden to do nothing.
 */
using UnityEngine;

public class Age2SlotMachine : SlotMachine {
  public Age2SlotMachine() {
  }

  /// <summary>
  /// Every field is assigned here except payoutData, which is filled with Add calls, so payoutData
  /// must already exist before this method runs.
  /// </summary>
  protected override void InitMachineData() {
    type = MachineType.Age2;

    numberOfReels = 5;
    numberOfRows = 3;
    waysPay = true;
		
    hitrateAvg = 0.3754m;
		
    // Three is also the count AddFreespinScatter fills up to, while a single minigame symbol is
    // enough for that trigger.
    freespinSymbolsToTrigger = 3;
    freespinHitrate = 90.43m;
    freespinRTP = 0.1042m;
		
    minigameSymbolsToTrigger = 1;
    minigameHitrate = 85.33m;
    minigameRTP = 0.1271m;

    // Each inner array holds one row index per reel, so these are the three straight rows across
    // all five reels; every entry must stay within 0 to numberOfRows - 1.
    lineStrings = new int[][] {
      new int[]{0, 0, 0, 0, 0}, 
      new int[]{1,1,1,1,1},
      new int[]{2,2,2,2,2},
		};

    // Twenty strips in four runs of five, one strip per reel position in each run. In every run
    // the first strip holds only the numbered codes 01 to 10, bo and xp appear only on the second
    // to fourth strips, and wi appears on the second to fifth. Strip lengths vary from 55 to 60,
    // and later runs carry more wi entries; for example, the second strip of the last run has four
    // wi where the first run's has two.
    reelsData = new string[][]{
			new string[] {
				"08", "06", "04", "02", "10", "01", "05", "03", "07", "06", "04", "02", "09", "03", "01", "02", "08", "04",
				"06", "01", "03", "07", "02", "09", "05", "01", "04", "07", "03", "02", "08", "05", "10", "02", "06", "04",
				"07", "09", "03", "02", "07", "05", "06", "04", "01", "08", "10", "03", "02", "05", "07", "01", "06", "09",
				"04", "01", "03", "08", "05", "01"
			}, 
			
			new string[] {
				"10", "02", "05", "01", "03", "02", "08", "06", "09", "bo", "07", "04", "01", "05", "02", "wi", "03", "01",
				"06", "04", "07", "05", "08", "04", "10", "02", "08", "01", "09", "03", "06", "03", "bo", "07", "01", "08",
				"03", "09", "04", "02", "10", "03", "01", "bo", "05", "07", "06", "wi", "04", "08", "05", "xp", "04", "09",
				"03", "02", "bo", "07", "06", "04"
			}, 
			
			new string[] {
				"01", "bo", "06", "10", "05", "08", "03", "xp", "04", "07", "02", "01", "09", "04", "bo", "01", "06", "04",
				"05", "07", "wi", "03", "02", "04", "08", "01", "09", "06", "bo", "05", "03", "02", "01", "04", "07", "02",
				"01", "bo", "08", "06", "03", "05", "xp", "04", "02", "03", "10", "01", "03", "08", "06", "wi", "05", "07",
				"04", "02", "09", "bo", "03", "02"
			}, 
			
			new string[] {
				"05", "09", "03", "08", "02", "07", "04", "bo", "01", "06", "05", "10", "09", "xp", "08", "03", "07", "04",
				"bo", "01", "02", "05", "01", "wi", "02", "06", "04", "03", "bo", "10", "07", "04", "03", "06", "01", "bo",
				"02", "05", "08", "03", "02", "04", "07", "09", "bo", "10", "06", "08", "01", "05", "02", "09", "08", "05",
				"07", "04", "06", "10", "03", "01"
			}, 
			
			new string[] {
				"01", "04", "07", "03", "08", "02", "04", "05", "10", "03", "06", "09", "01", "04", "08", "02", "10", "03",
				"09", "02", "wi", "01", "10", "06", "08", "01", "07", "05", "09", "03", "07", "02", "10", "04", "07", "05",
				"04", "01", "06", "09", "05", "02", "03", "06", "08", "05", "07", "01", "09", "04", "02", "10", "06", "03",
				"08"
			},
			
			new string[] {
				"08", "06", "04", "02", "10", "01", "05", "03", "07", "06", "04", "02", "09", "03", "01", "02", "08", "04",
				"06", "01", "03", "07", "02", "09", "05", "01", "04", "07", "03", "02", "08", "05", "10", "02", "06", "04",
				"07", "09", "03", "02", "07", "05", "06", "04", "01", "08", "10", "03", "02", "05", "07", "01", "06", "09",
				"04", "01", "03", "08", "05", "01"
			}, 
			
			new string[] {
				"10", "02", "05", "01", "03", "02", "08", "06", "09", "bo", "07", "04", "01", "05", "02", "wi", "03", "01",
				"06", "04", "07", "05", "08", "04", "10", "02", "08", "01", "09", "03", "06", "03", "bo", "07", "01", "08",
				"03", "09", "04", "02", "10", "03", "01", "bo", "05", "07", "06", "wi", "04", "08", "05", "xp", "04", "09",
				"03", "02", "bo", "07", "06", "04"
			}, 
			
			new string[] {
				"01", "bo", "06", "10", "05", "08", "03", "xp", "04", "07", "02", "01", "09", "04", "bo", "01", "06", "04",
				"05", "07", "wi", "03", "02", "04", "08", "01", "09", "06", "bo", "05", "03", "02", "01", "04", "07", "02",
				"01", "bo", "08", "06", "03", "05", "xp", "04", "02", "03", "10", "01", "03", "08", "06", "wi", "05", "07",
				"04", "02", "09", "bo", "03", "02"
			}, 
			
			new string[] {
				"05", "09", "03", "08", "02", "07", "04", "bo", "01", "06", "05", "10", "09", "xp", "08", "03", "07", "04",
				"bo", "01", "02", "05", "01", "wi", "02", "06", "04", "03", "bo", "10", "07", "04", "03", "06", "01", "bo",
				"02", "05", "08", "03", "02", "04", "07", "09", "bo", "10", "06", "08", "01", "05", "02", "09", "08", "05",
				"07", "04", "06", "10", "03", "01"
			}, 
			
			new string[] {
				"01", "04", "07", "03", "08", "02", "04", "05", "10", "03", "06", "09", "01", "04", "08", "02", "10", "03",
				"09", "02", "wi", "01", "10", "06", "08", "01", "07", "05", "09", "03", "07", "02", "10", "04", "07", "05",
				"04", "01", "06", "09", "05", "02", "wi", "03", "06", "08", "05", "07", "01", "09", "04", "02", "10", "06",
				"03", "08"
			},
			
			new string[] {
				"08", "06", "04", "02", "10", "01", "05", "03", "07", "06", "04", "02", "09", "03", "01", "02", "08", "04",
				"06", "01", "03", "07", "02", "09", "05", "01", "04", "07", "03", "02", "08", "05", "10", "02", "06", "04",
				"07", "09", "03", "02", "07", "05", "06", "04", "01", "08", "10", "03", "02", "05", "07", "01", "06", "09",
				"04", "01", "03", "08", "05", "01"
			}, 
			
			new string[] {
				"10", "02", "05", "01", "03", "02", "08", "06", "09", "bo", "07", "04", "01", "05", "02", "wi", "03", "01",
				"06", "04", "07", "05", "08", "04", "10", "02", "08", "01", "09", "03", "06", "03", "bo", "07", "01", "08",
				"03", "09", "04", "02", "10", "03", "01", "bo", "05", "07", "06", "wi", "04", "08", "05", "xp", "04", "09",
				"03", "02", "bo", "07", "06", "04"
			}, 
			
			new string[] {
				"01", "bo", "06", "10", "05", "08", "03", "xp", "04", "07", "02", "01", "09", "04", "bo", "01", "06", "04",
				"05", "07", "wi", "03", "02", "04", "08", "01", "09", "06", "bo", "05", "03", "02", "01", "04", "07", "02",
				"01", "bo", "08", "06", "03", "05", "xp", "04", "02", "03", "10", "01", "03", "08", "06", "wi", "05", "07",
				"04", "02", "09", "bo", "03", "02"
			}, 
			
			new string[] {
				"05", "09", "03", "08", "02", "07", "04", "bo", "01", "06", "05", "10", "09", "xp", "08", "03", "07", "04",
				"bo", "01", "02", "05", "01", "wi", "02", "06", "04", "03", "bo", "10", "07", "04", "03", "06", "01", "bo",
				"02", "05", "08", "03", "02", "04", "07", "09", "bo", "10", "06", "08", "01", "05", "02", "09", "08", "05",
				"07", "04", "06", "10", "03", "01"
			}, 
			
			new string[] {
				"01", "04", "07", "wi", "03", "08", "02", "04", "05", "10", "03", "06", "09", "01", "04", "08", "02", "10",
				"03", "09", "02", "wi", "01", "10", "06", "08", "01", "07", "05", "09", "03", "07", "02", "10", "04", "07",
				"05", "04", "01", "06", "09", "05", "02", "wi", "03", "06", "08", "05", "07", "01", "09", "04", "02", "10",
				"06", "03", "08"
			},
			
			new string[] {
				"08", "06", "04", "02", "10", "01", "05", "03", "07", "06", "04", "02", "09", "03", "01", "05", "08", "04",
				"06", "10", "03", "07", "02", "09", "05", "01", "04", "06", "03", "02", "08", "05", "10", "02", "06", "04",
				"07", "09", "03", "02", "07", "05", "06", "04", "01", "08", "10", "03", "02", "05", "07", "01", "06", "09",
				"04", "01", "03", "08", "05", "01"
			}, 
			
			new string[] {
				"10", "02", "05", "01", "03", "wi", "08", "06", "09", "bo", "07", "04", "01", "05", "02", "wi", "03", "01",
				"06", "bo", "07", "05", "08", "04", "10", "02", "wi", "01", "09", "03", "06", "03", "bo", "07", "05", "08",
				"06", "09", "04", "02", "10", "03", "01", "bo", "05", "07", "06", "wi", "04", "08", "05", "xp", "04", "09",
				"03", "02", "bo", "07", "06", "04"
			}, 
			
			new string[] {
				"01", "bo", "06", "10", "05", "08", "03", "wi", "04", "07", "02", "01", "09", "04", "bo", "01", "06", "10",
				"05", "07", "wi", "03", "02", "04", "08", "01", "09", "06", "bo", "05", "03", "10", "wi", "04", "07", "02",
				"01", "bo", "08", "06", "09", "05", "xp", "04", "02", "03", "10", "01", "03", "08", "06", "wi", "05", "07",
				"04", "02", "09", "bo", "03", "02"
			}, 
			
			new string[] {
				"05", "09", "03", "08", "02", "07", "04", "bo", "01", "06", "05", "10", "09", "xp", "08", "03", "07", "04",
				"bo", "01", "02", "05", "01", "wi", "02", "06", "08", "09", "bo", "10", "07", "04", "03", "06", "01", "bo",
				"05", "02", "08", "03", "wi", "04", "07", "09", "bo", "10", "06", "08", "01", "05", "02", "09", "08", "bo",
				"07", "04", "06", "10", "03", "wi"
			},
			
			new string[] {
				"07", "wi", "03", "08", "02", "04", "05", "10", "03", "07", "06", "09", "01", "04", "08", "02", "05", "10",
				"03", "09", "02", "wi", "01", "10", "06", "08", "01", "07", "05", "09", "03", "07", "02", "10", "04", "06",
				"07", "05", "04", "01", "06", "wi", "05", "02", "09", "06", "03", "08", "05", "07", "01", "09", "04", "02",
				"10", "06", "03", "08", "01", "04"
			}
		};

		// Index 0 of every array is 0 and values rise left to right; codes pair up with equal
		// payouts (01/02, 03/04, 05/06), and from 07 upward each code pays more than the one
		// before.
		payoutData.Add("01", new int[] {0, 5, 25, 150});
		payoutData.Add("02", new int[] {0, 5, 25, 150});
		payoutData.Add("03", new int[] {0, 10, 50, 300});
		payoutData.Add("04", new int[] {0, 10, 50, 300});
		payoutData.Add("05", new int[] {0, 15, 75, 450});
		payoutData.Add("06", new int[] {0, 15, 75, 450});
		payoutData.Add("07", new int[] {0, 30, 150, 900});
		payoutData.Add("08", new int[] {0, 40, 200, 1200});
		payoutData.Add("09", new int[] {0, 50, 250, 1500});
		payoutData.Add("10", new int[] {0, 75, 400, 2500});
		// wi and bo are listed with all-zero arrays, so this table never gives them a payout of
		// their own.
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 0, 0, 0});

    // Six rows of four values; each row never decreases left to right, and only the first row has
    // a nonzero first entry.
    stairwayData = new int[][] {
      new int[] {1, 2, 3, 5},
      new int[] {0, 2, 4, 5},
      new int[] {0, 3, 5, 7},
      new int[] {0, 0, 4, 5},
      new int[] {0, 0, 0, 12},
      new int[] {0, 0, 0, 25},
    };
  }

  /// <summary>
  /// Constant for this machine, whatever the spin type or state.
  /// </summary>
  public override decimal betBaseMult {
    get {
      return 50m;
    }
  }

  protected override decimal scatterPayoutMult {
    get {
      return 1m;
    }
  }

  protected override void PrepMachine() {
    // The base preparation runs first, so the free-spin assignment below is the value left in
    // currentReelData when PrepMachine returns.
    base.PrepMachine();

    // Outside free spins, whatever reel-data index the base chose is kept.
    if (spinType == SpinType.FREESPIN) {
      currentReelData = 3;
    }
  }

  /// <summary>
  /// Empty override, so calling SetNearHit on this machine changes no symbols.
  /// </summary>
  protected override void SetNearHit() {
  }

  public override void AddFreespinScatter() {
    // Free spins never receive added free-spin symbols; slotResults stay as drawn.
    if (spinType == SpinType.FREESPIN) {
      return;
    }

		// Only reels 1 to 3 are visited, the same positions whose strips carry the non-numbered
		// codes. The count test runs before each reel, so once numFreespinSymbols reaches
		// freespinSymbolsToTrigger, no further reel is touched. If the count is already 3 on
		// entry, nothing changes.
		for (int i = 1; i < 4 && numFreespinSymbols < freespinSymbolsToTrigger; i++) {
			int j = 0;
			// The empty-bodied loop only advances j: it stops at the first row holding
			// SYMBOL_FREESPIN, or ends at numberOfRows when the reel has none. For example, a
			// match in row 1 leaves j at 1, while no match leaves j at 3.
			for (; j < numberOfRows && slotResults[i, j] != SYMBOL_FREESPIN; j++);
			// A reel that already shows the symbol is skipped, so each reel gets at most one added
			// and no reel ever ends up with a second copy from this method.
			if (j == numberOfRows) {
				// The row is picked at random through RandomSet.singleInRange and overwrites
				// whatever symbol was drawn there.
				SetSymbol(i, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_FREESPIN);
			}
		}
  }

  /// <summary>
  /// Empty override: no minigame symbols are ever added for this machine.
  /// </summary>
  public override void AddMinigameScatter() {
  }
}
