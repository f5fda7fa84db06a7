/*
 * Configures a five-reel, four-row line-pay machine and adds two multipliers that grow with wins.
 * Setup fills the paylines, fifteen reel strips and payout table. PrepMachine picks the respin or
 * freespin strip and resets the respin multiplier on normal and bonus spins. SetFinalPayout queues
 * a respin token after each qualifying paying spin and raises currentRespinMult, and raises
 * currentFreespinMult after each paying freespin; SetMultiplier applies whichever matches the spin
 * type. A freespin trigger resets the freespin multiplier, and a tally of 10 freespins is cut to
 * 8.
 */
using UnityEngine;

public class PhoenixDeluxeSlotMachine : SlotMachine
{
	/// <summary>
	/// Stepped 1, 2, 3, 5 by SetFinalPayout and read by SetMultiplier on respins; reset to 1 only
	/// on normal and bonus spins.
	/// </summary>
	private int currentRespinMult = 1;
	/// <summary>
	/// Stepped 1 to 5 by paying freespins; reset to 1 when freespins trigger and when the round is
	/// retried.
	/// </summary>
	private int currentFreespinMult = 1;

	#region Setup
	/// <summary>
	/// Sets the grid size, rate figures, paylines, reel strips and per-symbol payouts for this
	/// machine.
	/// </summary>
	protected override void InitMachineData()
	{
		type				= SlotMachine.MachineType.PhoenixDeluxe;
		numberOfReels 		= 5;
		numberOfRows		= 4;
		waysPay				= false;
		
		hitrateAvg			= 0.4715m;
		
		freespinSymbolsToTrigger	= 5;
		freespinHitrate		= (decimal)46.66;
		// RTP is stored as a fraction (34.97 / 100 gives 0.3497), while the hit rates stay as
		// written.
		freespinRTP			= (decimal)34.97 / (decimal)100;
		minigameSymbolsToTrigger	= 3;
		minigameHitrate		= (decimal)85.33;
		minigameRTP			= (decimal)12.71 / (decimal)100;
		
		dalneVexFactor		= 12; //defined as per spin bet
		
		// Each payline gives the row (0 to 3) it uses on each of the five reels; entry 0, new
		// int[5], is row 0 straight across.
		lineStrings =  new int[][] {
			new int[5],
			new int[] { 0, 0, 1, 0, 0 },
			new int[] { 3, 3, 2, 3, 3 },
			new int[] { 1, 1, 2, 1, 1 },
			new int[] { 2, 2, 1, 2, 2 },
			new int[] { 1, 1, 0, 1, 1 },
			new int[] { 2, 2, 3, 2, 2 },
			new int[] { 0, 0, 2, 0, 0 },
			new int[] { 3, 3, 1, 3, 3 },
			new int[] { 0, 1, 2, 1, 0 },
			new int[] { 3, 2, 1, 2, 3 },
			new int[] { 2, 1, 0, 1, 2 },
			new int[] { 1, 1, 1, 1, 1 },
			new int[] { 1, 2, 3, 2, 1 },
			new int[] { 0, 1, 0, 1, 0 },
			new int[] { 3, 2, 3, 2, 3 },
			new int[] { 1, 0, 1, 0, 1 },
			new int[] { 2, 3, 2, 3, 2 },
			new int[] { 1, 2, 1, 2, 1 },
			new int[] { 2, 1, 2, 1, 2 },
			new int[] { 0, 1, 1, 1, 0 },
			new int[] { 3, 2, 2, 2, 3 },
			new int[] { 1, 0, 0, 0, 1 },
			new int[] { 2, 3, 3, 3, 2 },
			new int[] { 2, 2, 2, 2, 2 },
			new int[] { 2, 1, 1, 1, 2 },
			new int[] { 1, 2, 2, 2, 1 },
			new int[] { 1, 2, 0, 2, 1 },
			new int[] { 2, 1, 3, 1, 2 },
			new int[] { 2, 3, 1, 3, 2 },
			new int[] { 1, 0, 2, 0, 1 },
			new int[] { 0, 0, 0, 1, 0 },
			new int[] { 0, 1, 0, 0, 0 },
			new int[] { 3, 2, 3, 3, 3 },
			new int[] { 3, 3, 3, 2, 3 },
			new int[] { 0, 1, 2, 0, 0 },
			new int[] { 3, 3, 3, 3, 3 },
			new int[] { 3, 2, 1, 3, 3 },
			new int[] { 0, 0, 2, 1, 0 },
			new int[] { 3, 3, 1, 2, 3 },
			new int[] { 1, 0, 1, 2, 1 },
			new int[] { 2, 3, 2, 1, 2 },
			new int[] { 1, 2, 1, 0, 1 },
			new int[] { 2, 1, 2, 3, 2 },
			new int[] { 0, 0, 1, 1, 0 },
			new int[] { 0, 1, 1, 0, 0 },
			new int[] { 3, 3, 2, 2, 3 },
			new int[] { 3, 2, 2, 3, 3 },
			new int[] { 1, 1, 2, 2, 2 },
			new int[] { 2, 2, 1, 1, 1 }
		};

		// Three groups of five strips (plain, gold, stacked 2), each ordered normal, respin,
		// freespin, filter 1, filter 2. PrepMachine uses index 1 for respins and 2 for freespins.
		// The gold strips hold no "bo" entries.
		reelsData =  new string[][] {
			new string[] { // normal
				"08","06","04","bo","07","05",
				"09","08","bo","09","10",
				"10","10","10","03","bo",
				"07","05","06","08","bo",
				"07","09","05","02","bo","06",
				"08","05","03","09","02",
				"05","09","03","08","05","03"
			},
			new string[] { // respin
				"09","04","07","bo","05","06",
				"08","04","03","09","02","10",
				"10","10","10","wi","04","02",
				"08","bo","05","02","08","04",
				"07","bo","07","03","06","bo",
				"04","07","05","08","02"
			},
			new string[] { // freespin
				"07","06","bo","04","09","05",
				"07","06","bo","04",
				"10","10","10","10","bo",
				"02","04","08","03","05",
				"09","07","04","wi","05",
				"07","02","bo","04","03",
				"08","09","05","07","02"
			},
			new string[] { // filter 1
				"08","02","bo","06","07","05",
				"bo","06","02","05",
				"10","10","10","10","bo",
				"08","03","06","bo","07",
				"02","05","09","07","05",
				"09","08","03","04","07",
				"05","02","wi","07"
			},
			new string[] { // filter 2
				"09","03","bo","06","05","08",
				"bo","07","06","04",
				"10","10","10","10",
				"05","bo","04","08","09",
				"05","07","04","bo",
				"06","07","02","08","05",
				"09","04","06","07","03",
				"09","07","04"
			},

			new string[] { // normal gold
				"08","06","04","02","07","05","02",
				"09","08","03","04","02","09",
				"10","10","10","10",
				"03","07","04","05","02",
				"06","04","08","02","07","09","04","02","05","06",
				"08","05","03","09","02","05",
				"09","03","08","05","02"
			},
			new string[] { // respin gold
				"09","04","07","05","06","04","03","06","02",
				"10","10","10","10",
				"wi","04","02","08","06","05","02",
				"07","09","04","06","05","08","07","03","05",
				"06","04","07","05","02","07","09",
				"05","06","05"
			},
			new string[] { // freespin gold
				"07","06","04","09","05","07",
				"06","04",
				"10","10","10","10","02",
				"04","08","03","05","07",
				"04","05","wi","02","07",
				"04","03","08","04","05",
				"07","02","04"
			},
			new string[] { // filter 1 gold
				"08","02","06","07","05","06","02",
				"05",
				"10","10","10","10",
				"08","03","06","wi",
				"07","02","05","09","07",
				"05","09","08","03","04",
				"07","05","02","07"
			},
			new string[] { // filter 2 gold
				"09","03","06","08","05","07",
				"06","04",
				"10","10","10","10",
				"05","04","08","09",
				"05","07","04","06",
				"07","02","08","05","09","04",
				"06","07","03",
				"09","07","04"
			},

			new string[] { // normal stacked 2
				"08","06","04","bo","02","07","05","bo","02",
				"09","08","bo",
				"03","04","02","09",
				"10","10","10","10",
				"03","07","04","05","02","bo","06","04","08","02","07",
				"09","bo","04","02",
				"05","06",
				"08","05","03",
				"09","02","05",
				"09","03","08",
				"05","02"
			},
			new string[] { // respin stacked 2
				"09","04","07","bo","05","06","04","bo",
				"03","06","02",
				"10","10","10","10",
				"04","02","08","06","05","wi","wi","wi","wi",
				"02","07","09","bo","04","06","05","bo","08","07",
				"03","05",
				"06","bo","04",
				"07","05","02","07",
				"09","05",
				"06","05"
			},
			new string[] { // freespin stacked 2
				"07","06","04","bo",
				"09","05","07","bo",
				"06","04",
				"10","10","10","10",
				"02",
				"04","08","03","bo",
				"05","07","04","05","wi","wi","wi","wi",
				"02","07","04","03",
				"08","bo","04",
				"05","07","02",
				"04"
			},
			new string[] { // filter 1 stacked 2
				"08","02","06","bo",
				"07","05","06","bo",
				"02","05",
				"10","10","10","10",
				"08","03","06",
				"wi","wi","wi","wi",
				"07","02","05","bo","09",
				"07",
				"05",
				"09","08","03","bo",
				"04","07","05","02","07"
			},
			new string[] { // filter 2 stacked 2
				"09","03","06","bo",
				"08","05","07","bo",
				"06","04",
				"10","10","10","10",
				"05","04","08","09","bo",
				"05","07","04","06","bo",
				"07","02","08","05",
				"09","04","02","06","07","03",
				"09","07","04"
			}
		};


		// Four values per symbol; "wi" and "bo" get all-zero arrays, so this table pays them
		// nothing.
		payoutData.Add( "02", new int[] { 0, 5, 10, 50 } );
		payoutData.Add( "03", new int[] { 0, 5, 10, 50 } );
		payoutData.Add( "04", new int[] { 0, 5, 15, 50 } );
		payoutData.Add( "05", new int[] { 0, 10, 25, 75 } );
		payoutData.Add( "06", new int[] { 0, 10, 50, 75 } );
		payoutData.Add( "07", new int[] { 0, 10, 50, 75 } );
		payoutData.Add( "08", new int[] { 0, 10, 50, 80 } );
		payoutData.Add( "09", new int[] { 0, 10, 60, 80 } );
		payoutData.Add( "10", new int[] { 5, 20, 75, 100 } );
		payoutData.Add( "wi", new int[4] );
		payoutData.Add( "bo", new int[4] );

		// Optional
		freespinSymbolInfo	= "Trigger Freespins\n* 5 symbols trigger 8 spins\n* each win increases multiplier";
		minigameSymbolInfo	= "no secondary feature";
	}
	#endregion

	#region Scoring
	/// <summary>
	/// Only the strip index for respins and freespins is overridden; other spin types keep what the
	/// base chose. Clearing currentRespinMult only on normal and bonus spins lets it carry through
	/// a chain of respins.
	/// </summary>
	protected override void PrepMachine()
	{
		base.PrepMachine();
		if (spinType == SlotMachine.SpinType.NORMAL || spinType == SlotMachine.SpinType.BONUS)
		{
			currentRespinMult = 1;
		}
		if (spinType == SlotMachine.SpinType.RESPIN)
		{
			currentReelData = 1;
		}
		if (spinType == SlotMachine.SpinType.FREESPIN)
		{
			currentReelData = 2;
		}
	}
	
	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();
		// Only an award of exactly 10 is reduced to 8; any other count passes through.
		if (freespinsGained == 10)
			freespinsGained = 8;
	}

	#endregion

	#region Winning
	// Excite Symbols next to payout
	protected override void SetNearHit()
	{
		// Only the first four reels are checked, and each freespin symbol on them is marked
		// excited. The method returns at the first of these reels that has none, keeping marks
		// already made on earlier reels and adding no anticipation effect.
		for (int i = 0; i < 4; i++)
		{
			bool foundAny = false;
			for (int j = 0; j < numberOfRows; j++)
			{
				if (slotResults[i,j] == SlotMachine.SYMBOL_FREESPIN)
				{
					excitedSymbols[i,j] = foundAny = true;
				}
			}
			if (foundAny == false)
			{
				return;
			}
		}
		// Four reels with the symbol is one short of freespinSymbolsToTrigger (5), so the last
		// reel anticipates and any freespin symbols on it are marked too.
		reelSpinEffects[numberOfReels - 1] = SlotMachine.ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
		for (int i = 0; i < numberOfRows; i++)
		{
			if (slotResults[numberOfReels - 1,i] == SlotMachine.SYMBOL_FREESPIN)
			{
				excitedSymbols[numberOfReels - 1,i] = true;
			}
		}		
	}
	
	protected override void ActuateResults()
	{
		base.ActuateResults();
		// A new freespin round starts at x1 instead of inheriting the previous round's value.
		if (freespinFeatureTriggered)
		{
			currentFreespinMult = 1;
		}
	}
	
	protected override void SetMultiplier()
	{
		base.SetMultiplier(); 
		// Respins and freespins replace the base multiplier with their running value; other spin
		// types keep the base value.
		if (spinType == SlotMachine.SpinType.RESPIN)
		{
			creditWinningsMult = (decimal) currentRespinMult;
		}
		if (spinType == SlotMachine.SpinType.FREESPIN)
		{
			creditWinningsMult = (decimal) currentFreespinMult;
		}
	}

	protected override void SetFinalPayout()
	{
		base.SetFinalPayout();		
		if (finalCreditPayout > 0)
		{
			// A paying spin outside freespins that did not trigger freespins earns a respin at the
			// same bet. The checks run from 3 down to 1 so each call moves one step: 1 to 2, 2 to
			// 3, 3 to 5, and 5 stays 5. In ascending order, 1 would jump straight to 5.
			if (spinType == SlotMachine.SpinType.NORMAL || spinType == SlotMachine.SpinType.BONUS || spinType == SlotMachine.SpinType.RESPIN)
			{
				if (freespinFeatureTriggered == false)
				{
					InsertToken(SlotMachine.SpinType.RESPIN, spinBetLevel);
					if (currentRespinMult == 3)
					{ currentRespinMult = 5; }
					if (currentRespinMult == 2)
					{ currentRespinMult = 3; }
					if (currentRespinMult == 1)
					{ currentRespinMult = 2; }
				}
			}
		}
		// Same top-down order, so each paying freespin adds one step; the value stops at 5.
		if (finalCreditPayout > 0 && spinType == SlotMachine.SpinType.FREESPIN)
		{
			if (currentFreespinMult == 4)
			{ currentFreespinMult = 5; }
			if (currentFreespinMult == 3)
			{ currentFreespinMult = 4; }
			if (currentFreespinMult == 2)
			{ currentFreespinMult = 3; }
			if (currentFreespinMult == 1)
			{ currentFreespinMult = 2; }
		}
	}
	#endregion
	
	#region Free Spins
	public override void AddFreespinScatter()
	{
		if (spinType == SlotMachine.SpinType.FREESPIN)
		{
			return;
		}
		
		// Each of the first freespinSymbolsToTrigger reels (all five here) without a freespin
		// symbol gets one on a random row. Afterwards every one of those reels shows at least one.
		for (int i = 0; i < freespinSymbolsToTrigger; i++)
		{
			int j = 0;
			while (j < numberOfRows && slotResults[i,j] != SlotMachine.SYMBOL_FREESPIN)
			{
				j++;
			}
			if (j == numberOfRows)
			{
				SetSymbol(i, RandomSet.singleInRange(0, numberOfRows-1), SlotMachine.SYMBOL_FREESPIN);
			}
		}
	}
	
	public override void RetryFreespins()
	{
		// Only one retry: it takes back the round's credits, resets the total and multiplier, and
		// queues startingFreespinCount freespins at the current bet.
		if (freespinRetryCount > 0) { return; }
		freespinRetryCount++;
		PlayerScore.Instance.RemoveCredits(totalFreespinPayout);
		totalFreespinPayout = 0;
		currentFreespinMult = 1;
		InsertToken(SlotMachine.SpinType.FREESPIN, spinBetLevel, startingFreespinCount);
	}
	#endregion
}
