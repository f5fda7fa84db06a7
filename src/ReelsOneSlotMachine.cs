/// <summary>
/// ReelsOne: five reels of three rows paying on twenty lines. Three free-spin symbols give ten
/// free spins and three minigame symbols start the level's minigame. During free spins each
/// free-spin symbol fills one star of the bonus-star bar (BonusStarsBar) instead of retriggering;
/// a full bar gives more free spins and empties again.
/// </summary>
public class ReelsOneSlotMachine : SlotMachine
{
	/// <summary>Stars filled in the bonus-star bar during the current free spins.</summary>
	public int accumulatedFreespinSymbols { get; protected set; }

	/// <summary>
	/// Stars that fill the bonus-star bar. ActuateResults subtracts this many each time the count
	/// reaches it, so any leftover stars carry into the next bar.
	/// </summary>
	protected int bonusStarsForFreespins = 5;
	/// <summary>
	/// Free spins that a full bar awards. ActuateResults assigns this to freespinsGained, replacing
	/// the value there instead of adding to it.
	/// </summary>
	protected int freespinsForBonusStars = 5;

	public ReelsOneSlotMachine()
	{
	}

	protected override void InitMachineData()
	{
		type = MachineType.ReelsOne;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3754M;

		freespinSymbolsToTrigger = 3;
		freespinHitrate = 90.43M;
		freespinRTP = 0.1042M;
		minigameSymbolsToTrigger = 3;
		minigameHitrate = 85.33M;
		minigameRTP = 0.1271M;

		// Twenty lines, each giving one row index from 0 to numberOfRows - 1 for each of the five
		// reels.
		lineStrings = new int[][]
		{
			new int[] {1, 1, 1, 1, 1},
			new int[] {0, 0, 0, 0, 0},
			new int[] {2, 2, 2, 2, 2},
			new int[] {0, 1, 2, 1, 0},
			new int[] {2, 1, 0, 1, 2},
			new int[] {0, 0, 1, 2, 2},
			new int[] {2, 2, 1, 0, 0},
			new int[] {1, 0, 0, 0, 1},
			new int[] {1, 2, 2, 2, 1},
			new int[] {0, 1, 1, 1, 0},
			new int[] {2, 1, 1, 1, 2},
			new int[] {1, 0, 1, 2, 1},
			new int[] {1, 2, 1, 0, 1},
			new int[] {0, 1, 0, 1, 0},
			new int[] {2, 1, 2, 1, 2},
			new int[] {1, 1, 0, 1, 1},
			new int[] {1, 1, 2, 1, 1},
			new int[] {0, 0, 2, 0, 0},
			new int[] {2, 2, 0, 2, 2},
			new int[] {0, 2, 0, 2, 0}
		};

		// One strip per reel, each forty codes long.
		reelsData = new string[][]
		{
			new string[] {
				"03", "04", "02", "03", "07", "09", "04", "07", "08", "bo", "02", "03", "07", "09", "03",
				"08", "01", "04", "02", "07", "06", "mg", "02", "04", "04", "03", "06", "09", "02", "04",
				"02", "04", "02", "02", "05", "10", "08", "04", "02", "04"
			},
			new string[] {
				"02", "03", "wi", "04", "01", "09", "07", "01", "01", "02", "09", "08", "02", "03", "10",
				"01", "bo", "03", "03", "05", "02", "06", "03", "wi", "02", "07", "01", "mg", "07", "01",
				"05", "01", "01", "02", "02", "03", "09", "09", "04", "06"
			},
			new string[] {
				"04", "wi", "07", "10", "01", "mg", "03", "04", "08", "05", "wi", "07", "06", "09", "04",
				"01", "03", "02", "02", "07", "08", "04", "03", "03", "09", "01", "01", "05", "02", "03",
				"09", "04", "02", "04", "07", "05", "07", "bo", "03", "06"
			},
			new string[] {
				"02", "10", "03", "05", "02", "05", "04", "06", "wi", "02", "03", "wi", "02", "03", "06",
				"03", "01", "05", "04", "01", "02", "08", "07", "08", "02", "mg", "06", "05", "06", "01",
				"03", "03", "03", "02", "bo", "08", "02", "05", "04", "06"
			},
			new string[] {
				"04", "09", "03", "07", "08", "bo", "09", "04", "01", "02", "02", "06", "01", "02", "01",
				"05", "01", "07", "04", "02", "03", "04", "05", "02", "03", "02", "03", "06", "09", "04",
				"02", "03", "04", "04", "01", "02", "04", "09", "mg", "01"
			}
		};

		payoutData.Add("01", new int[] {0, 15, 30, 140});
		payoutData.Add("02", new int[] {0, 15, 30, 140});
		payoutData.Add("03", new int[] {0, 15, 45, 170});
		payoutData.Add("04", new int[] {0, 15, 45, 170});
		payoutData.Add("05", new int[] {0, 30, 60, 220});
		payoutData.Add("06", new int[] {0, 30, 70, 290});
		payoutData.Add("07", new int[] {0, 45, 120, 430});
		payoutData.Add("08", new int[] {0, 60, 140, 580});
		payoutData.Add("09", new int[] {6, 70, 220, 860});
		payoutData.Add("10", new int[] {15, 120, 290, 1440});
		payoutData.Add("wi", new int[] {0, 0, 0, 0});
		payoutData.Add("bo", new int[] {0, 6, 15, 60});
		payoutData.Add("mg", new int[] {0, 6, 15, 60});

		stairwayData = new int[][]
		{
			new int[] {1, 2, 3, 5},
			new int[] {0, 2, 4, 5},
			new int[] {0, 3, 5, 7},
			new int[] {0, 0, 4, 5},
			new int[] {0, 0, 0, 12},
			new int[] {0, 0, 0, 25}
		};

		freespinSymbolInfo = "Trigger Freespins\n* 3 symbols trigger 10 spins\n* 5 symbols in free spins fill the star bar: +5 spins";
		minigameSymbolInfo = "Trigger Minigame\n* 3 symbols";
	}

	protected override void TallyFreespinFeature()
	{
		// The base tally runs first, and only the free-spin case then clears what it set, so
		// outside free spins the normal trigger is left as the base computed it.
		base.TallyFreespinFeature();

		// in free spins the symbols go to the bonus-star bar instead
		if (spinType == SpinType.FREESPIN)
		{
			// Free-spin symbols neither retrigger nor keep a credit value during free spins;
			// ActuateResults counts them as stars instead.
			freespinsGained = 0;
			freespinHitCreditValue = 0;
		}
	}

	protected override void ActuateResults()
	{
		// A fresh trigger starts the bar empty, so stars never carry from one round of free spins
		// into the next.
		if (freespinFeatureTriggered)
		{
			accumulatedFreespinSymbols = 0;
		}
		if (spinType == SpinType.FREESPIN)
		{
			// Example: 3 stars held and a spin bringing 4 gives 7, which reaches 5, so 2 stars
			// stay and 5 free spins are gained. Only one bar is paid per spin: 4 held plus 6 gives
			// 10, pays 5 and leaves 5, which pays again on the next free spin even if it brings no
			// new symbols.
			accumulatedFreespinSymbols += numFreespinSymbols;
			if (accumulatedFreespinSymbols >= bonusStarsForFreespins)
			{
				accumulatedFreespinSymbols -= bonusStarsForFreespins;
				freespinsGained = freespinsForBonusStars;
			}
		}
		// The award is assigned before this call, so freespinsGained already holds it when
		// base.ActuateResults runs.
		base.ActuateResults();
	}
}
