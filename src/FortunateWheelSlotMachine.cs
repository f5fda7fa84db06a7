/// <summary>
/// Defines a three-reel, three-row line-pay slot machine whose only bonus is a prize wheel, started
/// by the minigame symbol. InitMachineData fills the reel strips, pay tables, symbol families and
/// lines, and builds one weighted RandomSet per reel plus one for the wheel. Each spin,
/// SetSlotResults rolls a stop on every reel, fills the 3x3 grid and counts special symbols.
/// TallyMinigameFeature then reads that count, rolls a wheel segment and scales it by the bet.
/// SetFinalPayout publishes the hit flag stored by the tally, so the tally must run first in the
/// same spin.
/// </summary>
public class FortunateWheelSlotMachine : SlotMachine
{    
    // probability distributions per reel
    protected RandomSet[] reelsWeights;
    /// <summary>
    /// Chooses an index into wheelValues; the weights come from wheelProbs, paired by position.
    /// </summary>
    protected RandomSet wheelRoller;
    
    /// <summary>
    /// Holds the current spin's wheel result so that TallyMinigameFeature can set it and
    /// SetFinalPayout can read it.
    /// </summary>
    protected bool wheelMinigameHit;
    
    public FortunateWheelSlotMachine()
    {
    }
    
    protected override void InitMachineData()
    {
        type = MachineType.FortunateWheel;
        
        numberOfReels = 3;
        numberOfRows = 3;
        
        waysPay = false;
        
        hitrateAvg = 0.3571m;
        
        freespinSymbolsToTrigger = 1;
        freespinHitrate = 90.43m;
        freespinRTP = 0.1042m;
        
        minigameSymbolsToTrigger = 1;
        minigameHitrate = 42.02m;
        minigameRTP = 0.3215m;
        
        dalneVexFactor = 25;
        
        // Each array gives the row index used on each reel, so {0, 1, 2} reads row 0 on the first
        // reel, row 1 on the second and row 2 on the third.
        lineStrings = new int[][]
        {
            // standard lines
            new int[] {1, 1, 1},
            new int[] {0, 0, 0},
            new int[] {2, 2, 2},
            // diagonals
            new int[] {0, 1, 2},
            new int[] {2, 1, 0}
        };
        
        // define all reel symbol distributions
        reelsData = new string[][]
        {
            new string[]
            {
                "05", "06", "10",
                "04", "wi", "06",
                "09", "08", "04",
                "05", "04", "07",
                "04", "08", "05",
                "04", "09", "08",
                "10", "04", "06",
                "05", "09", "07"
            },
            new string[]
            {
                "07", "09", "05",
                "06", "04", "10",
                "08", "09", "04",
                "05", "08", "04",
                "07", "04", "05",
                "04", "08", "09",
                "06", "wi", "04",
                "10", "06", "05"
            },
            new string[]
            {
                "06", "04", "mg",
                "06", "10", "08",
                "06", "09", "08",
                "wi", "06", "04",
                "05", "10", "04",
                "05", "09", "07",
                "08", "06", "09",
                "07", "04", "05"
            }
        };
        
        payoutData.Add("04", new int[2] { 0, 2 });
        payoutData.Add("05", new int[2] { 0, 5 });
        payoutData.Add("ab", new int[2] { 0, 5 });
        payoutData.Add("06", new int[2] { 0, 10 });
        payoutData.Add("07", new int[2] { 0, 20 });
        payoutData.Add("08", new int[2] { 0, 40 });
        payoutData.Add("a7", new int[2] { 0, 20 });
        payoutData.Add("09", new int[2] { 0, 40 });
        payoutData.Add("10", new int[2] { 0, 60 });
        payoutData.Add("wi", new int[2] { 0, 1000 });
        payoutData.Add("mg", new int[2] { 0, 0 });
        
        // Several symbols share a family key here, so 06, 07 and 08 map to "ab" while 09 and 10
        // map to "a7".
        symbolFamilies.Add("04", "04");
        symbolFamilies.Add("05", "05");
        symbolFamilies.Add("ab", "ab");
        symbolFamilies.Add("06", "ab");
        symbolFamilies.Add("07", "ab");
        symbolFamilies.Add("08", "ab");
        symbolFamilies.Add("a7", "a7");
        symbolFamilies.Add("09", "a7");
        symbolFamilies.Add("10", "a7");
        symbolFamilies.Add("wi", "wi");
        symbolFamilies.Add("mg", "mg");
        
        stairwayData = new int[][]
        {
            new int[] {1, 2, 3, 5},
            new int[] {0, 2, 4, 5},
            new int[] {0, 3, 5, 7},
            new int[] {0, 0, 4, 5},
            new int[] {0, 0, 0, 12},
            new int[] {0, 0, 0, 25}
        };
        
        // define frequencies of each symbol on each reel
        int[][] reelsProbs = new int[][]
        {
            new int[]
            {
                10, 10, 1, 1, 1, 1, 4, 4, 4, 4, 4, 4,
                4, 4, 4, 4, 1, 1, 10, 10, 10, 10, 10, 10
            },
            new int[]
            {
                10, 10, 10, 10, 1, 1, 4, 4, 4, 4, 4, 4,
                4, 4, 4, 4, 1, 1, 1, 1, 10, 10, 10, 10
            },
            new int[]
            {
                1, 1, 1, 1, 1, 1,
                1, 1, 1, 1, 10, 10, 10,
                10, 7, 7, 7, 7, 7, 7, 7,
                7, 10, 10
            }
        };
        
        reelsWeights = new RandomSet[numberOfReels];
        
        // Each reel strip and its row in reelsProbs both hold 24 entries; the inner loop runs to
        // the strip length, so the weight row must be at least as long as the strip.
        for (int i = 0; i < numberOfReels; i++)
        {
            reelsWeights[i] = new RandomSet();
            reelsWeights[i].replacement = true;
            
            for (int j = 0; j < reelsData[i].Length; j++)
            {
                // Adds strip position j with its weight, so a roll returns a position on the strip
                // rather than a symbol.
                reelsWeights[i].add(j, reelsProbs[i][j]);
            }
        }
        
        wheelRoller = new RandomSet();
        wheelRoller.replacement = true;
        
        wheelValues = new int[]
        {
            7, 35, 5, 75, 9, 20, 11, 50, 6, 100, 3, 25, 15, 12, 8, 80, 14, 20, 10, 60, 13, 30
        };
        
        int[] wheelProbs = new int[]
        {
            54, 8, 50, 1, 56, 40, 54, 6, 20, 3, 2, 15, 91, 54, 54, 1, 45, 30, 56, 4, 45, 11
        };
        
        // Both wheelValues and wheelProbs hold 22 entries; the loop is bounded by wheelValues, so
        // a shorter weight table would throw.
        for (int i = 0; i < wheelValues.Length; i++)
        {
            wheelRoller.add(i, wheelProbs[i]);
        }
        
        freespinSymbolInfo = "no freespin feature";
        
        minigameSymbolInfo = "Trigger Bonus Wheel\n* appears on 3rd reel\n* spins for a bonus prize";
    }
    
    public int[] wheelValues
    {
        get;
        protected set;
    }
    
    /// <summary>
    /// Set only when the wheel is hit, so after a spin without a hit it still holds the multiplier
    /// from the last hit.
    /// </summary>
    public decimal wheelValueMult // stored so that calling code can know wheel bet multiplier w/o checking machines class
    {
        get;
        protected set;
    }
    
    /// <summary>
    /// Row of the minigame symbol found in the last hit; if more than one cell matches, the last
    /// cell in reel-then-row scan order wins.
    /// </summary>
    public int wheelRow
    {
        get;
        protected set;
    }
    
    protected override SpinControl runFTUX()
    {
        // only run FTUX for non-advanced players
        if (App.Player.level > SlotsRNGGod.maxFTUXLevel)
        {
            return SpinControl.NATURAL;
        }
        
        // if we would not go over our starting state, there's no reason to FTUX either
        if (App.Player.credits + currentPlayPrice >= Economy.initialCredits * 2)
        {
            return SpinControl.NATURAL;
        }
        
        return SpinControl.DESIRE_HIT;
    }
    
    protected override void SetSlotResults()
    {
        // The counters are cleared at the start of every spin so that they hold counts for the new
        // grid only.
        numRubySymbols =
        numWildSymbols =
        numMinigameSymbols =
        numFreespinSymbols =
        numScatterSymbols = 0;
        
        int reelindex;
        string[] symbolData;
        
        // determine slot results array randomly
        for (reelindex = 0; reelindex < numberOfReels; reelindex++)
        {
            // Reel sets are stored one after another, numberOfReels strips per set, so this picks
            // the strip for this reel within the current set.
            symbolData = reelsData[reelindex + currentReelData * numberOfReels];
            
            // The rolled stop is the strip position shown in the first row; the rows below read
            // the following positions.
            stops[reelindex] = reelsWeights[reelindex].roll(false);
            
            for (int rowindex = 0; rowindex < numberOfRows; rowindex++)
            {
                // Wraps past the end of the strip: a stop of 23 on a 24-symbol strip shows
                // positions 23, 0 and 1 in rows 0 to 2.
                slotResults[reelindex, rowindex] = symbolData[(rowindex + stops[reelindex]) % symbolData.Length];
                
                if (slotResults[reelindex, rowindex] == SYMBOL_SCATTER)
                {
                    numScatterSymbols++;
                }
                if (slotResults[reelindex, rowindex] == SYMBOL_FREESPIN)
                {
                    numFreespinSymbols++;
                }
                if (slotResults[reelindex, rowindex] == SYMBOL_MINIGAME)
                {
                    numMinigameSymbols++;
                }
                if (slotResults[reelindex, rowindex] == SYMBOL_WILD)
                {
                    numWildSymbols++;
                }
                if (slotResults[reelindex, rowindex] == SYMBOL_XP)
                {
                    numRubySymbols++;
                }
                
                // Clears the highlight flags for every cell so that marks from the previous spin
                // do not carry over.
                slotWinningSymbols[reelindex, rowindex] = false;
                scatterWinningSymbols[reelindex, rowindex] = false;
                excitedSymbols[reelindex, rowindex] = false;
            }
            
            reelSpinEffects[reelindex] = ReelSpinEffect.NORMAL;
        }
    }
    
    protected override void TallyMinigameFeature()
    {
        // Values and flags are reset before the early return, so a spin without a trigger leaves
        // no prize from an earlier spin.
        minigameCreditValue =
        minigameHitCreditValue = 0;
        
        minigameFeatureTriggered = false;
        
        // Stores the hit flag as it tests it; with minigameSymbolsToTrigger at 1, a single
        // minigame symbol anywhere in the grid is enough.
        if (!(wheelMinigameHit = numMinigameSymbols >= minigameSymbolsToTrigger))
        {
            return;
        }
        
        wheelValueMult = spinBetLevel * scatterPayoutMult;
        // One wheel segment is rolled and scaled, so landing on 35 with a multiplier of 2 gives 70
        // credits.
        minigameHitCreditValue = wheelValues[wheelRoller.roll(false)] * wheelValueMult;
        
        for (int reelIndex = 0; reelIndex < numberOfReels; reelIndex++)
        {
            for (int rowIndex = 0; rowIndex < numberOfRows; rowIndex++)
            {
                if (slotResults[reelIndex, rowIndex] == SYMBOL_MINIGAME)
                {
                    // Each minigame cell is marked as excited, scatter-winning and line-winning so
                    // that it is highlighted with the win.
                    excitedSymbols[reelIndex, rowIndex] =
                    scatterWinningSymbols[reelIndex, rowIndex] = slotWinningSymbols[reelIndex, rowIndex] = true;
                    
                    wheelRow = rowIndex;
                }
            }
        }
        
        // Uses OR so that a flag already set by other features in this spin is kept.
        anyFeatureHit |= wheelMinigameHit;
    }
    
    protected override void SetFinalPayout()
    {
        // Copies the flag before the base payout runs, so that the base logic sees whether the
        // wheel was triggered.
        minigameFeatureTriggered = wheelMinigameHit;
        
        base.SetFinalPayout();
    }
    
    public override void AddMinigameScatter()
    {
        // check minigame reel for the symbol presence
        
        int rowIndex = 0;
        // Scans only the third reel (index 2) for the minigame symbol, stopping at the first row
        // that has one.
        while (rowIndex < numberOfRows && slotResults[2, rowIndex] != SYMBOL_MINIGAME)
        {
            rowIndex++;
        }
        
        if (rowIndex == numberOfRows) // no minigame symbol present, place one
        {
            // Places the symbol on the third reel in a row chosen by RandomSet.singleInRange
            // between 0 and numberOfRows - 1; if the symbol is already there, the grid is left as
            // it is.
            SetSymbol(2, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_MINIGAME);
        }
    }
}
