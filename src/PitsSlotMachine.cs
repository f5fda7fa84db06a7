/*
 * Configures a five-reel, four-row machine whose paylines are the four straight rows. A line's
 * value is the sum of its score symbols times the product of its multiplier symbols, and a blank
 * counts as a zero multiplier. GetLineValue records in badSymbolReels where each row's first blank
 * sits, and TallyFreespinFeature, SetNearHit and AddJackpotSymbols read that array to decide which
 * rows count. Two or more freespin symbols on a blank-free row make ActuateResults toggle a hot
 * streak, which locks bet selection and queues a respin each spin until the next trigger. During a
 * streak a blank ends a line's scoring instead of zeroing it, and SetFinalPayout adds up the
 * winnings that RetryFreespins can take back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PitsSlotMachine : SlotMachine
{	
	/// <summary>
	/// Also listed in multSymbols with payout 0, which is what zeroes a line outside a hot streak.
	/// </summary>
	public string SYMBOL_BLANK = "00";
	
	/// <summary>
	/// "01" to "09"; their payouts (1 to 9) are added along a line.
	/// </summary>
	private List<string> scoreSymbols = new List<string>();
	/// <summary>
	/// The blank and "10" to "13"; their payouts (0, then 2 to 5) multiply a line's sum.
	/// </summary>
	private List<string> multSymbols = new List<string>();

	#region Setup
	protected override void InitMachineData()
	{
		type				= SlotMachine.MachineType.Pits;
		numberOfReels 		= 5;
		numberOfRows		= 4;
		waysPay				= false;

		hitrateAvg 			= 0.43290m;

		freespinSymbolsToTrigger	= 2;
		freespinHitrate		= (decimal)74.14;
		freespinRTP			= (decimal)18.97 / (decimal)100;

		minigameSymbolsToTrigger	= 1;
		minigameHitrate		= (decimal)87.79;
		minigameRTP			= (decimal)24.54 / (decimal)100;
        // Line i is row i on every reel (new int[5] is row 0), so line[0] is the row number that
        // badSymbolReels is indexed by.
        lineStrings =  new int[][] {
            new int[5],
            new int[] { 1, 1, 1, 1, 1 },
            new int[] { 2, 2, 2, 2, 2 },
            new int[] { 3, 3, 3, 3, 3 }	
        };

		// Fifteen strips: five reels, five filters and five reel variants. PrepMachine sets
		// currentReelData to 0 outside a streak and to 1 or 2 during one.
		reelsData =  new string[][] {

			new string[] { // reel 1
				"02","10",SYMBOL_BLANK,"03","01",SYMBOL_BLANK,
				"04","12","02",SYMBOL_BLANK,"11",
				"01","05",SYMBOL_BLANK,"10","02","13",
				SYMBOL_BLANK,SYMBOL_BLANK,"01","02",
				"11",SYMBOL_BLANK,"10",SYMBOL_BLANK,
				"03","01","13","04",SYMBOL_BLANK,"01",
				"01",SYMBOL_BLANK
			},
			new string[] { // reel 2
				"04","01","11",SYMBOL_BLANK,"02","bo","01",
				"10",SYMBOL_BLANK,"05","02","bo",
				"01",SYMBOL_BLANK,"10","03",SYMBOL_BLANK,
				SYMBOL_BLANK,"05","13",SYMBOL_BLANK,"01","bo","03",
				"04",SYMBOL_BLANK,"10",
				"12",SYMBOL_BLANK,"01","02",SYMBOL_BLANK,"bo"
			},
			new string[] { // reel 3
				"03","02","11",SYMBOL_BLANK,"01","04",
				"05",SYMBOL_BLANK,"10","12","01",
				SYMBOL_BLANK,SYMBOL_BLANK,"03","10",
				"04",SYMBOL_BLANK,"02","03",SYMBOL_BLANK,
				SYMBOL_BLANK,"13","01",
				"10","05",SYMBOL_BLANK,"02","01",SYMBOL_BLANK,"02",
				"13","01",SYMBOL_BLANK,"02","01","03",SYMBOL_BLANK
			},
			new string[] { // reel 4
				"01","13","01",SYMBOL_BLANK,"02","bo",
				"05",SYMBOL_BLANK,"03","10",SYMBOL_BLANK,"01",
				"04","11",SYMBOL_BLANK,SYMBOL_BLANK,
				"01","bo","11","03",SYMBOL_BLANK,"02",
				"bo","10","04",SYMBOL_BLANK,SYMBOL_BLANK,
				"03","01","12",SYMBOL_BLANK,SYMBOL_BLANK
			},
			new string[] { // reel 5
				"10","01","05",SYMBOL_BLANK,"05","13",
				SYMBOL_BLANK,"03","02",SYMBOL_BLANK,
				"04","12","11",SYMBOL_BLANK,"02",
				"01","02",SYMBOL_BLANK,SYMBOL_BLANK,
				"01","13","03","04",SYMBOL_BLANK,
				"01","01",SYMBOL_BLANK,SYMBOL_BLANK,
				SYMBOL_BLANK, SYMBOL_BLANK
			},

			new string[] { // filter 1
				"06","10",SYMBOL_BLANK,"07","05",SYMBOL_BLANK,
				"08","12","06",SYMBOL_BLANK,"11",
				SYMBOL_BLANK,"05","09",SYMBOL_BLANK,"10","06",
				"13",SYMBOL_BLANK,SYMBOL_BLANK,"05","06",
				"11",SYMBOL_BLANK,"10",SYMBOL_BLANK,
				"07","10","05","08",SYMBOL_BLANK,"05",
				"05",SYMBOL_BLANK,SYMBOL_BLANK
			},
			new string[] { // filter 2
				"08","05","11",SYMBOL_BLANK,SYMBOL_BLANK,"06","bo","05",
				"10",SYMBOL_BLANK,"09","11","06",
				"bo","13","05",SYMBOL_BLANK,"10","07",
				SYMBOL_BLANK,SYMBOL_BLANK,"09","13",SYMBOL_BLANK,"05","07",
				"08",SYMBOL_BLANK,SYMBOL_BLANK,"10","12",SYMBOL_BLANK,"05",
				"06",SYMBOL_BLANK,SYMBOL_BLANK
			},
			new string[] { // filter 3
				"07","06","11",SYMBOL_BLANK,"05","08",
				"09",SYMBOL_BLANK,"10","12","05",
				SYMBOL_BLANK,SYMBOL_BLANK,"07","10",
				"08",SYMBOL_BLANK,"06","07",SYMBOL_BLANK,
				SYMBOL_BLANK,"13","05",
				"10","09",SYMBOL_BLANK,"06","05",SYMBOL_BLANK,"06",
				"13","05",SYMBOL_BLANK,"06","05","07",SYMBOL_BLANK
			},
			new string[] { // filter 4
				"05","13","05",SYMBOL_BLANK,"06","bo",
				"09",SYMBOL_BLANK,"07","10",SYMBOL_BLANK,"05",
				"08","bo","11",SYMBOL_BLANK,SYMBOL_BLANK,
				"05","bo","11","07",SYMBOL_BLANK,"06",
				"10","08",SYMBOL_BLANK,SYMBOL_BLANK,"07",
				"05","12",SYMBOL_BLANK,SYMBOL_BLANK
			},
			new string[] { // filter 5
				"10","05","09",SYMBOL_BLANK,"09","13",
				SYMBOL_BLANK,"07","06",SYMBOL_BLANK,
				"08","12",SYMBOL_BLANK,"11",SYMBOL_BLANK,"06",
				"05","06",SYMBOL_BLANK,SYMBOL_BLANK,
				"05","13","07","08",SYMBOL_BLANK,
				"05","05",SYMBOL_BLANK,SYMBOL_BLANK
			},

			new string[] { // reel 1 variant
				"02","10",SYMBOL_BLANK,"03","01",SYMBOL_BLANK,
				"04","12","02",SYMBOL_BLANK,"11",
				"01","05",SYMBOL_BLANK,"10","02","13",
				SYMBOL_BLANK,SYMBOL_BLANK,"01","02",
				"11",SYMBOL_BLANK,"10",SYMBOL_BLANK,
				"03","01","13","04",SYMBOL_BLANK,"01",
				"01",SYMBOL_BLANK
			},
			new string[] { // reel 2 variant
				"04","01","11",SYMBOL_BLANK,"02","bo","01",
				"10",SYMBOL_BLANK,"05","02","bo",
				"01",SYMBOL_BLANK,"10","03",SYMBOL_BLANK,
				SYMBOL_BLANK,"05","13",SYMBOL_BLANK,"01","bo","03",
				"04",SYMBOL_BLANK,"10",
				"12",SYMBOL_BLANK,"01","02",SYMBOL_BLANK
			},
			new string[] { // reel 3 variant
				"03","02","11",SYMBOL_BLANK,"01","04",
				"05",SYMBOL_BLANK,"10","12","01",
				SYMBOL_BLANK,SYMBOL_BLANK,"03","10",
				"04",SYMBOL_BLANK,"02","03",SYMBOL_BLANK,
				SYMBOL_BLANK,"13","01",
				"10","05",SYMBOL_BLANK,"02","01",SYMBOL_BLANK,"02",
				"10","01",SYMBOL_BLANK,"02","01","03",SYMBOL_BLANK
			},
			new string[] { // reel 4 variant
				"01","13","01",SYMBOL_BLANK,"02","bo",
				"05",SYMBOL_BLANK,"03","10",SYMBOL_BLANK,"01",
				"04","11",SYMBOL_BLANK,SYMBOL_BLANK,
				"01","11","03",SYMBOL_BLANK,"02",
				"bo","10","04",SYMBOL_BLANK,SYMBOL_BLANK,
				"03","01","12",SYMBOL_BLANK,SYMBOL_BLANK
			},
			new string[] { // reel 5 variant
				"10","01","05",SYMBOL_BLANK,"05","13",
				SYMBOL_BLANK,"03","02",SYMBOL_BLANK,
				"04","12","11",SYMBOL_BLANK,"02",
				"01","02",SYMBOL_BLANK,SYMBOL_BLANK,
				"01","10","03","04",SYMBOL_BLANK,
				"01","01",SYMBOL_BLANK,SYMBOL_BLANK,
				SYMBOL_BLANK
			}
		
		};
		
		// One value per symbol: score symbols pay their number, "10" to "13" multiply by 2 to 5,
		// the blank by 0, and "bo" is 150.
		payoutData.Add( SYMBOL_BLANK, new int[1] ); 
		payoutData.Add( "01", new int[]{ 1 } );
		payoutData.Add( "02", new int[]{ 2 } );
		payoutData.Add( "03", new int[]{ 3 } );
		payoutData.Add( "04", new int[]{ 4 } );
		payoutData.Add( "05", new int[]{ 5 } );
		payoutData.Add( "06", new int[]{ 6 } );
		payoutData.Add( "07", new int[]{ 7 } );
		payoutData.Add( "08", new int[]{ 8 } );
		payoutData.Add( "09", new int[]{ 9 } );

		payoutData.Add( "10", new int[]{ 2 } );
		payoutData.Add( "11", new int[]{ 3 } );
		payoutData.Add( "12", new int[]{ 4 } );
		payoutData.Add( "13", new int[]{ 5 } );
		payoutData.Add( "bo", new int[]{ 150 } );

		scoreSymbols.Add("01");
		scoreSymbols.Add("02");
		scoreSymbols.Add("03");
		scoreSymbols.Add("04");
		scoreSymbols.Add("05");
		scoreSymbols.Add("06");
		scoreSymbols.Add("07");
		scoreSymbols.Add("08");
		scoreSymbols.Add("09");
		multSymbols.Add(SYMBOL_BLANK);
		multSymbols.Add("10");
		multSymbols.Add("11");
		multSymbols.Add("12");
		multSymbols.Add("13");
		
		// Starts outside a streak with one badSymbolReels slot per row, filled line by line in
		// GetLineValue.
		hotStreak = false;
		badSymbolReels = new int[numberOfRows];
		
		// Optional
		freespinSymbolInfo	= "Trigger Hotstreak\n* 2 symbols in line on reels 2,4 to trigger\n* free spins, until 2 symbols scatter";
		minigameSymbolInfo	= "no secondary feature";
	}

	public override decimal betBaseMult
	{
		get {return 60;}
	}
	
	protected override decimal scatterPayoutMult
	{
		get {return 1;}
	}
	#endregion
	
	#region Scoring
	/// <summary>
	/// Turned on by a trigger or RetryFreespins and turned off by the next trigger during the
	/// streak.
	/// </summary>
	public bool hotStreak {get; protected set;}
	/// <summary>
	/// Per row: -1 if the line paid or had no blank, otherwise the reel of its first blank. A
	/// non-paying row reading 03, 10, 00, 05, 01 stores 2.
	/// </summary>
	public int[] badSymbolReels {get; protected set;}
	
	/// <summary>
	/// Replaces the base preparation without calling it, clearing the payout and feature flag
	/// itself.
	/// </summary>
	protected override void PrepMachine()
	{
		currentReelData = 0;
		finalCreditPayout = 0;
		anyFeatureHit = false;
		if (hotStreak)
		{
			// During a streak, a draw below 7825 in the 0 to 9999 range selects 1, anything else
			// selects 2.
			currentReelData = ((RandomSet.singleInRange(0, 9999) < 7825) ? 1 : 2 );			
		}
		else
		{
			totalFreespinPayout = 0; // reset precomputed total each normal spin.
		}
	}
	
	protected override decimal GetLineValue(int[] line, int[] winningSymbols)
	{
		decimal lineValue = 0;
		decimal symbolValue = 0;
		decimal multValue = 1;
		for (int i = 0; i < numberOfReels; i++)
		{
			winningSymbols[i] = -1;
		}
		// score symbols
		for (int i = 0; i < numberOfReels; i++)
		{
			// Outside a streak, 02, 10, 00, 03, 01 gives (2+3+1) x 2 x 0 = 0. In a streak the loop
			// breaks at the blank before its factor applies, so the same line gives 2 x 2 x
			// spinBetLevel.
			string winningSymbol = slotResults[i,line[i]];
			if (scoreSymbols.Contains(winningSymbol))
			{
				symbolValue += (decimal) payoutData[winningSymbol][0];
			}
			if (hotStreak && winningSymbol == SYMBOL_BLANK)
			{
				break;
			}
			// multiplier symbols
			if (multSymbols.Contains(winningSymbol))
			{
				multValue *= (decimal) payoutData[winningSymbol][0];
			}
		}
		lineValue = symbolValue * multValue * spinBetLevel;
		// Cleared first; it is overwritten only when the line pays nothing and contains a blank.
		this.badSymbolReels[line[0]] = -1;
		if ( lineValue > 0 )
		{
			// Marks every cell up to the first blank in a streak as winning, except freespin
			// symbols.
			for (int i = 0; i < numberOfReels; i++)
			{
				if (hotStreak && slotResults[i,line[i]] == SYMBOL_BLANK)
				{
					break;
				}
	            if (slotResults[i,line[i]] == SlotMachine.SYMBOL_FREESPIN)
				{
					continue;
				}
				else
				{
					slotWinningSymbols[i, line[i]] = true;
					winningSymbols[i] = line[i];
				}
			}
			{
				this.badSymbolReels[line[0]] = -1;
			}
		}
		else
		{
			// check bad symbols on line
			for (int i = 0; i < numberOfReels; i++)
			{
				// The index tells SetNearHit, the tally and the jackpot placement how far along
				// this row is usable.
				if (slotResults[i,line[i]] == SYMBOL_BLANK)
				{
					this.badSymbolReels[line[0]] = i;
					break;
				}
			}
		}
		return lineValue;
	}
	
	/// <summary>
	/// Nothing is counted during a streak, and freespinsGained stays 0 in every case.
	/// </summary>
	protected override void TallyFreespinFeature()
	{
		freespinsGained = 0;
		freespinHitCreditValue = scatterCreditValue = freespinsGained;
		freespinFeatureTriggered = false;
		if (! hotStreak)
		{
			numFreespinSymbols = 0;
			for (int i = 0; i < numberOfRows; i++)
			{
				// Only rows with no blank are counted, and all five reels are checked.
				if ( this.badSymbolReels[i] < 0 )
				{
					int count = 0;
					for (int j = 0; j < numberOfReels; j++)
					{
						if (slotResults[j,lineStrings[i][j]] == SlotMachine.SYMBOL_FREESPIN)
						{
							count++;
						}
					}
					// With several qualifying rows, numFreespinSymbols keeps the last row's count,
					// while scatterCreditValue adds the symbol's payout times spinBetLevel once
					// per row.
					if (count >= freespinSymbolsToTrigger)
					{
						numFreespinSymbols = count;
						scatterCreditValue += (decimal) payoutData[SlotMachine.SYMBOL_FREESPIN][0] * spinBetLevel;
						// set wins
						for (int j = 1; j < numberOfReels; j+=2)
						{
							// Only reels 1 and 3 are flagged, where AddFreespinScatter places the
							// symbols.
							scatterWinningSymbols[j, lineStrings[i][j]] = slotWinningSymbols[j, lineStrings[i][j]] = true;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only the first freespin symbol on reel 1, scanning from row 0, is considered. It is excited
	/// if its row has no blank at or before reel 1, and a freespin symbol on reel 3 of that row is
	/// excited if the row has no blank at or before reel 3.
	/// </summary>
	protected override void SetNearHit()
	{
		// animate hot symbols
		for (int i = 0; i < numberOfRows; i++)
		{
			if (slotResults[1,i] == SlotMachine.SYMBOL_FREESPIN)
			{
				if (this.badSymbolReels[i] > 1 || this.badSymbolReels[i] < 0)
				{
					excitedSymbols[1,i] = true;
					if (slotResults[3,i] == SlotMachine.SYMBOL_FREESPIN)
					{
						if (this.badSymbolReels[i] > 3 || this.badSymbolReels[i] < 0)
						{
							excitedSymbols[3,i] = true;
						}
					}
				}	
				break;
			}
		}
	}

	protected override void SetDalneVex()
	{
		base.SetDalneVex();
		// no hotstreak scatter bigwins allowed
		if (spinType == SlotMachine.SpinType.RESPIN)
		{
			// Streak spins are queued as RESPIN tokens, so this check covers every one of them.
			dalneVex = false;
		}
	}
	#endregion
	
	#region Winning
	/// <summary>
	/// Does not call the base method. A trigger outside a streak starts one: it locks bets, clears
	/// lastWin, sets startingFreespinCount to 1 and flags anyFeatureHit. A trigger during a streak
	/// ends it and unlocks bets.
	/// </summary>
	protected override void ActuateResults()
	{
		// scatter symbol SYMBOL_FREESPIN now triggers 'hotstreak' feature instead of freespins.
		if (numFreespinSymbols >= freespinSymbolsToTrigger)
		{
			if (hotStreak == false)
			{
				MonoSingletonSelfGenerating<SlotsEngine>.Instance.LockBetSelection();
				hotStreak = true;
				lastWin = 0;
				startingFreespinCount = 1;
				anyFeatureHit = true;
			}
			else
			{
				hotStreak = false;
				MonoSingletonSelfGenerating<SlotsEngine>.Instance.UnlockBetSelection();
			}
		}
		// status effects
		if (hotStreak)
		{
			// Each streak spin queues the next, so the streak lasts until a trigger turns
			// hotStreak off.
			InsertToken(SlotMachine.SpinType.RESPIN, spinBetLevel);
		}
	}
	
	protected override void SetFinalPayout()
	{
		base.SetFinalPayout();
		// The totalFreespinPayout > 0 clause keeps adding after the streak ends, until PrepMachine
		// clears the total on the next spin outside a streak.
		if (hotStreak || totalFreespinPayout > 0)
		{
			totalFreespinPayout += finalCreditPayout; // aggregate hotstreak plays
		}
	}
	#endregion

	#region Free Spins
	public override void AddFreespinScatter()
	{
		// No trigger is forced during a streak, where a trigger would end it.
		if (hotStreak || spinType == SlotMachine.SpinType.RESPIN)
		{
			return;
		}

		// Fills one random row with freespin symbols on reels 1 and 3 and replaces blanks on reels
		// 0, 2 and 4 with score symbols. The row then has no blank, so its badSymbolReels entry
		// stays -1 and the tally counts it.
		int rindex = RandomSet.singleInRange(0, lineStrings.Length-1);
		for (int i = 0; i < numberOfReels; i++)
		{
			if ( i % 2 == 1 ) // freespin symbols go on reels 2 and 4 of the line
			{
				slotResults[i, lineStrings[rindex][i]] = SlotMachine.SYMBOL_FREESPIN;
			}
			else if ( slotResults[i, lineStrings[rindex][i]] == SYMBOL_BLANK )
			{
				slotResults[i, lineStrings[rindex][i]] = scoreSymbols[ RandomSet.singleInRange(0,scoreSymbols.Count-1) ];
			}
		}
	}
	
	#endregion Free Spins

	#region Jackpot
	/// <summary>
	/// Empty, so this machine never gets minigame symbols.
	/// </summary>
	public override void AddMinigameScatter()
	{
	}

	public override void AddJackpotSymbols(int count)
	{
		// At count of numberOfReels or more the jackpot goes on one row. Rows holding a blank and
		// no pay (entry 0 or more) are weighted equally, and row 0 is used if none qualify.
		jackpotHit = false;
		if (count >= numberOfReels)
		{
			jackpotHit = true;
			RandomSet rand = new RandomSet();
			for(int i = 0; i < numberOfRows; i++)
			{
				if ( this.badSymbolReels[i] >= 0 )
				{
					rand.add(i, 1);
				}
			}
			if(rand.count() == 0)
			{
				rand.add(0, 1);
			}
			int jackPotRowProxy = rand.roll(false); // main location
			// Reels 0, 2 and 4 get lineSymbols entries and reels 1 and 3 the jackpot symbol,
			// marked excited and winning before Tally rescores the grid.
			SetSymbol(0, jackPotRowProxy, lineSymbols[RandomSet.singleInRange(1, 5)] );
			SetSymbol(2, jackPotRowProxy, lineSymbols[RandomSet.singleInRange(1, 5)] );
			SetSymbol(4, jackPotRowProxy, lineSymbols[RandomSet.singleInRange(1, 5)] );
			SetSymbol(1, jackPotRowProxy, SlotMachine.SYMBOL_JACKPOT);
			SetSymbol(3, jackPotRowProxy, SlotMachine.SYMBOL_JACKPOT);
			excitedSymbols[1,jackPotRowProxy] = scatterWinningSymbols[1,jackPotRowProxy] = slotWinningSymbols[1,jackPotRowProxy] = true;
			excitedSymbols[3,jackPotRowProxy] = scatterWinningSymbols[3,jackPotRowProxy] = slotWinningSymbols[3,jackPotRowProxy] = true;
			Tally();
		}
		else if (! freespinFeatureTriggered)
		{
			// jackpot near miss
			for (int i = 0; i < numberOfReels; i++)
			{
				// With no jackpot and no freespin trigger, every freespin symbol becomes a jackpot
				// symbol; one on reel 1 is excited under SetNearHit's row rule.
				for (int j = 0; j < numberOfRows; j++)
				{
					if (slotResults[i,j] == SlotMachine.SYMBOL_FREESPIN)
					{
						SetSymbol(i, j, SlotMachine.SYMBOL_JACKPOT); 
						if (i == 1 && (this.badSymbolReels[j] > 1 || this.badSymbolReels[j] < 0) )
						{
							excitedSymbols[1,j] = true;
						}
					}
				}
			}
		}
	}
	
	public override void RetryFreespins()
	{
		// Only one retry: it removes the credits the streak paid, restarts the streak with bets
		// locked and queues its first respin.
		if (freespinRetryCount > 0) { return; }
		freespinRetryCount++;
		PlayerScore.Instance.RemoveCredits(totalFreespinPayout);
		totalFreespinPayout = 0;
		hotStreak = true;
		lastWin = 0;
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.LockBetSelection();
		InsertToken(SlotMachine.SpinType.RESPIN, spinBetLevel);
	}
	#endregion
}
