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
		int num = RandomSet.singleInRange(1, weightsTotal);
		short[] array = stopWeights[currentReelData];
		int i;
		for (i = 0; num > array[i]; num -= array[i], i++)
		{
		}
		// The code packs stops as stops[0]*500 + stops[1]*20 + stops[2]; for example, 1234 gives
		// 2, then the remainder 234 gives 11 and 14.
		stops[0] = i / 500;
		i -= stops[0] * 20 * 25;
		int[] array2 = stops;
		int num2 = 2;
		int num3;
		stops[1] = (num3 = i / 20);
		array2[num2] = i - num3 * 20;
		for (int j = 0; j < numberOfReels; j++)
		{
			string[] array3 = reelsData[j + currentReelData * numberOfReels];
			for (int k = 0; k < numberOfRows; k++)
			{
				// Row k shows the strip entry k places past the stop, wrapping around the end of
				// the strip.
				slotResults[j, k] = array3[(k + stops[j]) % array3.Length];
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
		decimal d = 0m;
		string text = slotResults[0, line[0]];
		for (int i = 0; i < numberOfReels; i++)
		{
			winningSymbols[i] = -1;
		}
		if (!IsLineSymbol(text) && !IsWild(text))
		{
			return 0m;
		}
		int j = 1;
		int num = 0;
		if (IsWild(text))
		{
			text = SlotMachine.SYMBOL_WILD;
			num++;
		}
		for (; j < numberOfReels; j++)
		{
			string text2 = slotResults[j, line[j]];
			if (!IsLineSymbol(text2) && !IsWild(text2))
			{
				break;
			}
			if (IsWild(text2))
			{
				num++;
			}
			else if (text2 == text || IsWild(text))
			{
				text = text2;
			}
			else
			{
				// Two different symbols of the same family keep the run going and switch text to
				// the family name, so the payout is looked up under that key.
				if (!(symbolFamilies[text2] == symbolFamilies[text]))
				{
					break;
				}
				text = symbolFamilies[text];
			}
		}
		if (j > 1)
		{
			// The key is the symbol with one wild code appended per wild in the run, falling back
			// to the plain symbol when that key is absent. The run length j selects payout entry j
			// - 1.
			string text3 = text;
			for (int k = 0; k < num; k++)
			{
				text3 += SlotMachine.SYMBOL_WILD;
			}
			if (!payoutData.ContainsKey(text3))
			{
				text3 = text;
			}
			d = payoutData[text3][j - 1] * spinBetLevel;
		}
		if (d > 0m)
		{
			for (int l = 0; l < j; l++)
			{
				slotWinningSymbols[l, line[l]] = true;
				winningSymbols[l] = line[l];
			}
		}
		if (d > 0m)
		{
			return d;
		}
		j = 0;
		num = 0;
		for (int m = 0; m < numberOfReels; m++)
		{
			string text4 = slotResults[m, line[m]];
			if (IsWild(text4))
			{
				num++;
				j++;
			}
			else if (text4 == floatingSymbol)
			{
				j++;
			}
		}
		if (j > 0)
		{
			string text5 = floatingSymbol;
			for (int n = 0; n < num; n++)
			{
				text5 += SlotMachine.SYMBOL_WILD;
			}
			if (!payoutData.ContainsKey(text5))
			{
				text5 = floatingSymbol;
			}
			d = payoutData[text5][j - 1] * spinBetLevel;
		}
		if (d > 0m)
		{
			for (int num2 = 0; num2 < numberOfReels; num2++)
			{
				if (slotResults[num2, line[num2]] == floatingSymbol || IsWild(slotResults[num2, line[num2]]))
				{
					slotWinningSymbols[num2, line[num2]] = true;
					winningSymbols[num2] = line[num2];
				}
			}
		}
		return d;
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
