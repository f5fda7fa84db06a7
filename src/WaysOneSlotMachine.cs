/// <summary>
/// Sets up a five-reel, three-row ways-pay machine and changes how the SlotMachine base awards,
/// highlights and forces its free spin feature. InitMachineData fills the tables the base reads:
/// reel strips, payouts, stairway values and theoretical rates. In free spins, PrepMachine pins the
/// reel set index after the base has prepared the spin, and AddFreespinScatter does nothing.
/// SetNearHit and AddFreespinScatter look for the feature symbol only on reels 0, 2 and 4.
/// </summary>
public class WaysOneSlotMachine : SlotMachine 
{
	public WaysOneSlotMachine () {}

	protected override void InitMachineData () 
	{
		// key numbers for calculating theoretical data
		type = MachineType.WaysOne;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = true;
		hitrateAvg = .3754M;
		
		// trigger
		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;				// 1 in 
		freespinRTP = .1042M;					// percent
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;				// 1 in 
		minigameRTP = .1271M;					// percent
		
		// Each entry gives one row index per reel, so the three entries are the three rows read
		// straight across.
		lineStrings = new int[][]
		{
			new int[] {0, 0, 0, 0, 0},  	// ways
			new int[] {1, 1, 1, 1, 1},  	// ways
			new int[] {2, 2, 2, 2, 2}		// ways
		};
				
		// Indices 0–4 are the base strips, one per reel, and 5–9 are the second set. In both sets
		// "bo" appears only on reels 0, 2 and 4, and "wi" appears only on reels 1 to 3.
		reelsData = new string[][] 
		{
			// base reel set
			new string[] {"06", "02", "01", "06", "03", "02", "08", "03", "01", "02", "02", "bo", "02", "09", "04", "09", "04", "04", "06", "07", "06", "05", "05", "08", "05", "bo", "01", "01", "06", "01", "10", "01", "02", "06", "07", "07", "02", "02", "01", "04", "bo", "01", "07", "08", "01" }, 
			new string[] {"01", "02", "wi", "10", "04", "01", "01", "03", "03", "02", "06", "10", "07", "09", "07", "03", "07", "04", "wi", "02", "06", "06", "01", "10", "01", "09", "05", "wi", "09", "06", "06", "08", "01", "02", "06", "03", "wi", "03", "08", "03", "05", "05", "wi", "03", "01" }, 
			new string[] {"06", "03", "03", "03", "08", "10", "05", "bo", "06", "01", "01", "wi", "06", "09", "01", "01", "03", "08", "04", "05", "05", "wi", "07", "03", "09", "bo", "06", "04", "03", "08", "03", "02", "wi", "07", "03", "01", "bo", "01", "03", "07", "03", "bo", "02", "01", "wi" }, 
			new string[] {"05", "04", "04", "wi", "08", "06", "01", "09", "04", "08", "01", "01", "01", "07", "03", "10", "02", "01", "wi", "04", "04", "03", "09", "09", "03", "09", "05", "wi", "05", "02", "05", "09", "05", "wi", "09", "05", "10", "05", "07", "wi", "04", "06", "05", "05", "05" }, 
			new string[] {"bo", "10", "03", "06", "10", "02", "10", "05", "02", "05", "10", "03", "bo", "01", "06", "10", "04", "03", "02", "09", "03", "02", "bo", "01", "03", "03", "06", "03", "10", "bo", "03", "02", "10", "10", "01", "08", "bo", "02", "10", "03", "03", "07", "10", "02", "02" }, 

			// high support reel sets
			new string[] {"06", "02", "01", "09", "03", "02", "08", "03", "01", "02", "02", "bo", "02", "09", "04", "02", "04", "04", "06", "bo", "06", "05", "05", "08", "05", "04", "01", "01", "bo", "01", "10", "01", "09", "06", "07", "07", "10", "02", "02", "04", "05", "01", "07", "08", "01" }, 
			new string[] {"wi", "02", "02", "10", "04", "01", "wi", "01", "03", "02", "06", "10", "07", "09", "07", "wi", "07", "04", "02", "02", "06", "06", "03", "wi", "01", "05", "03", "09", "wi", "06", "06", "08", "wi", "02", "06", "03", "03", "03", "08", "02", "wi", "03", "05", "05", "01" }, 
			new string[] {"wi", "03", "03", "03", "08", "10", "10", "02", "06", "01", "01", "bo", "06", "09", "01", "wi", "03", "08", "04", "bo", "05", "05", "07", "wi", "09", "03", "06", "04", "bo", "08", "03", "02", "wi", "07", "03", "01", "bo", "06", "03", "07", "wi", "02", "03", "01", "06" }, 
			new string[] {"wi", "04", "04", "08", "08", "06", "wi", "09", "04", "04", "01", "01", "01", "07", "03", "wi", "05", "02", "01", "04", "04", "05", "09", "wi", "03", "09", "09", "01", "wi", "02", "05", "09", "wi", "05", "05", "09", "10", "05", "07", "04", "wi", "06", "05", "05", "05" }, 
			new string[] {"07", "10", "03", "06", "10", "02", "10", "05", "02", "05", "10", "bo", "06", "01", "06", "10", "04", "03", "02", "bo", "03", "02", "05", "01", "03", "03", "06", "03", "bo", "02", "03", "02", "08", "10", "01", "02", "10", "04", "10", "03", "03", "07", "10", "02", "02" }, 
		};
		
		payoutData.Add ("01", 			new int[] {0, 1, 3, 10});
		payoutData.Add ("02", 			new int[] {0, 1, 3, 10});
		payoutData.Add ("03", 			new int[] {0, 1, 3, 10});
		payoutData.Add ("04", 			new int[] {0, 1, 3, 10});
		payoutData.Add ("05", 			new int[] {0, 2, 5, 20});
		payoutData.Add ("06", 			new int[] {0, 3, 10, 30});
		payoutData.Add ("07", 			new int[] {0, 4, 12, 40});
		payoutData.Add ("08",			new int[] {0, 5, 15, 50});
		payoutData.Add ("09", 			new int[] {0, 8, 25, 75});
		payoutData.Add ("10", 			new int[] {0, 10, 50, 100});
		// "wi" and "bo" get zero-filled arrays, so neither pays anything through this table.
		payoutData.Add ("wi", 			new int[4]);
		payoutData.Add ("bo", 			new int[4]);
		
		stairwayData = new int[][]{
			new int[]{1, 2,  3,  5}, // C1 L3
			new int[]{0, 2,  4,  5}, // C2 L2,3
			new int[]{0, 3,  5,  7}, // C3 L1, 2, 3
			new int[]{0, 0,  4,  5}, // C4 L3
			new int[]{0, 0,  0, 12}, // C5 L2, 3
			new int[]{0, 0,  0, 25}  // C5 L1, 2, 3
		};
		
		// "Reels 1,3,5" here are reel indices 0, 2 and 4 as the code counts them. The 10/15/20
		// count comes from TallyFreespinFeature.
		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols on reels 1,3,5 to trigger\n* 10, 15, or 20 free spins (random)";
		minigameSymbolInfo = "no secondary feature";

	}

	public override decimal betBaseMult 
	{
		get { return 10M; }
	}
	
	protected override decimal scatterPayoutMult 
	{
		get { return 1M; }
	}

	protected override void PrepMachine ()
	{
		base.PrepMachine ();

		// New style freespins uses the same reel data as the main game
		// but doesn't use the scatter for retrigger
		if (spinType == SpinType.FREESPIN)
		{
			// Set after base.PrepMachine, so it replaces whatever reel set index the base chose.
			// Base spins keep the base's choice.
			currentReelData = 1;
		}
	}

	protected override void TallyFreespinFeature ()
	{
		base.TallyFreespinFeature();
		if (freespinFeatureTriggered) 
		{
			// Runs only after the base tally has set freespinFeatureTriggered, and replaces the
			// base's spin count with a multiple of five. For example, a draw of 3 gives 15 free
			// spins.
			freespinsGained = RandomSet.singleInRange(2, 4) * 5;
		}
	}
	
	protected override void SetNearHit ()
	{
		// going to check odd columns until a column
		// does not have a freespin
		for (int i = 0; i < numberOfReels; i+=2) 
		{
			// setup for near miss antic
			if (i == 4 && spinType != SpinType.FREESPIN) 
			{
				// Set before reel 4's rows are read. The loop only reaches i == 4 when reels 0 and
				// 2 both held the symbol, so the last reel anticipates exactly when two are
				// already showing.
				reelSpinEffects[i] = ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
			}

			bool symbolFound = false;
			for (int j = 0; j < numberOfRows; j++)
			{
				if (slotResults[i,j] == SYMBOL_FREESPIN) 
				{
					// Marks every matching row on the reel, not just the first. The chained
					// assignment also records that this reel had one.
					symbolFound = excitedSymbols[i,j] = true;
				}
			}
			if (!symbolFound) 
			{
				// For example, symbols on reel 0 but not on reel 2 end the scan at i == 2, so reel
				// 4 is never flagged.
				break;
			}
		}
	}

	public override void AddFreespinScatter()
	{
		if (spinType == SpinType.FREESPIN) return;

		// The loop condition stops the walk as soon as numFreespinSymbols reaches
		// freespinSymbolsToTrigger.
		for (int i = 0; i < numberOfReels && numFreespinSymbols < freespinSymbolsToTrigger; i += 2)
		{
			int j = 0;
			for (; j < numberOfRows; j++)
			{
				// Breaking early leaves j below numberOfRows, which is how the check below tells a
				// reel that has the symbol from one that lacks it.
				if (slotResults[i, j] == SYMBOL_FREESPIN) break;
			}

			if (j == numberOfRows)
			{
				// Writes the symbol into a random row of the reel that lacks it.
				SetSymbol(i, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_FREESPIN);
			}
		}
	}
}
