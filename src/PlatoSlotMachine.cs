using System;

public class PlatoSlotMachine : SlotMachine
{	
	public int respinFeatureSpins = 0;	// number of 'spins' to go for respin feature
	protected string respinFeatureSymbol = "10";
	
	// setup our machine
	protected override void InitMachineData()
	{
		type = MachineType.Plato; //Get the machine type
		numberOfReels = 5;
		numberOfRows = 4;
		waysPay = false;
		hitrateAvg = 0.4478M;
        freespinSymbolsToTrigger = 3;
        freespinHitrate = 58.88M;
        freespinRTP = 0.3417M;
        minigameSymbolsToTrigger = 1;
        minigameHitrate = 85.33M;
        minigameRTP = 0.1271M;
        lineStrings = new int[][]	//the lines that are active for pay with each row of the 2d array corresponding to row numbers from 0 at the top row of a screen to numberOfRows-1 for the bottom row
        {
			new int[] {0, 0, 0, 0, 0},		//line1
			new int[] {0, 0, 1, 0, 0}, 		//line2
			new int[] {3, 3, 2, 3, 3}, 		//line3
			new int[] {1, 1, 2, 1, 1}, 		//line4		
			new int[] {2, 2, 1, 2, 2}, 		//line5
			new int[] {1, 1, 0, 1, 1}, 		//line6
			new int[] {2, 2, 3, 2, 2}, 		//line7
			new int[] {0, 0, 2, 0, 0}, 		//line8
			new int[] {3, 3, 1, 3, 3}, 		//line9
			new int[] {0, 1, 2, 1, 0}, 		//line10
			new int[] {3, 2, 1, 2, 3}, 		//line11
			new int[] {2, 1, 0, 1, 2}, 		//line12
			new int[] {1, 1, 1, 1, 1}, 		//line13
			new int[] {1, 2, 3, 2, 1}, 		//line14
			new int[] {0, 1, 0, 1, 0}, 		//line15
			new int[] {3, 2, 3, 2, 3}, 		//line16
			new int[] {1, 0, 1, 0, 1}, 		//line17
			new int[] {2, 3, 2, 3, 2}, 		//line18
			new int[] {1, 2, 1, 2, 1}, 		//line19
			new int[] {2, 1, 2, 1, 2}, 		//line20
			new int[] {0, 1, 1, 1, 0}, 		//line21
			new int[] {3, 2, 2, 2, 3}, 		//line22
			new int[] {1, 0, 0, 0, 1}, 		//line23
			new int[] {2, 3, 3, 3, 2}, 		//line24
			new int[] {2, 2, 2, 2, 2}, 		//line25
			new int[] {2, 1, 1, 1, 2}, 		//line26
			new int[] {1, 2, 2, 2, 1}, 		//line27
			new int[] {1, 2, 0, 2, 1}, 		//line28
			new int[] {2, 1, 3, 1, 2}, 		//line29
			new int[] {2, 3, 1, 3, 2}, 		//line30
			new int[] {1, 0, 2, 0, 1}, 		//line31
			new int[] {0, 0, 0, 1, 0}, 		//line32
			new int[] {0, 1, 0, 0, 0}, 		//line33
			new int[] {3, 2, 3, 3, 3}, 		//line34
			new int[] {3, 3, 3, 2, 3}, 		//line35
			new int[] {0, 1, 2, 0, 0}, 		//line36
			new int[] {3, 3, 3, 3, 3}, 		//line37
			new int[] {3, 2, 1, 3, 3}, 		//line38
			new int[] {0, 0, 2, 1, 0}, 		//line39
			new int[] {3, 3, 1, 2, 3}, 		//line40
			new int[] {1, 0, 1, 2, 1}, 		//line41
			new int[] {2, 3, 2, 1, 2}, 		//line42
			new int[] {1, 2, 1, 0, 1}, 		//line43
			new int[] {2, 1, 2, 3, 2}, 		//line44
			new int[] {0, 0, 1, 1, 0}, 		//line45
			new int[] {0, 1, 1, 0, 0}, 		//line46
			new int[] {3, 3, 2, 2, 3}, 		//line47
			new int[] {3, 2, 2, 3, 3}, 		//line48
			new int[] {1, 1, 2, 2, 2}, 		//line49
			new int[] {2, 2, 1, 1, 1}, 		//line50
		};
		reelsData = new string[][]	//the reels
		{
			new string[] {"05", "08", "04", "10", "10", "10", "10", "10", "06", "09", "03", "02", "06", "07", "bo", "06", "04", "08", "06", "05", "bo", "02", "03", "07", "09", "04", "07", "08", "04", "02", "09", "04", "07", "03"},
			new string[] {"06", "07", "05", "10", "10", "10", "10", "03", "08", "02", "09", "bo", "03", "08", "02", "06", "03", "wi", "07", "03", "04", "08", "07", "bo", "09", "04", "05", "06", "07", "02", "03", "bo", "04", "07", "05", "04", "08", "02"},
			new string[] {"09", "06", "03", "10", "10", "10", "10", "08", "04", "09", "07", "03", "04", "08", "03", "02", "bo", "05", "09", "02", "bo", "07", "06", "04", "08", "05", "wi", "02", "07", "03", "04", "07", "06", "05", "04"},
			new string[] {"02", "08", "03", "10", "10", "10", "10", "06", "04", "07", "03", "09", "04", "06", "08", "04", "05", "wi", "09", "05", "02", "07", "04", "wi", "06", "09", "04", "03", "08", "05"},
			new string[] {"09", "06", "03", "10", "10", "10", "10", "05", "08", "wi", "07", "09", "04", "08", "02", "03", "07", "06", "02", "08", "05", "06", "09", "wi", "05", "07", "04", "03", "06", "02", "08", "05"},
			new string[] {"05", "08", "04", "10", "10", "10", "10", "10", "10", "06", "09", "03", "02", "06", "07", "bo", "06", "04", "08", "03", "05", "bo", "02", "03", "07", "09", "04", "07", "08", "04", "02"},
			new string[] {"06", "07", "05", "10", "10", "10", "10", "03", "08", "02", "09", "03", "08", "02", "06", "03", "wi", "wi", "wi", "wi", "07", "03", "04", "08", "07", "bo", "09", "04", "05", "06", "07", "02", "03", "07", "04", "05"},
			new string[] {"09", "06", "03", "10", "10", "10", "10", "08", "04", "09", "07", "03", "04", "08", "03", "02", "bo", "05", "09", "02", "bo", "07", "06", "04", "08", "05", "wi", "wi", "wi", "wi", "02", "07", "03", "04", "07", "06", "05", "04", "07", "02"},
			new string[] {"02", "08", "03", "10", "10", "10", "10", "06", "04", "07", "03", "09", "04", "06", "08", "04", "05", "09", "05", "02", "07", "04", "wi", "wi", "wi", "wi", "06", "09", "04", "03", "08", "05", "07", "06"},
			new string[] {"09", "06", "03", "10", "10", "10", "10", "05", "08", "05", "07", "09", "04", "08", "02", "03", "07", "06", "02", "08", "05", "06", "09", "wi", "wi", "wi", "wi", "07", "04", "03", "06", "02", "08", "05"},
		};
		
		payoutData.Add("02", new int[] {1, 5, 8, 30});
		payoutData.Add("03", new int[] {1, 5, 8, 30});
		payoutData.Add("04", new int[] {0, 5, 10, 50});
		 payoutData.Add("05", new int[] {0, 5, 10, 50});
		payoutData.Add("06", new int[] {0, 10, 15, 70});
		 payoutData.Add("07", new int[] {0, 10, 15, 70});
		payoutData.Add("08", new int[] {0, 15, 30, 80});
		payoutData.Add("09", new int[] {0, 15, 30, 80});
		payoutData.Add("10", new int[] {2, 20, 50, 100});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 1, 1, 1});
		
		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25},
		};
		
		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols on reels 1,2,3 to trigger (10 spins)";
        minigameSymbolInfo = "Trigger Locking Symbols\n* reel 1 stacked with highest symbol\n* 2 respins, lock wilds and highest symbols";
   	}
	
	// prepare the machine for the spins
	protected override void PrepMachine()
	{
		base.PrepMachine();
		
		if (spinType == SpinType.FREESPIN)
			currentReelData = 1;
    }

	// get the results and setup some game conditions
	protected override void SetSlotResults()
    {
        int i;
        string[] reelData;
        int j;
        numRubySymbols = numWildSymbols = numMinigameSymbols = numFreespinSymbols = numScatterSymbols = 0;
        for (i = 0; i < numberOfReels; i++)
        {
			// first select a random stop for the reel			
			reelData = reelsData[i + currentReelData * numberOfReels]; // get the current reel from the reel set
			stops[i] = RandomSet.singleInRange(0, reelData.Length - 1); //random stop
            for (j = 0; j < numberOfRows; j++)
            {
                if (!symbolsLocked[i, j])
                {
                    slotResults[i, j] = reelData[(j + stops[i]) % reelData.Length];
                }
				
				if (slotResults[i, j] == SYMBOL_SCATTER)
                    numScatterSymbols++;
				
				if (slotResults[i, j] == SYMBOL_FREESPIN)
					numFreespinSymbols++;
					
				if (slotResults[i, j] == SYMBOL_MINIGAME)
					numMinigameSymbols++;
					
				if (slotResults[i, j] == SYMBOL_WILD)
					numWildSymbols++;
				
                if (slotResults[i, j] == SYMBOL_XP)
					numRubySymbols++;

                slotWinningSymbols[i, j] = scatterWinningSymbols[i, j] = excitedSymbols[i, j] = false;
            }
            
			reelSpinEffects[i] = ReelSpinEffect.NORMAL;
        }
    }
	
	protected override void SetNearHit()
	{
		bool allExcited = false;
		for (int col = 0; col < numberOfRows; ++col)
		{
			if (slotResults[0, col] == SYMBOL_FREESPIN)
			{
				excitedSymbols[0, col] = allExcited = true;
			}
		}
		
		if (!allExcited)
			return;
		allExcited = false;
		
		// determine if second reel is excited
		for (int col = 0; col < numberOfRows; ++col)
		{
			if (slotResults[1, col] == SYMBOL_FREESPIN)
			{
				excitedSymbols[1, col] = allExcited = true;
			}
		}
		
		if (!allExcited)
			return;
		
		reelSpinEffects[2] = SlotMachine.ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
		for (int col = 0; col < numberOfRows; ++col)
		{
			if (slotResults[2, col] == SYMBOL_FREESPIN)
			{
				excitedSymbols[2, col] = true;
			}
		}
	}
	
	// if there are no wins on the board then it will set up some near
    // misses for minigame and line pays
    protected override void AddNearMisses()
    {
		if (spinType != SpinType.NORMAL)
			return;
		
		// if this spin contains a minigame or line/jackpot win then don't do anything special
        bool hasWin = freespinFeatureTriggered;
		
		if (slotResults[0, 0] == respinFeatureSymbol || slotResults[0, 3] == respinFeatureSymbol)
		{
			hasWin = true;
		}
		
		for (int i = 0; !hasWin && i < numberOfLines; ++i)
		{
			hasWin = lineCreditValues[i] > 0;
		}
		
        if (hasWin)
            return;

        // only have a chance for near misses currently
        if (RandomSet.singleInRange(0, 100) > 30)
            return;

        int generatedMiss = RandomSet.singleInRange(0, 5);
        if (generatedMiss == 0)
            this.SetLineNearMiss();
		if (generatedMiss == 1)
			SetFreespinNearMiss();
        if (generatedMiss > 1)
            SetMinigameNearMiss();
    }
	
	// given the current state of the results this will setup a near miss for freespins
	// based on the current state of the near miss counters
	public override void SetFreespinNearMiss()
	{
		// first figure out what the current state of our free spins is
		// don't bother if we are in free spins
        if (spinType == SlotMachine.SpinType.FREESPIN)
            return;

		int currColumn = RandomSet.singleInRange(0, 2); //start with a random column
		while (numFreespinSymbols < this.freespinSymbolsToTrigger - 1)
		{
			// search for a symbol on our column to display
			int j = 0; //row
			for (; j < numberOfRows && slotResults[currColumn, j] != SYMBOL_FREESPIN; j++)
				;
			
			if(j == numberOfRows) //if there wasn't already a bonus symbol on that reel
			{
				SetSymbol(currColumn, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_FREESPIN);//put a bonus symbol there
			}
			
			// move onto the next column
			currColumn = (currColumn + 1) % 3;
		}
	}
	
	// given the current state of the results this will setup a near miss for minigames
	// based on the current state of the near miss counters
	public override void SetMinigameNearMiss()
	{
		// don't do anything on a freespin
        if (spinType == SlotMachine.SpinType.FREESPIN)
        {
            return;
        }
		
		if (RandomSet.singleInRange(0, 1) == 0)
		{
			// check to see if there are any on reel 1
			for (int j = 0; j < numberOfRows; ++j)
			{
				if (slotResults[0, j] == respinFeatureSymbol || slotResults[0, j] == SYMBOL_WILD)
				{
					return;
				}
			}
			
			int dir = RandomSet.singleInRange(-1, 1);
			for (int j = 0; j < numberOfRows; ++j)
			{
				SetSymbol(1, Math.Max(Math.Min(j + dir, numberOfRows - 1), 0), respinFeatureSymbol);
			}
		}
		else
		{
			for (int j = 0; j < numberOfRows; ++j)
			{
				if (slotResults[0, j] == respinFeatureSymbol || 
					slotResults[1, j] == respinFeatureSymbol ||
					slotResults[1, j] == SYMBOL_WILD)
				{
					return;
				}
			}
			int dir = RandomSet.singleInRange(0, 1) * 2 - 1;
			for (int j = 0; j < numberOfRows; ++j)
			{
				SetSymbol(0, Math.Max(Math.Min(j + dir, numberOfRows - 1), 0), respinFeatureSymbol);
			}
		}
	}
	
	// actuate the on screen results, we can setup winning symbols and do all lock screen animations
	// before the final results phase
	protected override void ActuateResults()
	{
		if (respinFeatureSpins <= 0)
		{
			// check if first column has any empty stuff
			int i = 0;
			for (; i < numberOfRows; ++i)
			{
				if (slotResults[0, i] != respinFeatureSymbol)
					break;
			}
			
			if (i == numberOfRows)
			{
				reelsLocked[0] = true;
				respinFeatureSpins = 3;
				if (spinType == SpinType.NORMAL || spinType == SpinType.BONUS)
				{
					lastWin = 0;
					InsertToken(SpinType.RESPIN, spinBetLevel, 2);
				}
			}
		}
		
		if (respinFeatureSpins > 1)
		{
			for (int col = 0; col < numberOfReels; ++col)
			{
				for (int row = 0; row < numberOfRows; ++row)
				{
					scatterWinningSymbols[col, row] = slotWinningSymbols[col, row] =false;				
					symbolsLocked[col, row] = (slotResults[col, row] == respinFeatureSymbol  || slotResults[col, row] == SYMBOL_WILD);
				}
			}
			
			for (int line = 0; line < numberOfLines; ++line)
				this.lineCreditValues[line] = 0;

			this.freespinFeatureTriggered = false;
			freespinHitCreditValue = 0;
		}
		
		base.ActuateResults();
	}

	// apply all end of spin effects like token setting and meter decrement
	protected override void SetFinalPayout() 
	{
		base.SetFinalPayout();
		
		if (respinFeatureSpins > 0)
		{
			respinFeatureSpins--;

			if (respinFeatureSpins <= 0)
			{
				for (int i = 0; i < numberOfReels; ++i)
				{
					for (int j = 0; j < numberOfRows; ++j)
					{
						symbolsLocked[i, j] = false;
					}
				}
				
				this.reelsLocked[0] = false;
			}
			else if (spinType == SpinType.FREESPIN)
				InsertToken(SpinType.FREESPIN, spinBetLevel, 1);
		}
	}
	
	// add freespin symbols to the results for the child to apply
	public override void AddFreespinScatter()
	{
		if (spinType == SpinType.FREESPIN)
			return;
		
		for (int i = 0; i < 3; ++i)
		{
			int j = 0;
			for (; j < numberOfRows && slotResults[i, j] != SYMBOL_FREESPIN; ++j)
				;
			
			if (j == numberOfRows)
			{
				SetSymbol(i, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_FREESPIN);
			}
		}
	}
	
	public override void AddMinigameScatter()
    {
		if (respinFeatureSpins > 0)	//if we are already in on that feature don't try to add another one
			return;
		
		for (int i = 0; i < numberOfRows; ++i)
			SetSymbol(0, i, respinFeatureSymbol);
	}
}
