/*
 * Configures and runs a five-reel, three-row slot machine. The base game pays only along the
 * middle row of the three centre reels, and cells marked frozen are handed to the base class as
 * locked. Frozen state lives in frozenSymbols across spins: PrepMachine copies it into
 * symbolsLocked before each spin, ActuateResults melts cells when freespin symbols land in the
 * centre row, and once no cell is frozen seven free spins are awarded. TallyLines uses
 * GetShortLineValue with payoutData in the base game and GetLineValue with payoutDataFreespins in
 * free spins. InitMachineData must run before any spin, since it allocates the grids and calls
 * ResetFreeze.
 */
using UnityEngine;
using System.Collections.Generic;


// Melty Reels Slot Machine
//	Parent:
//		SlotMachine
public class MeltyReelsSlotMachine : SlotMachine
{
	//-------------
	// Constructors
	//-------------
	protected RandomSet rollerA = new RandomSet();
	/// <summary>
	/// Together with rollerA above, these sets hold cell indices encoded as row * numberOfReels +
	/// reel, decoded by FreezeSymbol. A covers reels 0 and 1, B the top and bottom of reel 2, and C
	/// reels 3 and 4. The centre-row cells of reels 1 to 3 appear in none of them, because
	/// ResetFreeze never freezes those cells.
	/// </summary>
	protected RandomSet rollerB = new RandomSet();
	protected RandomSet rollerC = new RandomSet();
	public MeltyReelsSlotMachine() : base()
	{
	}


	//--------------
	// Initialization
	//--------------
	protected override void InitMachineData()
	{
		//-----------------
		// General Settings
		//-----------------
		type = SlotMachine.MachineType.MeltyReels;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false; 										// machine does not payout based by ways
		hitrateAvg = 0.4329m;									// average hitrate
		freespinSymbolsToTrigger = 3;							// number of freespin symbols required to trigger bonus game
		freespinHitrate = 74.14m; 								// percentage of spins that will trigger the Freespin feature
		freespinRTP = 0.1897m;									// contribution to payout % by the freespin feature

		minigameSymbolsToTrigger = 3; 							// number of minigame symbols required to trigger bonus game
		minigameHitrate = 87.79m; 								// percentage of spins that will trigger the minigame feature
		minigameRTP = 0.2454m;									// contribution to payout % by the minigame feature
		

		//--------------
		// Payout Lines - this data contains the different betlines that can be used for payouts
		//--------------
		lineStrings = new int[][] {
			new int[5] {1, 1, 1, 1, 1},									// 1
			new int[5] {0, 0, 0, 0, 0},									// 2
			new int[5] {2, 2, 2, 2, 2},									// 3
			new int[5] {0, 1, 2, 1, 0},									// 4
			new int[5] {2, 1, 0, 1, 2}									// 5
		};


		//--------------------
		// reel data - this data if for the reels structure on the machine
		//--------------------
		reelsData = new string[][] {
			new string[5] {"02", "02", "02", "02", "02"},
			new string[19] {"10", "bo", "05", "06", "03", "08", "04", "06", "03", "08", "02", "09", "07", "04", "03", "bo", "05", "08", "06"},
			new string[23] {"10", "07", "bo", "05", "08", "06", "04", "03", "07", "bo", "02", "09", "07", "05", "bo", "03", "06", "07", "04", "03", "09", "08", "05"},
			new string[24] {"06", "04", "bo", "10", "06", "03", "05", "06", "07", "05", "06", "bo", "03", "09", "08", "05", "06", "03", "07", "08", "04", "08", "09", "02"},
			new string[5] {"02", "02", "02", "02", "02"},
			new string[24] {"02", "10", "05", "02", "09", "04", "07", "02", "06", "03", "05", "09", "02", "10", "03", "08", "05", "09", "02", "04", "06", "05", "03", "08"},
			new string[34] {"10", "07", "04", "08", "06", "04", "wi", "07", "05", "09", "04", "06", "09", "wi", "05", "08", "04", "05", "07", "04", "09", "06", "04", "03", "07", "09", "08", "04", "02", "06", "03", "08", "02", "03"},
			new string[29] {"06", "04", "10", "05", "03", "07", "10", "05", "wi", "07", "02", "06", "09", "02", "07", "04", "06", "08", "05", "02", "07", "02", "03", "05", "09", "03", "07", "08", "02"},
			new string[38] {"04", "10", "09", "03", "wi", "02", "08", "07", "09", "04", "07", "03", "06", "05", "08", "wi", "06", "04", "07", "10", "04", "05", "08", "10", "05", "02", "08", "07", "03", "08", "02", "03", "06", "09", "04", "07", "03", "08"},
			new string[19] {"10", "09", "02", "09", "06", "02", "09", "05", "04", "10", "04", "07", "03", "02", "07", "05", "04", "08", "05"}
		};
			
		
		//------------
		// payout data - this data dictates what the payouts are depending on the lands
		//------------
		payoutData.Add("02", new int[3] {1, 3, 5});
		// Each row has one column per matching centre reel. Every symbol other than "02" pays only
		// when all three centre reels match, and the wild and bonus entries pay nothing.
		payoutData.Add("03", new int[3] {0, 0, 10});
		payoutData.Add("04", new int[3] {0, 0, 15});
		payoutData.Add("05", new int[3] {0, 0, 20});
		payoutData.Add("06", new int[3] {0, 0, 25});
		payoutData.Add("07", new int[3] {0, 0, 30});
		payoutData.Add("08", new int[3] {0, 0, 40});
		payoutData.Add("09", new int[3] {0, 0, 100});
		payoutData.Add("10", new int[3] {0, 0, 2000});
		payoutData.Add("wi", new int[3] {0, 0, 0});
		payoutData.Add("bo", new int[3] {0, 0, 0});


		// Columns here are indexed by the number of matching reels minus two, covering runs of two
		// to five reels.
		payoutDataFreespins = new Dictionary<string, int[]>();
		payoutDataFreespins.Add("02", new int[4] {2, 5, 10, 50});
		payoutDataFreespins.Add("03", new int[4] {2, 5, 10, 50});
		payoutDataFreespins.Add("04", new int[4] {0, 10, 20, 75});
		payoutDataFreespins.Add("05", new int[4] {0, 10, 20, 75});
		payoutDataFreespins.Add("06", new int[4] {0, 10, 35, 100});
		payoutDataFreespins.Add("07", new int[4] {0, 15, 50, 150});
		payoutDataFreespins.Add("08", new int[4] {0, 15, 50, 200});
		payoutDataFreespins.Add("09", new int[4] {5, 20, 65, 350});
		payoutDataFreespins.Add("10", new int[4] {5, 30, 100, 5000});
		payoutDataFreespins.Add("wi", new int[4] {0, 0, 0, 0});
		payoutDataFreespins.Add("bo", new int[4] {0, 0, 0, 0});


		freespinSymbolInfo = "Trigger Freespins\n* unfreeze all = 7 free spins\n* switch to 3x5 reels";
		minigameSymbolInfo = "no feature";

		// Both grids must exist before ResetFreeze below writes to frozenSymbols.
		frozenSymbols = new bool[numberOfReels, numberOfRows];
		meltedSymbols = new bool[numberOfReels, numberOfRows];

		// In FreezeSymbol, index 0 decodes to reel 0, row 0, and index 11 decodes to reel 1, row
		// 2.
		rollerA.add(0, 1); // A
		rollerA.add(1, 1); // A
		rollerA.add(5, 1); // A
		rollerA.add(10, 1); // A
		rollerA.add(11, 1); // A
		rollerB.add(2, 1); // B
		rollerB.add(12, 1); // B
		rollerC.add(3, 1); // C
		rollerC.add(4, 1); // C
		rollerC.add(9, 1); // C
		rollerC.add(13, 1); // C
		rollerC.add(14, 1); // C

		// Starts the machine with every cell frozen except the centre row of reels 1 to 3.
		ResetFreeze();
	}

	public Dictionary<string, int[]> payoutDataFreespins {
		get; protected set;
	}

	/// <summary>
	/// Persists between spins; in this class, only ResetFreeze sets cells to frozen and only
	/// FreezeSymbol clears them.
	/// </summary>
	public bool[,] frozenSymbols {
		get; protected set;
	}

	/// <summary>
	/// Marks only the cells melted during the current spin, because PrepMachine clears it before
	/// each spin.
	/// </summary>
	public bool[,] meltedSymbols {
		get; protected set;
	}

	public override decimal betBaseMult {
		get { return 1m; }
	}


	// ------------
	// Spin Methods
	// ------------
	protected override void PrepMachine()
	{
		base.PrepMachine();

		// Clears the previous spin's melt flags.
		for(int reel = 0; reel < numberOfReels; reel++) {
			for(int row = 0; row < numberOfRows; row++) {
				meltedSymbols[reel, row] = false;
			}
		}
			
		// Free spins unlock the outer reels and set currentReelData to 1. Other spins keep reels 0
		// and 4 locked.
		if(spinType == SpinType.FREESPIN) {
			reelsLocked[0] = reelsLocked[numberOfReels - 1] = false;
			currentReelData = 1;
		} else {
			reelsLocked[0] = reelsLocked[numberOfReels - 1] = true;
		}

		// Each frozen cell is passed on as a locked cell. The copy is made every spin because
		// ActuateResults can change frozenSymbols.
		for(int reel = 0; reel < numberOfReels; reel++) {
			for(int row = 0; row < numberOfRows; row++) {
				symbolsLocked[reel, row] = frozenSymbols[reel, row];
			}
		}
	}

	protected override void TallyLines() {
		fullWinningLines.Clear();
		if(spinType == SpinType.FREESPIN) {
			for(int i = 0; i < numberOfLines; i++) {
				lineCreditValues[i] = (i < spinLineLevel) ? GetLineValue(lineStrings[i], lineWinningSymbols[i]) : 0m;
			}
		} else {
			lineCreditValues[0] = GetShortLineValue(lineStrings[0], lineWinningSymbols[0]);
			for(int i = 1; i < numberOfLines; i++) {
				lineCreditValues[i] = 0m;
			}
		}
	}
		
	protected override decimal GetLineValue(int[] line, int[] winningSymbols) {
		decimal lineWinValue = 0m;
		// Walks left to right from reel 0 and stops at a non-line symbol or a mismatch. Wilds
		// extend the run and are counted, the first non-wild sets the symbol, and symbols of one
		// family collapse to the family symbol.
		string curSymbol = slotResults[0, line[0]];
		for(int i = 0; i < numberOfReels; i++) {
			winningSymbols[i] =  -1;
		}
		if(!IsLineSymbol(curSymbol) && !IsWild(curSymbol)) {
			return 0m; // first symbol has to be a valid line symbol
		}

		int startInd = 1;
		int wildCount = 0;
		if(IsWild(curSymbol)) {
			curSymbol = SYMBOL_WILD;
			wildCount++;
		}
		for(; startInd < numberOfReels; startInd++) {
			string nextSym = slotResults[startInd, line[startInd]];
			if(!IsLineSymbol(nextSym) && !IsWild(nextSym)) {
				break; // found an invalid land
			} else if(IsWild(nextSym)) {
				wildCount++;
			} else if(nextSym == curSymbol || IsWild(curSymbol)) {
				curSymbol = nextSym;
			} else if(symbolFamilies[nextSym] == symbolFamilies[curSymbol]) {
				curSymbol = symbolFamilies[curSymbol];
			}else {
				break; // Found two valid results that do not match, break out
			}
		}

		// determine win
		if(startInd > 1) {
			// startInd now holds the number of matching reels. For a run of at least two, the key
			// is the symbol plus one wild suffix per wild, falling back to the plain symbol. The
			// payout comes from column startInd - 2, so three "10" pay
			// payoutDataFreespins["10"][1] = 30 times spinBetLevel.
			string key = curSymbol;
			for(int i = 0; i < wildCount; i++) {
				key += SYMBOL_WILD;
			}	
			if(!payoutDataFreespins.ContainsKey(key)) {
				key = curSymbol;
			}
			lineWinValue = payoutDataFreespins[key][startInd - 2] * spinBetLevel; // initial value
		}

		// update info
		if(lineWinValue > 0m) {
			for(int i = 0; i < startInd; i++) {
				slotWinningSymbols[i, line[i]] = true; // mark winning symbols
				winningSymbols[i] = line[i];
			}
			if(startInd == numberOfReels) {
				// Lines are matched by reference, which works because TallyLines passes the arrays
				// taken from lineStrings itself.
				for(int i = 0; i < lineStrings.Length; i++) {
					if(lineStrings[i] == line) {
						fullWinningLines.Add(i);
					}
				}
			}
		}

		return lineWinValue;
	}

	protected decimal GetShortLineValue(int[] line, int[] winningSymbols) {
		decimal lineWinValue = 0m;
		// Runs the same walk as GetLineValue but only over reels 1 to 3. startInd counts matching
		// reels starting at reel 1, stops at 3, and reads reel startInd + 1 on each step.
		string curSymbol = slotResults[1, line[1]];
		for(int i = 0; i < numberOfReels; i++) {
			winningSymbols[i] =  -1;
		}
		if(!IsLineSymbol(curSymbol) && !IsWild(curSymbol)) {
			return 0m; // first symbol has to be a valid line symbol
		}

		int startInd = 1;
		int wildCount = 0;
		if(IsWild(curSymbol)) {
			curSymbol = SYMBOL_WILD;
			wildCount++;
		}
		for(; startInd < numberOfReels - 2; startInd++) {
			string nextSym = slotResults[startInd + 1, line[startInd + 1]];
			if(!IsLineSymbol(nextSym) && !IsWild(nextSym)) {
				break; // found an invalid land
			} else if(IsWild(nextSym)) {
				wildCount++;
			} else if(nextSym == curSymbol || IsWild(curSymbol)) {
				curSymbol = nextSym;
			} else if(symbolFamilies[nextSym] == symbolFamilies[curSymbol]) {
				curSymbol = symbolFamilies[curSymbol];
			}else {
				break; // Found two valid results that do not match, break out
			}
		}

		string key2 = curSymbol;
		for(int i = 0; i < wildCount; i++) {
			key2 += SYMBOL_WILD;
		}	
		if(!payoutData.ContainsKey(key2)) {
			key2 = curSymbol;
		}
		// No minimum run is required here. Column startInd - 1 maps one, two or three matching
		// reels to the payoutData entries, so a lone "02" on reel 1 still pays 1 times
		// spinBetLevel.
		lineWinValue = payoutData[key2][startInd - 1] * spinBetLevel; // initial value

		// update info
		if(lineWinValue > 0m) {
			// Marks cells on reels 1 through startInd, offset by one because counting began at
			// reel 1.
			for(int i = 1; i < startInd + 1; i++) {
				slotWinningSymbols[i, line[i]] = true; // mark winning symbols
				winningSymbols[i] = line[i];
			}
			if(startInd == numberOfReels) {
				for(int i = 0; i < lineStrings.Length; i++) {
					if(lineStrings[i] == line) {
						fullWinningLines.Add(i);
					}
				}
			}
		}

		return lineWinValue;
	}

	// ---------
	// Payout
	// ---------
	protected override void TallyFreespinFeature()
	{
		// Only resets the counters and marks each freespin symbol as a scatter winner. Whether the
		// feature triggers is decided in ActuateResults from the frozen grid.
		freespinsGained = 0;
		freespinHitCreditValue = 0;
		freespinFeatureTriggered = false;

		for(int reel = 0; reel < numberOfReels; reel++) {
			for(int row = 0; row < numberOfRows; row++) {
				if(slotResults[reel, row] == SYMBOL_FREESPIN) {
					scatterWinningSymbols[reel, row] = slotWinningSymbols[reel, row] = true;
				}
			}
		}
	}
		

	protected override void ActuateResults()
	{
		if(spinType == SpinType.NORMAL || spinType == SpinType.BONUS) {
			// A freespin symbol on the centre cell of reel 1, 2 or 3 melts one cell drawn from
			// rollerA, rollerB or rollerC respectively. A roller with no entries is skipped.
			if(slotResults[1,1] == SYMBOL_FREESPIN && rollerA.count() > 0) {
				FreezeSymbol(rollerA.roll(false));
			}
			if(slotResults[2,1] == SYMBOL_FREESPIN && rollerB.count() > 0) {
				FreezeSymbol(rollerB.roll(false));
			}
			if(slotResults[3,1] == SYMBOL_FREESPIN && rollerC.count() > 0) {
				FreezeSymbol(rollerC.roll(false));
			}
			// The feature triggers only when no cell is still frozen after this spin's melts, and
			// it then awards 7 free spins.
			freespinFeatureTriggered = true;
			for(int reel = 0; reel < numberOfReels; reel++) {
				for(int row = 0; row < numberOfRows; row++) {
					if(frozenSymbols[reel, row] == true) {
						freespinFeatureTriggered = false;
					}
				}
			}
			if(freespinFeatureTriggered) {
				freespinsGained = 7;
			}
		} else if(spinType == SpinType.FREESPIN) {
			// During free spins, a NextToken value of 0 after the int cast refreezes the board and
			// resets the rollers.
			if((int) NextToken() == 0) {
				ResetFreeze();
			}
		}
		// The base call comes last, after freespinFeatureTriggered and freespinsGained have been
		// set for this spin.
		base.ActuateResults();
	}

	/// <summary>
	/// Resets the rollers, freezes every cell, then unfreezes the centre row of reels 1 to 3, which
	/// no roller can melt.
	/// </summary>
	private void ResetFreeze() {
		rollerA.reset();
		rollerB.reset();
		rollerC.reset();
		for(int reel = 0; reel < numberOfReels; reel++) {
			for(int row = 0; row < numberOfRows; row++) {
				frozenSymbols[reel, row] = true;
			}
		}
		frozenSymbols[1,1] = frozenSymbols[2,1] = frozenSymbols[3,1] = false;
	}

	private void FreezeSymbol(int i) {
		// The index is row * numberOfReels + reel, so the variable named reel holds the row and
		// row holds the reel. For example, 12 gives frozenSymbols[2, 2], the bottom of reel 2.
		int reel = i / numberOfReels;
		int row = i % numberOfReels;
		frozenSymbols[row, reel] = false;
		meltedSymbols[row, reel] = true;
	}

	public override void AddFreespinScatter() {
		if(spinType == SpinType.FREESPIN) {
			return; // cannot upgrade in freespins
		}
		// Places a freespin symbol on the centre cell of reels 1 to 3, the cells that
		// ActuateResults checks for melting.
		for(int i = 1; i < 4; i++) {
			SetSymbol(i, 1, SYMBOL_FREESPIN);
		}
	}

	public override void AddMinigameScatter() {
		// no minigame
	}
}
