/*
 * Sets up a five-reel, three-row ways-pay machine whose free spin multiplier climbs during the
 * round. When a round triggers, TallyFreespinFeature sets the spin count and the multiplier cap
 * from the trigger symbol count and zeroes freespinNumber. LoadNextToken then advances
 * freespinNumber once per loaded free spin, and SetMultiplier turns that count into
 * creditWinningsMult. RetryFreespins replays a round once, taking back its payout.
 * AddFreespinScatter matches WaysOneSlotMachine's, while SetNearHit here counts symbols across all
 * five reels.
 */
using System;

public class WealthGodSlotMachine : SlotMachine {

	/// <summary>
	/// Free spins loaded since the round triggered or was retried; only SetMultiplier reads it.
	/// </summary>
	protected int freespinNumber;

	/// <summary>
	/// Caps the free spin multiplier. On trigger it is replaced by numFreespinSymbols;
	/// RetryFreespins leaves it as is.
	/// </summary>
	public int freespinMaxMult = 3;
	
	public WealthGodSlotMachine ()
	{
	}

	protected override void InitMachineData() 
	{
		// key numbers for calculating theoretical data
		type = MachineType.WealthGod;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = true;	
		hitrateAvg = 0.5968M;
		
		// trigger

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 44.78M;				// 1 in 
		freespinRTP = .3532M;					// percent
		minigameSymbolsToTrigger = 1;
		minigameHitrate = 85.33M;				// 1 in 
		minigameRTP = .1271M;					// percent

		// possible lines
		lineStrings = new int[][]
		{
			new int[] {0, 0, 0, 0, 0},  	// ways
			new int[] {1, 1, 1, 1, 1},  	// ways
			new int[] {2, 2, 2, 2, 2}		// ways
		};
		
		// Indices 0–4 are the base strips and 5–9 the second set. Unlike WaysOne, "bo" appears on
		// every reel of both sets.
		reelsData = new string[][] 
		{
			// base reel set
			new string [] { "10", "04", "05", "bo", "07", "03", "06", "08", "03", "04", "bo", "06", "05", "07", "04", "06", "07", "03", "04", "05", "08", "03", "09", "03" }, 
			new string [] { "03", "04", "10", "bo", "07", "05", "06", "09", "08", "04", "wi", "05", "10", "09", "04", "05", "08", "06", "07", "05", "08", "03", "06", "05" }, 
			new string [] { "05", "09", "10", "04", "07", "bo", "08", "06", "09", "10", "03", "08", "09", "07", "05", "10", "07", "05", "wi", "03", "10", "09", "06", "07", "08", "05", "10", "04", "09" }, 
			new string [] { "07", "06", "04", "05", "07", "bo", "08", "10", "03", "wi", "05", "03", "07", "09", "06", "10", "05", "04", "07", "06", "08", "09", "06", "07", "05" }, 
			new string [] { "05", "03", "08", "09", "04", "08", "03", "06", "08", "07", "03", "bo", "10", "06", "03", "04", "08", "05", "07", "08", "06", "04", "08", "03" }, 
			
			// freespin reel set
			new string [] { "10", "04", "05", "bo", "07", "03", "06", "08", "03", "04", "06", "05", "07", "04", "06", "07", "03", "04", "05", "08", "03", "06", "09", "03" }, 
			new string [] { "03", "04", "10", "bo", "03", "07", "04", "05", "06", "09", "08", "03", "04", "wi", "05", "04", "10", "03", "09", "04", "05", "08", "06", "03", "07", "05", "08", "03", "06", "05" }, 
			new string [] { "05", "09", "10", "04", "07", "bo", "08", "06", "09", "10", "03", "08", "09", "07", "05", "10", "07", "05", "wi", "03", "10", "09", "06", "07", "08", "05", "10", "04", "09" }, 
			new string [] { "07", "06", "04", "09", "05", "07", "bo", "08", "10", "03", "wi", "10", "05", "03", "07", "09", "06", "10", "05", "04", "10", "07", "06", "10", "04", "08", "09", "06", "07", "05", "10", "04", "03", "09", "04", "10" }, 
			new string [] { "05", "03", "08", "09", "04", "08", "03", "06", "08", "07", "03", "bo", "10", "06", "03", "04", "08", "05", "07", "08", "06", "04", "08", "03" }
		};

		payoutData.Add ("03", 			new int[] {2, 5, 10, 75});
		payoutData.Add ("04", 			new int[] {2, 5, 10, 75});
		payoutData.Add ("05", 			new int[] {0, 5, 15, 75});
		payoutData.Add ("06", 			new int[] {0, 5, 15, 75});
		payoutData.Add ("07", 			new int[] {0, 10, 25, 200});
		payoutData.Add ("08", 			new int[] {0, 10, 25, 200});
		payoutData.Add ("09", 			new int[] {0, 10, 30, 500});
		payoutData.Add ("10", 			new int[] {0, 10, 30, 500});
		payoutData.Add ("wi", 			new int[4]);
		// Unlike WaysOne, "bo" pays here. "wi" still gets a zero-filled array.
		payoutData.Add ("bo", 			new int[]{0, 30, 60, 150});
		
		stairwayData = new int[][]{
			new int[]{1, 2,  3,  5}, // C1 L3
			new int[]{0, 2,  4,  5}, // C2 L2,3
			new int[]{0, 3,  5,  7}, // C3 L1, 2, 3
			new int[]{0, 0,  4,  5}, // C4 L3
			new int[]{0, 0,  0, 12}, // C5 L2, 3
			new int[]{0, 0,  0, 25}  // C5 L1, 2, 3
		};

		freespinSymbolInfo = "Trigger Freespins\n* 3/4/5 symbols trigger 10/15/25 spins\n* mult increases every 5 spins";
		minigameSymbolInfo = "no secondary feature";
	}
	
	public override decimal betBaseMult 
	{
		get { return 30M; }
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
			// Replaces the base's reel set index for free spins only.
			currentReelData = 1;
		}
	}

	// once a spin, not once per RNG retry of PrepMachine
	protected override bool LoadNextToken ()
	{
		bool loaded = base.LoadNextToken ();
		// The count moves only when a token was actually loaded and the spin is a free spin.
		if (loaded && spinType == SpinType.FREESPIN)
		{
			freespinNumber ++;
		}
		return loaded;
	}
	
	protected override void TallyFreespinFeature ()
	{
		base.TallyFreespinFeature();
		
		// Four symbols raise the award to 15 and five to 25. Any other count keeps what the base
		// tally set.
		if (freespinFeatureTriggered && numFreespinSymbols == 4) 
		{
			freespinsGained = 15;
		}
		if (freespinFeatureTriggered && numFreespinSymbols == 5) 
		{
			freespinsGained = 25;
		}	
		if (freespinFeatureTriggered) 
		{
			// For example, a 4-symbol trigger lets the multiplier reach 4.
			freespinMaxMult = numFreespinSymbols;
			freespinNumber = 0;
		}
	}

	// new style freespin mult
	protected override void SetMultiplier ()
	{
		base.SetMultiplier ();

		if (spinType == SpinType.FREESPIN)
		{
			// Integer division steps the value every five spins: freespinNumber 0 gives 1, 1–5
			// gives 2, 6–10 gives 3, 11–15 gives 4, and 16–20 gives 5, before the cap. With a cap
			// of 3 it stays at 3 from freespinNumber 6 on.
			creditWinningsMult = (decimal) Math.Min((freespinNumber + 9) / 5, freespinMaxMult);
		}
	}

	/// <summary>
	/// Marks every feature symbol for highlighting. Outside free spins, a reel gets anticipation
	/// when at least two symbols sit on earlier reels.
	/// </summary>
	protected override void SetNearHit ()
	{
		int symbolCount = 0;
		
		for (int i = 0; i < numberOfReels; i++) 
		{
			if (symbolCount >= 2 && spinType != SpinType.FREESPIN) 
			{
				reelSpinEffects[i] = ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
			}

			for (int j = 0; j < numberOfRows; j++)
			{
				if (slotResults[i,j] == SYMBOL_FREESPIN) 
				{
					excitedSymbols[i,j] = true;
					symbolCount ++;
				}
			}
			
			// i - 1 is at most zero on reels 0 and 1, so those never stop the scan. Reel 2 needs
			// one symbol so far and reel 3 needs two. For example, no symbols on reels 0–2 ends
			// the walk there, leaving reels 3 and 4 unmarked.
			if (symbolCount < i - 1) 
			{
				break;
			}
		}
	}

	public override void AddFreespinScatter()
	{
		if (spinType == SpinType.FREESPIN) return;

		for (int i = 0; i < numberOfReels && numFreespinSymbols < freespinSymbolsToTrigger; i += 2)
		{
			int j = 0;
			for (; j < numberOfRows; j++)
			{
				if (slotResults[i, j] == SYMBOL_FREESPIN) break;
			}
			
			if (j == numberOfRows)
			{
				SetSymbol(i, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_FREESPIN);
			}
		}
	}

	public override void RetryFreespins()
	{
		// only one retry
		if (freespinRetryCount > 0) return;

		freespinRetryCount ++;

		// Credits are removed before totalFreespinPayout is zeroed; otherwise the removal would
		// take nothing.
		PlayerScore.Instance.RemoveCredits(totalFreespinPayout);
		totalFreespinPayout = 0;
		// Restarts the multiplier ramp; freespinMaxMult keeps the cap from the trigger.
		freespinNumber = 0;
		InsertToken(SpinType.FREESPIN, spinBetLevel, startingFreespinCount);
	}
}
