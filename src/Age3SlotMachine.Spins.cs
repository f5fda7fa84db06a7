public partial class Age3SlotMachine : SlotMachine
{
	public override decimal betBaseMult
	{
		get
		{
			return 50m;
		}
	}

	protected override decimal scatterPayoutMult
	{
		get
		{
			return 1m;
		}
	}

	protected override void PrepMachine()
	{
		base.PrepMachine();
		if (spinType == SpinType.FREESPIN)
		{
			currentReelData = 3;
		}
	}

	protected override void SetSlotResults()
	{
		numRubySymbols = (numWildSymbols = (numMinigameSymbols = (numFreespinSymbols = (numScatterSymbols = 0))));
		// Weighted pick: each weight is subtracted until the remaining draw fits, so i ends on the
		// code whose weight range holds the draw. For example, weights 3, 5 and a draw of 6 give i
		// = 1.
		int draw = RandomSet.singleInRange(1, weightsTotal);
		short[] weights = stopWeights[currentReelData];
		int i;
		for (i = 0; draw > weights[i]; draw -= weights[i], i++)
		{
		}
		// The code packs stops as stops[0]*500 + stops[1]*20 + stops[2]; for example, 1234 gives
		// 2, then the remainder 234 gives 11 and 14.
		stops[0] = i / 500;
		i -= stops[0] * 20 * 25;
		stops[1] = i / 20;
		stops[2] = i - stops[1] * 20;
		for (int j = 0; j < numberOfReels; j++)
		{
			string[] strip = reelsData[j + currentReelData * numberOfReels];
			for (int k = 0; k < numberOfRows; k++)
			{
				// Row k shows the strip entry k places past the stop, wrapping around the end of
				// the strip.
				slotResults[j, k] = strip[(k + stops[j]) % strip.Length];
				if (slotResults[j, k] == SlotMachine.SYMBOL_SCATTER)
				{
					numScatterSymbols++;
				}
				if (slotResults[j, k] == SlotMachine.SYMBOL_FREESPIN)
				{
					numFreespinSymbols++;
				}
				if (slotResults[j, k] == SlotMachine.SYMBOL_MINIGAME)
				{
					numMinigameSymbols++;
				}
				if (slotResults[j, k] == SlotMachine.SYMBOL_WILD)
				{
					numWildSymbols++;
				}
				if (slotResults[j, k] == SlotMachine.SYMBOL_XP)
				{
					numRubySymbols++;
				}
				// Highlight flags are reset on every spin so that earlier wins do not carry over.
				slotWinningSymbols[j, k] = false;
				scatterWinningSymbols[j, k] = false;
				excitedSymbols[j, k] = false;
			}
			reelSpinEffects[j] = SlotMachine.ReelSpinEffect.NORMAL;
		}
	}

	/// <summary>
	/// Scores a line in two passes: first a left-to-right run from reel 0, then, only when that run
	/// pays nothing, a count of floating symbols and wilds anywhere on the line.
	/// </summary>
	protected override decimal GetLineValue(int[] line, int[] winningSymbols)
	{
		decimal lineValue = 0m;
		string symbol = slotResults[0, line[0]];
		for (int i = 0; i < numberOfReels; i++)
		{
			winningSymbols[i] = -1;
		}
		if (!IsLineSymbol(symbol) && !IsWild(symbol))
		{
			return 0m;
		}
		int j = 1;
		int wildCount = 0;
		if (IsWild(symbol))
		{
			symbol = SlotMachine.SYMBOL_WILD;
			wildCount++;
		}
		for (; j < numberOfReels; j++)
		{
			string reelSymbol = slotResults[j, line[j]];
			if (!IsLineSymbol(reelSymbol) && !IsWild(reelSymbol))
			{
				break;
			}
			if (IsWild(reelSymbol))
			{
				wildCount++;
			}
			else if (reelSymbol == symbol || IsWild(symbol))
			{
				symbol = reelSymbol;
			}
			else
			{
				// Two different symbols of the same family keep the run going and switch symbol to
				// the family name, so the payout is looked up under that key.
				if (!(symbolFamilies[reelSymbol] == symbolFamilies[symbol]))
				{
					break;
				}
				symbol = symbolFamilies[symbol];
			}
		}
		if (j > 1)
		{
			// The key is the symbol with one wild code appended per wild in the run, falling back
			// to the plain symbol when that key is absent. The run length j selects payout entry j
			// - 1.
			string payoutKey = symbol;
			for (int k = 0; k < wildCount; k++)
			{
				payoutKey += SlotMachine.SYMBOL_WILD;
			}
			if (!payoutData.ContainsKey(payoutKey))
			{
				payoutKey = symbol;
			}
			lineValue = payoutData[payoutKey][j - 1] * spinBetLevel;
		}
		if (lineValue > 0m)
		{
			for (int l = 0; l < j; l++)
			{
				slotWinningSymbols[l, line[l]] = true;
				winningSymbols[l] = line[l];
			}
		}
		if (lineValue > 0m)
		{
			return lineValue;
		}
		j = 0;
		wildCount = 0;
		for (int m = 0; m < numberOfReels; m++)
		{
			string reelSymbol = slotResults[m, line[m]];
			if (IsWild(reelSymbol))
			{
				wildCount++;
				j++;
			}
			else if (reelSymbol == floatingSymbol)
			{
				j++;
			}
		}
		if (j > 0)
		{
			string payoutKey = floatingSymbol;
			for (int n = 0; n < wildCount; n++)
			{
				payoutKey += SlotMachine.SYMBOL_WILD;
			}
			if (!payoutData.ContainsKey(payoutKey))
			{
				payoutKey = floatingSymbol;
			}
			lineValue = payoutData[payoutKey][j - 1] * spinBetLevel;
		}
		if (lineValue > 0m)
		{
			for (int reel = 0; reel < numberOfReels; reel++)
			{
				if (slotResults[reel, line[reel]] == floatingSymbol || IsWild(slotResults[reel, line[reel]]))
				{
					slotWinningSymbols[reel, line[reel]] = true;
					winningSymbols[reel] = line[reel];
				}
			}
		}
		return lineValue;
	}

	public override void AddFreespinScatter()
	{
		if (spinType == SpinType.FREESPIN)
		{
			return;
		}
		// Walks the reels from left to right and puts a free-spin symbol on a random row of each
		// reel that has none, while the count is still below the trigger.
		for (int i = 0; i < numberOfReels && numFreespinSymbols < freespinSymbolsToTrigger; i++)
		{
			int j = 0;
			while (j < numberOfRows && slotResults[i, j] != SlotMachine.SYMBOL_FREESPIN)
			{
				j++;
			}
			if (j == numberOfRows)
			{
				SetSymbol(i, RandomSet.singleInRange(0, numberOfRows - 1), SlotMachine.SYMBOL_FREESPIN);
			}
		}
	}

	public override void AddMinigameScatter()
	{
	}
}
