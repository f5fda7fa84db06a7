/*
 * Abstract base for every slot game: a subclass's InitMachineData supplies reels, paylines and
 * payouts, and the constructor then sizes every per-reel and per-line array from them. Outside
 * code drives each spin in three calls: RunMachineReelsSpinning pops a queued token, picks an RNG
 * control mode, and rerolls and tallies until that mode is satisfied; RunMachineReelsStopped
 * queues any free spins won; RunMachinePayout settles the payout, the big-win flag and the
 * sampling stats. The result grid, symbol counters and winning-symbol grids are shared by all
 * stages and rebuilt by SetSlotResults and Tally on each attempt. Other methods rewrite the grid
 * (losses, near misses, feature and jackpot symbols), simulate a tournament opponent's spin, and
 * print sampled RTP figures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Subclasses must have a parameterless constructor, because CreateMachine builds them through
/// Activator, and must implement InitMachineData.
/// </summary>
public abstract class SlotMachine {
	/// <summary>
	/// Each numeric value is an index into typeList, so the two must stay in step; numbering starts
	/// at 1 because entry 0 of typeList is null.
	/// </summary>
	public enum MachineType {
		ReelsOne=1,
		Stacked=2,
		Tumble=3,
		BlazingSevens=4,
		FiveStar=5,
		Knight=6,
		Pyramid=7,
		Starburst=8,
		AtlantisCity=9,
		BirthdayParty=10,
		Plato=11,
		Werewolf=12,
		Casino=13,
		Chicken=14,
		FortunateWheel=15,
		WaysOne=16,
		MysteryStacks=17,
		Age1=18,
		Age2=19,
		Age3=20,
		Age4=21,
		WealthGod=22,
		GoldenDragon=23,
		FlamingPhoenix=24,
		ThunderBuffalo=25,
		SuperWoman=26,
		WomanDeluxe=27,
		DoubleDiamond=28,
		Pits=29,
		AdamEve=30,
		Werewolf2=31,
		MeltyReels=32,
		PhoenixDeluxe=33,
		TheFruit=34,
		CasinoDeluxe = 35
	};
	/// <summary>
	/// Carried by each queued Token; NONE is also what NextToken reports when the stack is empty.
	/// </summary>
	public enum SpinType {
		NONE=0,
		NORMAL=1,
		BONUS=2,
		FREESPIN=3,
		RESPIN=4,
		TOURNAMENT=5
	};
	/// <summary>
	/// Bit flags OR-ed together in AnalyzeRNGControl. TestRNGControl checks TARGET_RANGE first,
	/// then GUARANTEE_HIT, DESIRE_MISS and DESIRE_HIT in that order, and applies FORCE_LOSS on its
	/// own after them.
	/// </summary>
	protected enum SpinControl {
		NATURAL=0,
		DESIRE_FREESPIN=1,
		DESIRE_MINIGAME=2,
		DESIRE_HIT=4,
		DESIRE_NO_MINIGAME=8,
		DESIRE_NO_FREESPIN=16,
		DESIRE_MISS=32,
		FORCE_LOSS=64,
		GUARANTEE_HIT=128,
		TARGET_RANGE=256
	};
	/// <summary>
	/// Backing field for EasyJackpotHack; it is static, so it is shared by every machine instance.
	/// </summary>
	private static bool easyJackpot = false;
	/// <summary>
	/// Indexed by (int)MachineType, so position must equal the enum value: Tumble=3 reaches
	/// TumblerSlotMachine at index 3. A new machine needs an enum value and an entry at that same
	/// position.
	/// </summary>
	protected static Type[] typeList = new Type[]{null, typeof(ReelsOneSlotMachine), typeof(StackedSlotMachine), typeof(TumblerSlotMachine),
		typeof(BlazingSevensSlotMachine), typeof(FiveStarSlotMachine), typeof(KnightSlotMachine), typeof(PyramidSlotMachine),
		typeof(StarburstSlotMachine), typeof(AtlantisSlotMachine), typeof(BirthdaySlotMachine), typeof(PlatoSlotMachine), typeof(WerewolfSlotMachine),
		typeof(CasinoSlotMachine), typeof(ChickenSlotMachine), typeof(FortunateWheelSlotMachine), typeof(WaysOneSlotMachine),
		typeof(MysteryStacksSlotMachine), typeof(Age1SlotMachine), typeof(Age2SlotMachine), typeof(Age3SlotMachine),
		typeof(Age4SlotMachine), typeof(WealthGodSlotMachine), typeof(GoldenDragonSlotMachine), typeof(FlamingPhoenixSlotMachine),
		typeof(ThunderBuffaloSlotMachine), typeof(SuperWomanSlotMachine), typeof(WomanDeluxeSlotMachine), typeof(DoubleDiamondSlotMachine), typeof(PitsSlotMachine),
		typeof(AdamEveSlotMachine), typeof(Werewolf2SlotMachine), typeof(MeltyReelsSlotMachine), typeof(PhoenixDeluxeSlotMachine),
		typeof(TheFruitSlotMachine), typeof(CasinoDeluxeSlotMachine)
	};
	public static SlotMachine CreateMachine(MachineType mt) {
		// An enum value past the end of typeList throws IndexOutOfRangeException from the array
		// lookup.
		return (SlotMachine) Activator.CreateInstance (typeList[(int)mt]);
	}
	/// <summary>
	/// Reel data holds symbols as short codes compared by string equality. Codes that parse as
	/// integers become line symbols in the constructor; these special codes do not, so they never
	/// enter lineSymbols.
	/// </summary>
	public static string SYMBOL_WILD = "wi";
	public static string SYMBOL_SCATTER = "sc";
	public static string SYMBOL_FREESPIN = "bo";
	public static string SYMBOL_MINIGAME = "mg";
	public static string SYMBOL_KEY = "ky";
	public static string SYMBOL_POWER = "pu";
	public static string SYMBOL_BIBLE = "bi";
	public static string SYMBOL_XP = "xp";
	public static string SYMBOL_SPECIAL = "sp";
	public static string SYMBOL_JACKPOT = "jp";
	/// <summary>
	/// Shared by all machines; used only for the probabilistic rounding in calcMinigameWinnings.
	/// </summary>
	public static System.Random rand = new System.Random();

	//other info
	public static bool EasyJackpotHack {
		get { return easyJackpot; }
		set { easyJackpot = value; }
	}
	/// <summary>
	/// One queued spin. lineLevel is copied from lineLevelSelection when the token is inserted, so
	/// changing the line count later does not affect spins already queued.
	/// </summary>
	public class Token {
		public SpinType spinType;
		public decimal betLevel = 1;
		public int lineLevel = 1;
		public Token(SpinType st, decimal bl, int ll) {
			spinType = st;
			betLevel = bl;
			lineLevel = ll;
		}
	}
	/// <summary>
	/// Last in, first out: InsertToken pushes and LoadNextToken pops, so the newest token is played
	/// first.
	/// </summary>
	protected Stack<Token> tokens = new Stack<Token>();
	/// <summary>
	/// Flags for the spin in progress, rebuilt by AnalyzeRNGControl on every loaded token.
	/// </summary>
	protected SpinControl control;
	/// <summary>
	/// Drives the reroll loop in RunMachineReelsSpinning: the loop repeats while this is 0 or more,
	/// and -1 means accept the current result.
	/// </summary>
	protected int rngRetriesLeft;
	/// <summary>
	/// Inclusive payout bounds, checked only while TARGET_RANGE is set; each control method that
	/// returns TARGET_RANGE overwrites both.
	/// </summary>
	protected decimal rngTargetRangeLow;
	protected decimal rngTargetRangeHigh;

	/// <summary>
	/// Chooses a block of numberOfReels reel strips in reelsData: reel r of block k is reelsData[r
	/// + k*numberOfReels]. PrepMachine resets it to 0 before every attempt.
	/// </summary>
	protected int currentReelData;

	/// <summary>
	/// Per reel, the strip index shown in the top row; row r shows strip[(stop + r) % length].
	/// </summary>
	protected int[] stops;
	/// <summary>
	/// Indexed [reel,row]; this is the grid every tally and rewrite method reads and writes.
	/// </summary>
	protected string[,] slotResults;
	/// <summary>
	/// Scratch grid for RunOpponentTournamentSpin, kept apart from the player's grid.
	/// </summary>
	protected string[,] opponentResults;
	/// <summary>
	/// Set only by AddJackpotSymbols, true when the count passed in reached the reel count.
	/// </summary>
	public bool jackpotHit = false;
	//stat thresholds
	//var must match len of stats in SlotsResultsTally to prevent going out-of-bounds
	protected decimal[] sampleStatThresholds = {.1M,.2M,.3M,.4M,.5M,.6M,.7M,.8M,.9M,1,1.2M,1.4M,1.6M,1.8M,2,2.5M,3,4,5,7,10,15,20,30,40,60,80,100};
	/// <summary>
	/// Stake of the most recent NORMAL spin; it is overwritten, not summed, and is the denominator
	/// for the threshold ratio.
	/// </summary>
	protected decimal sampleStatSpend = 0;
	protected int sampleStatSpendCount = 0;
	/// <summary>
	/// Payout summed across a NORMAL spin and the free spins that follow it, cleared once the token
	/// stack empties.
	/// </summary>
	protected decimal sampleStatResult = 0;
	protected int[] sampleStatCounts = new int[28];
	/// <summary>
	/// Each entry is the number of spins since a free-spin hit; advanceHistories ages the entries
	/// and drops them once they are too old.
	/// </summary>
	protected List<int> freespinHistory = new List<int>();
	protected List<int> minigameHistory = new List<int>();
	/// <summary>
	/// Countdown of early spins during which isLowFreespin and isLowMinigame stay false.
	/// </summary>
	protected int historyFresh = 30;
	/// <summary>
	/// Hit and miss entries are dropped after this many counted spins, hitrateNext needs
	/// hitrateFresh entries before it acts, and the two limits are multiples of hitrateAvg.
	/// </summary>
	protected int hitrateWindow = 35;
	protected int hitrateFresh = 10;
	protected decimal hitrateHighLimit = 1.2M;
	protected decimal hitrateLowLimit = .85M;
	protected List<int> hitrateHits = new List<int>();
	protected List<int> hitrateMisses = new List<int>();

	#region config
	/// <summary>
	/// Subclasses set the config properties inside InitMachineData; the constructor reads them
	/// right after that call.
	/// </summary>
	public MachineType type {get; protected set;}
	public int numberOfReels {get; protected set;}
	public int numberOfRows {get; protected set;}
	/// <summary>
	/// Flat list of reel strips, numberOfReels per block; see currentReelData for the indexing.
	/// </summary>
	public string[][] reelsData {get; protected set;}
	/// <summary>
	/// lineStrings[line][reel] is the row that payline crosses on that reel.
	/// </summary>
	public int[][] lineStrings {get; protected set;}
	/// <summary>
	/// Derived rather than stored, so the line count always equals lineStrings.Length.
	/// </summary>
	public int numberOfLines {get { return lineStrings.Length; }}
	/// <summary>
	/// When true, TallyLines hands off to TallyWays and the paylines are ignored.
	/// </summary>
	public bool waysPay {get; protected set;}

	//default to 1:1 between bet level and lines, update as necessary
	public virtual decimal betBaseMult { get { return Math.Max(lineLevelSelection,1); } }
	//scatter payouts are based on total bet (only used for free spins and minigames)
	protected virtual decimal scatterPayoutMult { get { return spinLineLevel; } }
	/// <summary>
	/// Uses the engine's current bet selection, not the loaded token's bet; with bet level 2 and
	/// betBaseMult 20 this is 40.
	/// </summary>
	public decimal currentPlayPrice { get {return SlotsEngine.Instance.betLevelSelection*betBaseMult;} }
	/// <summary>
	/// Same price rule as currentPlayPrice for any bet level, which the control methods use to
	/// price the lowest bet.
	/// </summary>
	public decimal PlayPriceForBetLevel(decimal betLevel) { return betLevel*betBaseMult; }

	/// <summary>
	/// Key is a symbol code, or a code followed by one wild code per wild in the run; element [n-2]
	/// is the pay for a run of n, so element 0 pays two of a kind.
	/// </summary>
	public Dictionary<string,int[]> payoutData {get; protected set;}
	/// <summary>
	/// Maps a symbol to its family name; GetLineValue lets different symbols of one family continue
	/// a run. The constructor adds an identity entry for every payout key without one.
	/// </summary>
	public Dictionary<string,string> symbolFamilies {get; protected set;}
	/// <summary>
	/// Sorted as strings, so with codes 2, 9 and 10 the order is "10", "2", "9".
	/// </summary>
	public List<string> lineSymbols {get; protected set;}
	/// <summary>
	/// Every code on any reel plus the special codes added in the constructor; SetSymbol rejects
	/// codes not in this list.
	/// </summary>
	public List<string> allSymbols {get; protected set;}

	/// <summary>
	/// Baseline hit rate that hitrateNext compares the rolling rate against.
	/// </summary>
	public decimal hitrateAvg {get; protected set;}
	#region minigames info
	//info for calculating RTP and hitrates. set type once on construction
	public int freespinSymbolsToTrigger {get; protected set;}
	/// <summary>
	/// Used with freespinRTP by advanceHistories; the pair sets the free-spin miss window.
	/// </summary>
	public decimal freespinHitrate {get; protected set;}
	public decimal freespinRTP {get; protected set;}
	public int minigameSymbolsToTrigger {get; protected set;}
	/// <summary>
	/// Used with minigameRTP by calcMinigameWinnings to size prizes, and by advanceHistories to
	/// size the minigame miss window.
	/// </summary>
	public decimal minigameHitrate {get; protected set;}
	public decimal minigameRTP {get; protected set;}
	//each minigame can have multiple stair-regions with different bingo probs. only one bingo can be acquired per spin
	public int[][] stairwayData {get; protected set;}
	//symbol probability info strings for raw odds spit-out for the e.mails
	public string freespinSymbolInfo {get; protected set;}
	/// <summary>
	/// Text read by other code; nothing in this class reads it.
	/// </summary>
	public string minigameSymbolInfo {get; protected set;}
	#endregion
	#endregion

	/// <summary>
	/// The order matters: the collections and dalneVexFactor are set before InitMachineData so the
	/// subclass can fill or override them, and every array after that call is sized from the reel,
	/// row and line counts it sets.
	/// </summary>
	public SlotMachine() {
		payoutData = new Dictionary<string,int[]>();
		symbolFamilies = new Dictionary<string, string>();
		lineSymbols = new List<string>();
		allSymbols = new List<string>();
		dalneVexFactor = 6;

		// A virtual call made from the base constructor: the subclass's field initializers have
		// run, but its constructor body has not.
		InitMachineData();

		spinType = SlotMachine.SpinType.NONE;
		// New machines start with every line bet.
		lineLevelSelection = numberOfLines;

		stops = new int[numberOfReels];
		reelsLocked = new bool[numberOfReels];
		symbolsLocked = new bool[numberOfReels,numberOfRows];

		reelNudgeSteps = new int[numberOfReels];
		nudging = false;
		slotResults = new string[numberOfReels,numberOfRows];
		opponentResults = new string[numberOfReels,numberOfRows];
		slotWinningSymbols = new bool[numberOfReels,numberOfRows];
		scatterWinningSymbols = new bool[numberOfReels,numberOfRows];
		reelSpinEffects = new ReelSpinEffect[numberOfReels];
		excitedSymbols = new bool[numberOfReels,numberOfRows];

		lineCreditValues = new decimal[numberOfLines];
		lineWinningSymbols = new List<int[]>();
		for (int i=0; i<numberOfLines; i++) {
			lineWinningSymbols.Add(new int[numberOfReels]);
		}

		waysWinningSymbols = new List<bool[,]>();
		for (int i=0; i<numberOfRows; i++) {
			waysWinningSymbols.Add(new bool[numberOfReels,numberOfRows]);
		}
		for (int i=0; i<numberOfReels; i++) {
			reelsLocked[i] = false;
			reelNudgeSteps[i] = 0;
			for (int j=0; j<numberOfRows; j++) {
				symbolsLocked[i,j] = false;
			}
		}
		fullWinningLines = new List<int>();

		// Collects each distinct code from every strip; codes that parse as integers count as line
		// symbols.
		foreach(string[] reel in reelsData) {
			foreach(string s in reel) {
				if (!allSymbols.Contains(s)) {
					allSymbols.Add(s);
					int _i;
					if (Int32.TryParse(s,out _i)) {
						lineSymbols.Add(s);
					}
				}
			}
		}
		// Added even when absent from the reels so SetSymbol and IsSymbolAvailable accept them; a
		// code already seen on a reel ends up listed twice.
		allSymbols.Add(SlotMachine.SYMBOL_POWER);
		allSymbols.Add(SlotMachine.SYMBOL_XP);
		allSymbols.Add(SlotMachine.SYMBOL_KEY);
		allSymbols.Add(SlotMachine.SYMBOL_BIBLE);
		allSymbols.Add(SlotMachine.SYMBOL_JACKPOT);
		lineSymbols.Sort();
		// Symbols with no family of their own are their own family, which keeps the family lookups
		// in GetLineValue from missing.
		foreach(string s in payoutData.Keys) {
			if (!symbolFamilies.ContainsKey(s))
				symbolFamilies.Add(s,s);
		}

		// Fills the grid with a real roll so it is never null before the first spin, then zeroes
		// the sampling counters.
		SetSlotResults();	
		ResetSampling();
	}
	protected abstract void InitMachineData();

	#region symbol helpers
	/// <summary>
	/// Line symbols are exactly the reel codes that parsed as integers in the constructor.
	/// </summary>
	public virtual bool IsLineSymbol(string symbol) {
		return lineSymbols.Contains(symbol);
	}
	public virtual bool IsWild(string symbol) {
		return symbol == SlotMachine.SYMBOL_WILD;
	}
	public virtual bool IsSymbolAvailable(string symbol) {
		return allSymbols.Contains(symbol);
	}
	/// <summary>
	/// Draws an index between 0 and lineSymbols.Count-1 through RandomSet.
	/// </summary>
	public virtual string RandomLineSymbol() {
		return lineSymbols[RandomSet.singleInRange(0, lineSymbols.Count-1)];
	}
	#endregion

	#region token spinning
	/// <summary>
	/// Counts only tokens still queued; the token of the spin in progress has already been popped.
	/// </summary>
	public int GetTokenCount(SpinType st) {
		int tot = 0;
		foreach(Token t in tokens) {
			if (t.spinType == st) {
				tot++;
			}
		}
		return tot;
	}
	/// <summary>
	/// Pushes count copies, each carrying the current lineLevelSelection; a count of 0 or less
	/// pushes nothing.
	/// </summary>
	public void InsertToken(SpinType st, decimal bl, int count=1) {
		while(count>0) {
			tokens.Push(new Token(st, bl, lineLevelSelection));
			count--;
		}
	}

	public SpinType NextToken() {
		// Peeks without removing, so calling it does not consume the spin.
		return tokens.Count > 0 ? tokens.Peek().spinType : SpinType.NONE;
	}

	public decimal NextTokenBetLevel() {
		return tokens.Count > 0 ? tokens.Peek().betLevel : 1;
	}

	/// <summary>
	/// Copied from the popped token by LoadNextToken; every tally and payout method reads these
	/// three values rather than the player's current selection.
	/// </summary>
	public SpinType spinType {get; protected set;}
	public decimal spinBetLevel {get; protected set;} //betting level of current spin
	public int spinLineLevel {get; protected set;} //lines bet on current spin

	#endregion

	#region player choices
	public int lineLevelSelection {get; protected set;}
	/// <summary>
	/// Wraps into 1..numberOfLines: with 20 lines, 21 % 21 = 0 becomes 1, and 0 also becomes 1, so
	/// incrementing from 20 wraps to 1 while decrementing from 1 stays at 1. Nothing changes while
	/// the engine has locked bet selection.
	/// </summary>
	public void SetLineLevel(int lev)
	{
		if (SlotsEngine.Instance.betSelectionLocked) { return; }

		lineLevelSelection = Math.Max((lev % (numberOfLines+1)), 1);

		// Refreshes each bet display that currently exists, so labels match the new line count.
		if (MonoSingleton<TotalBetLabel>.Instance != null) {
			MonoSingleton<TotalBetLabel>.Instance.UpdateTotalBet();
		}
		if (BetPopupList.Instance != null) {
			BetPopupList.Instance.SetText();
		}
		if (MonoSingleton<LinesButton>.Instance != null) {
			MonoSingleton<LinesButton>.Instance.UpdateLinesLabel();
		}	
	}
	public void IncrementLines()
	{
		SetLineLevel(lineLevelSelection+1);
	}
	public void DecrementLines()
	{
		SetLineLevel(lineLevelSelection-1);
	}
	#endregion

	#region slot results
	#region reels info
	/// <summary>
	/// A locked reel keeps its previous cells in SetSlotResults, although its stop still moves.
	/// </summary>
	public bool[] reelsLocked {get; protected set;}
	public bool[,] symbolsLocked {get; protected set;}
	/// <summary>
	/// A nonzero entry moves that reel's stop by this many places instead of rolling it at random.
	/// </summary>
	public int[] reelNudgeSteps {get; protected set;}
	public bool nudging {get; protected set;}
	#endregion

	#region winning symbols and features
	public bool[,] slotWinningSymbols {get; protected set;}
	public int numScatterSymbols {get; protected set;}
	public int numFreespinSymbols {get; protected set;}
	public int numMinigameSymbols {get; protected set;}
	public int numWildSymbols {get; protected set;}
	public int numRubySymbols {get; protected set;}
	/// <summary>
	/// Per-reel presentation cue; SetSlotResults resets each reel to NORMAL and AddJackpotSymbols
	/// sets ANTICIPATE_WHEN_REACHED.
	/// </summary>
	public enum ReelSpinEffect {
		NORMAL,
		ANTICIPATE_WHEN_REACHED,
		ANTICIPATE_LINKED,
		ANTICIPATE_ON_SPIN,
		SPECIAL_WHEN_REACHED,
		SPECIAL_LINKED,
		SPECIAL_ON_SPIN
	};
	public ReelSpinEffect[] reelSpinEffects {get; protected set;}
	/// <summary>
	/// Cells flagged for emphasis; cleared by SetSlotResults and set by AddJackpotSymbols.
	/// </summary>
	public bool[,] excitedSymbols {get; protected set;}
	#endregion

	#region tally
	public decimal[] lineCreditValues {get; protected set;}
	public List<int[]> lineWinningSymbols {get; protected set;} //has line index as key, reel as array index, and row as value (set to -1 if no win or no symbol on reel)
	/// <summary>
	/// One [reel,row] grid per ways win, indexed like lineCreditValues under ways pay.
	/// </summary>
	public List<bool[,]> waysWinningSymbols {get; protected set;}
	public bool[,] scatterWinningSymbols {get; protected set;}
	public decimal scatterCreditValue {get; protected set;}
	public decimal freespinHitCreditValue {get; protected set;}
	public decimal minigameHitCreditValue {get; protected set;}
	/// <summary>
	/// Writable from outside so a finished minigame can record its prize; CalcPayout adds it and
	/// TallyMinigameFeature clears it.
	/// </summary>
	public decimal minigameCreditValue {get; set;}
	//winning lines: used in the -/= slide-in display
	public List<int> fullWinningLines {get; protected set;}
	#endregion
	#endregion 

	#region spin output
	/// <summary>
	/// Free spins earned by this spin; ActuateResults turns them into tokens.
	/// </summary>
	public int freespinsGained {get; protected set;}
	public bool freespinFeatureTriggered {get; set;}
	public bool minigameFeatureTriggered{get; protected set;}
	/// <summary>
	/// Reset to 1 by SetMultiplier on every tally; CalcPayout multiplies the whole payout by it.
	/// </summary>
	public decimal creditWinningsMult { get; set; }
	public decimal finalCreditPayout{get; protected set;}
	/// <summary>
	/// Overwritten only by a nonzero payout, so a losing spin leaves the previous win in place.
	/// </summary>
	public decimal lastWin {get; protected set;}
	/// <summary>
	/// Big-win flag computed by SetDalneVex from dalneVexFactor, the payout and the stake.
	/// </summary>
	public bool dalneVex { get; protected set; }
	public decimal dalneVexFactor { get; protected set; }
	public decimal totalFreespinPayout {get; protected set;}
	/// <summary>
	/// Free-spin count of the triggering spin; RetryFreespins queues this many again, and
	/// runFreespinFtuxControl uses it as the denominator.
	/// </summary>
	public int startingFreespinCount { get; protected set; }
	public int freespinRetryCount { get; protected set; }
	public bool anyFeatureHit {get; protected set;}

	//data gathering for sampling
	public decimal sampleSpend {get; protected set;}
	//main game
	public int sampleMG_Spins {get; protected set;}
	public int sampleMG_Hits {get; protected set;}
	public decimal sampleMG_Win {get; protected set;}
	public int sampleMG_PriTrigs { get; protected set; }
	public int sampleMG_SecTrigs { get; protected set; }
	public decimal sampleMG_SecWin {get; protected set;}
	public int sampleMG_Respins {get; protected set;}
	public int sampleMG_RespinHits {get; protected set;}
	public decimal sampleMG_RespinWin {get; protected set;}
	public int sampleMG_RespinPriTrigs { get; protected set; }
	public int sampleMG_RespinSecTrigs { get; protected set; }
	public decimal sampleMG_RespinSecWin {get; protected set;}
	//free matches
	public int sampleFG_Spins {get; protected set;}
	public int sampleFG_Hits {get; protected set;}
	public decimal sampleFG_Win{get; protected set;}
	public int sampleFG_PriTrigs { get; protected set; }
	public int sampleFG_SecTrigs { get; protected set; }
	public decimal sampleFG_SecWin {get; protected set;}
	public int sampleFG_Respins {get; protected set;}
	public int sampleFG_RespinHits {get; protected set;}
	public decimal sampleFG_RespinWin {get; protected set;}
	public int sampleFG_RespinPriTrigs { get; protected set; }
	public int sampleFG_RespinSecTrigs { get; protected set; }
	public decimal sampleFG_RespinSecWin {get; protected set;}
	#endregion

	#region control flow
	/// <summary>
	/// With NATURAL control rngRetriesLeft ends at -1 and the body runs once. A NORMAL spin with
	/// DESIRE_HIT starts at 1: a first losing roll drops it to 0 and rerolls, and the second roll
	/// takes it to -1, so at most two rolls. TARGET_RANGE with 1000 allows up to 1001 rolls.
	/// </summary>
	public virtual void RunMachineReelsSpinning() {
		// A NONE token or an empty stack leaves the previous grid and payout untouched.
		if (!LoadNextToken()) {
			return;
		}

		AnalyzeRNGControl();

		do
		{
			PrepMachine();
			SetSlotResults();
			// Bonus symbols are replaced before Tally, so tournament spins can never start free
			// spins or minigames.
			if (spinType == SpinType.TOURNAMENT) {
				WipeBonusSymbols();
			}
			Tally();
			TestRNGControl();
		} while (rngRetriesLeft >= 0);

		// Called once on the accepted result only, so near-miss changes never feed back into the
		// control test.
		AddNearMisses();
	}
	/// <summary>
	/// Runs before RunMachinePayout, so free-spin tokens are already queued when LogSample checks
	/// NextToken.
	/// </summary>
	public virtual void RunMachineReelsStopped() {
		ActuateResults();
	}

	/// <summary>
	/// SetDalneVex reads the finalCreditPayout that SetFinalPayout just computed, so the order must
	/// hold.
	/// </summary>
	public virtual void RunMachinePayout() {
		SetFinalPayout();			
		SetDalneVex();
		LogHistory();
		LogSample();
	}

	/// <summary>
	/// Pops even a NONE token; the spin fields take its values, and false is returned.
	/// </summary>
	protected virtual bool LoadNextToken() {
		if (tokens.Count == 0) {
			return false;
		}
		Token t = tokens.Pop();

		spinType = t.spinType;
		spinBetLevel = t.betLevel;
		spinLineLevel = t.lineLevel;

		return spinType != SpinType.NONE;
	}

	/// <summary>
	/// Only NORMAL and FREESPIN spins get control; other types keep -1 retries and a single roll.
	/// Each control method that sets TARGET_RANGE overwrites the range and retry count, so a later
	/// one wins: runDebugOverrides, called last, replaces any range set earlier.
	/// </summary>
	protected virtual void AnalyzeRNGControl() {
		control = SpinControl.NATURAL;
		rngRetriesLeft = -1;

		if (spinType == SpinType.NORMAL) {
			rngRetriesLeft = 1;

			// The early-session and recent-purchase checks decrement their counters whenever they
			// run, so each normal spin uses up one count.
			control |= checkEarlySessionControl();
			control |= runFTUX();
			control |= runRecentPurchase();
			control |= runAdBoosts();
			control |= runDebugOverrides();
		} else if (spinType == SpinType.FREESPIN) {
			control |= runFreespinFtuxControl();
		}
	}

	/// <summary>
	/// Runs before every reroll; only per-spin values reset, and free-spin totals carry through a
	/// run of free spins.
	/// </summary>
	protected virtual void PrepMachine() {
		currentReelData = 0;

		finalCreditPayout = 0;
		anyFeatureHit = false;

		//keep freespin totals during free spins
		if (spinType != SpinType.FREESPIN) {
			totalFreespinPayout = 0;
			startingFreespinCount = 0;
			
			// Saved as a player preference so the free-spin bonus that runFreespinFtuxControl
			// grants after a retry applies once per player.
			if (freespinRetryCount > 0) {
				PlayerPrefs.SetInt("got_retry_bonus", 1);
			}
			freespinRetryCount = 0;
		}
	}

	#region set slot results
	/// <summary>
	/// The stop comes from a nudge or a fresh roll. With a nudge of -2, a stop of 3 and a strip of
	/// 20, (3 - 2 + 20) % 20 = 1; adding the length keeps the sum non-negative for nudges down to
	/// -length. A stop of 19 with 3 rows shows strip indices 19, 0 and 1.
	/// </summary>
	protected virtual void SetSlotResults() {
		int reelNum;
		string[] reel;
		int rowNum;

		// The symbol counters are rebuilt from scratch, and they count locked reels too, since
		// those cells stay in the grid.
		numRubySymbols = numWildSymbols = numMinigameSymbols = numFreespinSymbols = numScatterSymbols = 0;

		for (reelNum=0; reelNum<numberOfReels; reelNum++) {
			reel = reelsData[(reelNum + currentReelData*numberOfReels)];
			if (reelNudgeSteps[reelNum] != 0) {
				stops[reelNum] = (stops[reelNum] + reelNudgeSteps[reelNum] + reel.Length) % reel.Length;
			} else {
				stops[reelNum] = RandomSet.singleInRange(0, reel.Length-1);
			}
			for (rowNum=0; rowNum<numberOfRows; rowNum++) {
				if (!reelsLocked[reelNum])
					slotResults[reelNum,rowNum] = reel[(rowNum + stops[reelNum]) % reel.Length];
				// Counted from the final grid, so a cell on a locked reel still counts.
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_SCATTER)
					numScatterSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_FREESPIN)
					numFreespinSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_MINIGAME)
					numMinigameSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_WILD)
					numWildSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_XP)
					numRubySymbols++;
				// Clears the winning, scatter and excited flags here because Tally only ever sets
				// them to true.
				slotWinningSymbols[reelNum,rowNum] = false;
				scatterWinningSymbols[reelNum,rowNum] = false;
				excitedSymbols[reelNum,rowNum] = false;
			}
			reelSpinEffects[reelNum] = ReelSpinEffect.NORMAL;
		}
	}

	public virtual bool HasSymbolInReel(string symbolType, int reelNumber) {
		int rowNum;
		for (rowNum=0; rowNum<numberOfRows; rowNum++) {
			if (slotResults[reelNumber,rowNum] == symbolType) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Scans forward from the first payline's row for at most one strip length until the wanted
	/// code sits on that row; when the code is absent, the offset equals the length and the stop is
	/// left where it was. Only the reels covered by desiredResults are rewritten and counted.
	/// </summary>
	public virtual void DebugSetFixedSlotResults(string[] desiredResults) {
		int reelNum;
		int rowNum;
		string[] reel;
		int stopModifier;

		numRubySymbols = numWildSymbols = numMinigameSymbols = numFreespinSymbols = numScatterSymbols = 0;
		for (reelNum=0; reelNum<numberOfReels && reelNum<desiredResults.Length; reelNum++) {
			stopModifier = 0;
			reel = reelsData[(reelNum + currentReelData*numberOfReels)];
			while(stopModifier<reel.Length && reel[(stops[reelNum]+lineStrings[0][reelNum]+stopModifier) % reel.Length] != desiredResults[reelNum])
				stopModifier++;
			stops[reelNum] = (stops[reelNum] + stopModifier)%reel.Length;
			for (rowNum=0; rowNum<numberOfRows; rowNum++) {
				slotResults[reelNum,rowNum] = reel[(rowNum + stops[reelNum]) % reel.Length];
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_SCATTER)
					numScatterSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_FREESPIN)
					numFreespinSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_MINIGAME)
					numMinigameSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_WILD)
					numWildSymbols++;
				if (slotResults[reelNum,rowNum] == SlotMachine.SYMBOL_XP)
					numRubySymbols++;
				slotWinningSymbols[reelNum,rowNum] = false;
				scatterWinningSymbols[reelNum,rowNum] = false;
			}
		}
	}
	#endregion

	/// <summary>
	/// The order matters: the feature tallies add to the winning grids marked by the line tallies,
	/// and SetMultiplier resets the multiplier before anything reads CalcPayout. Winning grids are
	/// not cleared here, so a second Tally keeps earlier marks.
	/// </summary>
	public virtual void Tally() {
		//evaluate direct payout lines
		TallyLines();

		//evaluate scatter payout
		TallyScatter();

		//evaluate freespin feature
		TallyFreespinFeature();

		//evaluate minigame feature
		TallyMinigameFeature();

		//evaluate multiplier
		SetMultiplier();

		//record any near-hit padding
		SetNearHit();
	}

	#region base tally
	protected virtual void TallyLines() {
		fullWinningLines.Clear();
		if (waysPay) {
			TallyWays();
			return;
		}
		for (int i=0; i<numberOfLines; i++) {
			lineCreditValues[i] = i < spinLineLevel ? GetLineValue(lineStrings[i],lineWinningSymbols[i]) : 0;
		}
	}
	/// <summary>
	/// Counts consecutive matching reels from reel 0. For wi,3,3,5,3 the run starts as wild,
	/// becomes "3" on reel 1, continues on reel 2, and stops at "5" unless its family matches,
	/// giving numReels 3 and numWilds 1. The key "3wi" is tried first, then "3", and element [1]
	/// times spinBetLevel is the pay.
	/// </summary>
	protected virtual decimal GetLineValue(int[] line, int[] winningSymbols) {
		decimal lineValue = 0;
		string runSymbol = slotResults[0,line[0]];
		for (int n=0; n<numberOfReels; n++) {
			winningSymbols[n] = -1;	
		}
		// A run must start on a line symbol or a wild; scatters and feature symbols on reel 0 end
		// the line at once.
		if (!IsLineSymbol(runSymbol) && !IsWild(runSymbol)) {
			return 0;
		}

		int numReels = 1;
		int numWilds = 0;
		if (IsWild(runSymbol)) {
			runSymbol = SlotMachine.SYMBOL_WILD;
			numWilds = 1;
		}
		for (; numReels < numberOfReels; numReels++)
		{
			string nextSymbol = slotResults[numReels,line[numReels]];
			if (!IsLineSymbol(nextSymbol) && !IsWild(nextSymbol))
				break;
			if (IsWild(nextSymbol))
			{
				numWilds++;
				continue;
			}
			// A wild at the head takes the identity of the first real symbol it meets, so later
			// reels must match that symbol.
			if (nextSymbol == runSymbol || IsWild(runSymbol))
			{
				runSymbol = nextSymbol;
				continue;
			}
			// Different symbols of one family continue the run under the family name, which is
			// then itself looked up in symbolFamilies, so a family name needs its own entry.
			if (symbolFamilies[nextSymbol] == symbolFamilies[runSymbol])
			{
				runSymbol = symbolFamilies[runSymbol];
				continue;
			}
			break;
		}
		if (numReels > 1)
		{
			// Appends one wild code per wild so a table can pay wild-assisted runs differently; an
			// all-wild run of five tries "wi" plus five more wild codes before falling back to
			// "wi".
			string indexString = runSymbol;
			for (int j=0; j<numWilds; j++) {
				indexString += SlotMachine.SYMBOL_WILD;	
			}
			if (!payoutData.ContainsKey(indexString)) {
				indexString = runSymbol;
			}
			lineValue = payoutData[indexString][numReels-2] * spinBetLevel;
		}

		if (lineValue > 0) {
			for (int i=0; i < numReels; i++) {
				//mark symbol as winning
				slotWinningSymbols[i,line[i]] = true;
				winningSymbols[i] = line[i];
			}

			//check if line was a full line
			if (numReels == numberOfReels) {
				// Compares array references, which matches because TallyLines passes the
				// lineStrings entries themselves.
				for (int i=0; i<lineStrings.Length; i++) {
					if (lineStrings[i] == line) {
						fullWinningLines.Add(i); 
					}
				}
			}
		}
		return lineValue;
	}
	/// <summary>
	/// Pays from total scatter count anywhere on the grid, and needs at least 2. With 3 scatters, a
	/// table value of 5 at index 1, bet level 2 and 20 lines bet, this is 5 × 2 × 20 = 200.
	/// </summary>
	protected virtual void TallyScatter() {
		scatterCreditValue = 0;
		if (numScatterSymbols < 2) {
			return;
		}
		//scatter payouts are based on total bet (only used for free spins and minigames)
		scatterCreditValue = payoutData[SlotMachine.SYMBOL_SCATTER][numScatterSymbols-2]*spinBetLevel*scatterPayoutMult;

		if (scatterCreditValue > 0) {
			for (int rNum=0; rNum<numberOfReels; rNum++) {
				for (int row=0; row<numberOfRows; row++) {
					if (slotResults[rNum,row] == SlotMachine.SYMBOL_SCATTER) {
						slotWinningSymbols[rNum,row] = scatterWinningSymbols[rNum,row] = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// The trigger count must be at least 2, since the payout index is count - 2. A trigger always
	/// grants 10 spins; during FREESPIN the symbols still pay their hit credits and are marked, but
	/// no spins are added.
	/// </summary>
	protected virtual void TallyFreespinFeature() {
		freespinsGained = 0;
		freespinHitCreditValue = 0;
		bool featTriggered = numFreespinSymbols >= freespinSymbolsToTrigger;
		freespinFeatureTriggered = featTriggered;

		if (!featTriggered) {
			return;
		}
		if (spinType == SpinType.FREESPIN) {
			//do not retrigger
			freespinFeatureTriggered = false;
		}
		freespinsGained = freespinFeatureTriggered ? 10 : 0;
		freespinHitCreditValue = payoutData[SlotMachine.SYMBOL_FREESPIN][numFreespinSymbols-2]*spinBetLevel*scatterPayoutMult;

		for (int rNum=0; rNum<numberOfReels; rNum++) {
			for (int row=0; row<numberOfRows; row++) {
				if (slotResults[rNum,row] == SlotMachine.SYMBOL_FREESPIN) {
					slotWinningSymbols[rNum,row] = scatterWinningSymbols[rNum,row] = true;
				}
			}
		}
		anyFeatureHit = anyFeatureHit || freespinFeatureTriggered;
	}
	/// <summary>
	/// Only the symbols' hit credits are paid here, and minigameCreditValue is cleared for outside
	/// code to fill once the minigame is played. Unlike free spins, a minigame can trigger during
	/// any spin type.
	/// </summary>
	protected virtual void TallyMinigameFeature() {
		minigameCreditValue = minigameHitCreditValue = 0;
		bool featTriggered = numMinigameSymbols >= minigameSymbolsToTrigger;
		minigameFeatureTriggered = featTriggered;

		if (!featTriggered) {
			return;
		}

		minigameHitCreditValue = payoutData[SlotMachine.SYMBOL_MINIGAME][numMinigameSymbols-2]*spinBetLevel*scatterPayoutMult;

		for (int rNum=0; rNum<numberOfReels; rNum++) {
			for (int row=0; row<numberOfRows; row++) {
				if (slotResults[rNum,row] == SlotMachine.SYMBOL_MINIGAME) {
					slotWinningSymbols[rNum,row] = scatterWinningSymbols[rNum,row] = true;
				}
			}
		}
		anyFeatureHit = anyFeatureHit || minigameFeatureTriggered;
	}
	/// <summary>
	/// Each distinct line symbol on reel 0 is scored separately; wilds count on later reels but
	/// cannot start a run. If "4" appears once on reel 0, twice with wilds on reel 1, once on reel
	/// 2 and not on reel 3, the run covers 3 reels with 1 × 2 × 1 = 2 ways, paying
	/// payoutData["4"][1] × 2 × spinBetLevel.
	/// </summary>
	protected virtual void TallyWays() {
		for (int i=0; i < lineCreditValues.Length; i++)
		{
			lineCreditValues[i] = 0;
			for (int rNum=0; rNum<numberOfReels; rNum++) {
				for (int row=0; row<numberOfRows; row++) {
					waysWinningSymbols[i][rNum,row] = false;
				}
			}
		}

		int index = 0;
		List<string> runSymbols = new List<string>();
		for (int row=0; row<numberOfRows; row++) {
			if (IsLineSymbol(slotResults[0,row]) && !runSymbols.Contains(slotResults[0,row])) {
				runSymbols.Add(slotResults[0,row]);
			}
		}

		foreach(string runSymbol in runSymbols) {
			int numWaysMatching = 0;
			int rNum;
			for (rNum=0; rNum<numberOfReels; rNum++)
			{
				int symbolMatchingOnReel = 0;
				for (int rw = 0; rw<numberOfRows; rw++)
				{
					if (slotResults[rNum,rw] == runSymbol || IsWild(slotResults[rNum,rw])) {
						symbolMatchingOnReel++;
					}
				}
				if (symbolMatchingOnReel == 0)
				{
					break;
				}
				// The first matching reel sets the ways count and each later reel multiplies it by
				// its own number of matching cells.
				numWaysMatching = numWaysMatching == 0 ? symbolMatchingOnReel : numWaysMatching * symbolMatchingOnReel;
			}
			if (rNum > 1 && payoutData[runSymbol][rNum-2] > 0)
			{
				lineCreditValues[index] = (decimal)(payoutData[runSymbol][rNum-2] * numWaysMatching) * spinBetLevel;
				for (int n=0; n<rNum; n++)
				{
					for (int rw=0; rw<numberOfRows; rw++)
					{
						if (slotResults[n,rw] == runSymbol || IsWild(slotResults[n,rw]))
						{
							slotWinningSymbols[n,rw] = waysWinningSymbols[index][n,rw] = true;
						}
					}
				}
				// Only paying runs take a slot, so ways wins fill lineCreditValues from index 0
				// with no gaps.
				index++;
			}
		}
	}

	/// <summary>
	/// Runs on every Tally, so a multiplier applied with IncreaseMultiplier only lasts if it is
	/// applied after the tally.
	/// </summary>
	protected virtual void SetMultiplier() {
		creditWinningsMult = 1;
	}
	public virtual void IncreaseMultiplier(decimal factor) {
		creditWinningsMult *= factor;
	}
	#endregion

	#region additional tally after RNG control
	protected virtual void SetNearHit() {
	}
	/// <summary>
	/// Counts only line and scatter credits as a win, not feature triggers. GUARANTEE_HIT on a miss
	/// and FORCE_LOSS on a win add 1 that the final decrement cancels, so rolling repeats with no
	/// limit until the condition holds. DESIRE_MISS and DESIRE_HIT only cut the loop short once
	/// satisfied, otherwise spending their limited retries.
	/// </summary>
	protected virtual void TestRNGControl() {
		if (control==SpinControl.NATURAL) {
			rngRetriesLeft = -1;
		}
		if (rngRetriesLeft <= -1) {
			return;
		}

		//check if win exists
		bool lineWinExists = scatterCreditValue > 0;
		for (int i=0; !lineWinExists && i < numberOfLines; lineWinExists |= lineCreditValues[i] > 0, i++);

		if ((control & SpinControl.TARGET_RANGE) > 0) {
			decimal payout = CalcPayout();
			// A payout inside the range sets the count to 0, so the decrement below ends the loop
			// with this result.
			if (payout >= rngTargetRangeLow && payout <= rngTargetRangeHigh) {
				rngRetriesLeft = 0;
			}
		} else if ((control & SpinControl.GUARANTEE_HIT) > 0) {
			if (lineWinExists) {
				rngRetriesLeft = 0;
			} else {
				rngRetriesLeft++;
			}
		} else if ((control & SpinControl.DESIRE_MISS) > 0) {
			//desire miss, but let it slide downhill
			if (!lineWinExists) {
				rngRetriesLeft = 0;
			}
		} else if ((control & SpinControl.DESIRE_HIT) > 0) {
			if (lineWinExists) {
				rngRetriesLeft = 0;
			}
		}
		//a forced loss keeps retrying while a win exists
		if ((control & SpinControl.FORCE_LOSS) > 0 && lineWinExists) {
			rngRetriesLeft++;
		}
			
		//always apply
		rngRetriesLeft--;
	}

	protected virtual void AddNearMisses() {
	}

	/// <summary>
	/// Free spins are queued at this spin's bet level, with the line level the player has selected
	/// when they are queued.
	/// </summary>
	protected virtual void ActuateResults() {
		if (freespinsGained > 0) {
			InsertToken(SpinType.FREESPIN, spinBetLevel, freespinsGained);
		}
		if (freespinFeatureTriggered) {
			startingFreespinCount = freespinsGained;
			freespinRetryCount = 0;
		}
	}
	#endregion

	#region payout logging
	/// <summary>
	/// Sums every credit source, including any minigame prize recorded since the last tally, then
	/// applies the multiplier.
	/// </summary>
	protected virtual decimal CalcPayout()
	{
		decimal total  = 0;
		foreach(decimal line in lineCreditValues) {
			total += line;
		}
		total += scatterCreditValue;
		total += freespinHitCreditValue;
		total += minigameHitCreditValue;
		total += minigameCreditValue;
		total *= creditWinningsMult;
		return total;
	}
	/// <summary>
	/// On a respin the win builds on the previous one: a lastWin of 50 followed by a respin paying
	/// 20 gives 70. Free-spin payouts also add to totalFreespinPayout, which RetryFreespins takes
	/// back.
	/// </summary>
	protected virtual void SetFinalPayout()		
	{
		decimal prevWin = 0;
		if (spinType == SpinType.RESPIN) {
			prevWin = lastWin;
		}
		finalCreditPayout = CalcPayout();

		//if not 0 (has a win) save to last win
		if (finalCreditPayout > 0) {
			lastWin = finalCreditPayout+prevWin;
		}

		if (spinType == SpinType.FREESPIN) {
			totalFreespinPayout += finalCreditPayout;
		}
	}
	/// <summary>
	/// With dalneVexFactor 6, bet level 1 and betBaseMult 20, the flag needs a payout of 120 or
	/// more; free spins never set it by spin type, and triggering free spins clears it.
	/// </summary>
	protected virtual void SetDalneVex() {
		dalneVex = (spinType == SpinType.NORMAL || spinType == SpinType.BONUS || spinType == SpinType.RESPIN) && finalCreditPayout >= dalneVexFactor * spinBetLevel * betBaseMult;
		// Dalnevex shouldn't be shown in case of freespin feature triggered
		if (freespinFeatureTriggered) {
			dalneVex = false;
		}
	}
	protected virtual void LogHistory() {
		if (spinType != SpinType.NORMAL) {
			return;
		}
	}
	#endregion

	#region stats logging
	/// <summary>
	/// BONUS spins count toward the main-game figures; minigame winnings are split out after the
	/// multiplier. Tournament spins are not sampled.
	/// </summary>
	protected virtual void LogSample() {
		if (spinType == SpinType.TOURNAMENT) { return; }

		//main game & respin
		if (spinType == SpinType.NORMAL || spinType == SpinType.BONUS) {
			sampleSpend += spinBetLevel*betBaseMult;
			sampleMG_Spins++;
			if (finalCreditPayout > 0 || freespinFeatureTriggered || minigameFeatureTriggered) {
				sampleMG_Hits++;
			}
			decimal minigameWinnings = (minigameCreditValue+minigameHitCreditValue)*creditWinningsMult;
			sampleMG_Win += finalCreditPayout-minigameWinnings;
			sampleMG_SecWin += minigameWinnings;
			if (freespinFeatureTriggered) {
				sampleMG_PriTrigs++;
			}
			if (minigameFeatureTriggered) {
				sampleMG_SecTrigs++;
			}
		}
		if (spinType == SpinType.RESPIN) {
			sampleMG_Respins++;
			if (finalCreditPayout > 0 || freespinFeatureTriggered || minigameFeatureTriggered) {
				sampleMG_RespinHits++;
			}
			decimal minigameWinnings = (minigameCreditValue+minigameHitCreditValue)*creditWinningsMult;
			sampleMG_RespinWin += finalCreditPayout-minigameWinnings;
			sampleMG_RespinSecWin += minigameWinnings;

			if (freespinFeatureTriggered) {
				sampleMG_RespinPriTrigs++;
			}
			if (minigameFeatureTriggered) {
				sampleMG_RespinSecTrigs++;
			}
		}
		//free matches
		if (spinType == SpinType.FREESPIN) {
			//subtract credits gained via concurrent use of other features
			sampleFG_Spins++;
			// Uses the symbol count instead of freespinFeatureTriggered, because
			// TallyFreespinFeature clears that flag during free spins.
			if (finalCreditPayout > 0 || numFreespinSymbols >= freespinSymbolsToTrigger || minigameFeatureTriggered) {
				sampleFG_Hits++;
			}
			decimal minigameWinnings = (minigameCreditValue+minigameHitCreditValue)*creditWinningsMult;
			sampleFG_Win += finalCreditPayout-minigameWinnings;
			sampleFG_SecWin += minigameWinnings;

			if (numFreespinSymbols >= freespinSymbolsToTrigger) {
				sampleFG_PriTrigs++;
			}
			if (minigameFeatureTriggered) {
				sampleFG_SecTrigs++;
			}
		}
		//threshold spending
		if (spinType == SpinType.NORMAL) {
			sampleStatSpendCount++;
			sampleStatSpend = spinBetLevel*betBaseMult;
		}
		sampleStatResult += finalCreditPayout;
		// A session closes when no tokens remain and the spin is not BONUS. The ratio is compared
		// in ascending order and stops at the first threshold not reached: result 100 on spend 40
		// gives 2.5, incrementing the first 16 counts, while a zero result increments none.
		if (NextToken() == SpinType.NONE && spinType != SpinType.BONUS && sampleStatSpend > 0) {
			for (int i=0; i<sampleStatThresholds.Length; i++) {
				if (sampleStatThresholds[i] <= sampleStatResult/sampleStatSpend) {
					sampleStatCounts[i]++;
				} else {
					break;
				}
			}
			sampleStatResult = 0;
		}
	}
	#endregion
	#endregion

	#region cheating slot results
	/// <summary>
	/// Keeps the five symbol counters in step with the grid; codes missing from allSymbols are
	/// ignored. Winning grids and credit values are not touched, so a Tally afterwards is needed
	/// for the change to pay.
	/// </summary>
	public virtual void SetSymbol(int reel, int row, string symbol) {
		if (!allSymbols.Contains(symbol)) {
			return;
		}
		//remove type counters
		if (slotResults[reel,row] == SlotMachine.SYMBOL_FREESPIN)
			numFreespinSymbols--;
		if (slotResults[reel,row] == SlotMachine.SYMBOL_MINIGAME)
			numMinigameSymbols--;
		if (slotResults[reel,row] == SlotMachine.SYMBOL_SCATTER)
			numScatterSymbols--;
		if (slotResults[reel,row] == SlotMachine.SYMBOL_WILD)
			numWildSymbols--;
		if (slotResults[reel,row] == SlotMachine.SYMBOL_XP)
			numRubySymbols--;

		//change symbol
		slotResults[reel,row] = symbol;

		//add type counters
		if (symbol == SlotMachine.SYMBOL_FREESPIN)
			numFreespinSymbols++;
		if (symbol == SlotMachine.SYMBOL_MINIGAME)
			numMinigameSymbols++;
		if (symbol == SlotMachine.SYMBOL_SCATTER)
			numScatterSymbols++;
		if (symbol == SlotMachine.SYMBOL_WILD)
			numWildSymbols++;
		if (symbol == SlotMachine.SYMBOL_XP)
			numRubySymbols++;
	}
	/// <summary>
	/// Each free-spin or minigame cell becomes a random line symbol through SetSymbol, so the
	/// counters drop to match.
	/// </summary>
	public virtual void WipeBonusSymbols() {
		for (int i = 0; i < numberOfReels; i++) {
			for (int j = 0; j < numberOfRows; j++) {
				if (slotResults[i, j] == SlotMachine.SYMBOL_FREESPIN || slotResults[i, j] == SlotMachine.SYMBOL_MINIGAME) {
					//wipe
					SetSymbol (i, j, RandomLineSymbol ());

				}
			}
		}
	}
	/// <summary>
	/// Clears bonus symbols, then rewrites every cell of reels 0 and 1 with line symbols drawn from
	/// one RandomSet over lineSymbols indexes; since every run starts on reel 0, these two reels
	/// decide whether any line pays.
	/// </summary>
	public virtual void SetLoss()
	{
		//take out any special symbols
		WipeBonusSymbols();

		//get two reels with no line wins
		RandomSet choice = new RandomSet();
		choice.addIntRange(0, lineSymbols.Count-1);
		for (int i = 0; i < 2; i++) {
			for (int row = 0; row < numberOfRows; row++) {
				SetSymbol (i, row, lineSymbols [choice.roll (false)]);
			}
		}
	}
	/// <summary>
	/// n is the reel where runs must stop, so it must be between 1 and numberOfReels-1. Wilds on
	/// reel n-1 are replaced, the symbols left on reel n-1 are marked used in the set, and reel n
	/// is refilled from the same set.
	/// </summary>
	public virtual void SetMaxLineLength(int n)
	{
		RandomSet choice = new RandomSet();
		choice.addIntRange(0, lineSymbols.Count-1);
		for (int row = 0; row < numberOfRows; row++) {
			choice.use(lineSymbols.IndexOf(slotResults [n-1, row]));
			if (IsWild(slotResults[n-1,row])) {
				SetSymbol (n-1, row, lineSymbols [choice.roll (false)]);
			}
		}
		for (int row = 0; row < numberOfRows; row++) {
			SetSymbol (n, row, lineSymbols [choice.roll (false)]);
		}
	}
	public virtual void AddLineWin(int length, int minSymbolIndex, int maxSymbolIndex, float wildRate) {
		int winSymbol = RandomSet.singleInRange (minSymbolIndex, maxSymbolIndex);
		int winningLine = RandomSet.singleInRange (0, spinLineLevel-1);
		for (int r = 0; r < length; r++) {
			// Each cell except the last of the run becomes a wild with probability wildRate, so
			// the run always ends on the chosen symbol; with length 3 only the first two cells can
			// turn wild.
			SetSymbol (r, lineStrings [winningLine] [r], UnityEngine.Random.Range(0f, 1f) < wildRate && r<length-1 ? SlotMachine.SYMBOL_WILD : lineSymbols [winSymbol]);
		}
	}
	/// <summary>
	/// Places minigame symbols at random cells until the trigger count is met; landing on a cell
	/// that already holds one does not raise the count, so the loop simply picks again.
	/// </summary>
	public virtual void AddMinigameScatter() {
		if (!allSymbols.Contains(SlotMachine.SYMBOL_MINIGAME)) {
			return;
		}
		while (numMinigameSymbols < minigameSymbolsToTrigger) {
			SetSymbol (RandomSet.singleInRange (0, numberOfReels - 1), RandomSet.singleInRange (0, numberOfRows - 1), SlotMachine.SYMBOL_MINIGAME);
		}
	}
	public virtual void AddFreespinScatter()
	{
		if (!allSymbols.Contains(SlotMachine.SYMBOL_FREESPIN)) {
			return;
		}
		//do not add; freespins cannot trigger new freespin games
		if (spinType == SlotMachine.SpinType.FREESPIN) {
			return;
		}
		while(numFreespinSymbols<freespinSymbolsToTrigger) {
			SetSymbol(RandomSet.singleInRange(0, numberOfReels-1), RandomSet.singleInRange(0,numberOfRows-1), SlotMachine.SYMBOL_FREESPIN);
		}
	}
	/// <summary>
	/// Steps through reels by a random stride from a random start, putting a free-spin symbol on
	/// any reel without one until the count is one short of a trigger. With 5 reels, start 3 and
	/// stride 2 the visit order is 3, 0, 2, 4, 1; the modulo keeps the reel below numberOfReels, so
	/// only reaching the count ends the loop.
	/// </summary>
	public virtual void SetFreespinNearMiss() {

		if (!allSymbols.Contains(SlotMachine.SYMBOL_FREESPIN)) {
			return;
		}
		//do not add; freespins cannot trigger new freespin games
		if (spinType == SlotMachine.SpinType.FREESPIN) {
			return;
		}
		int step = RandomSet.singleInRange(1, 4);
		int startReel = RandomSet.singleInRange(0, numberOfReels-1);
		while(startReel<numberOfReels && numFreespinSymbols<freespinSymbolsToTrigger-1) {
			int row = 0;
			while(row<numberOfRows && slotResults[startReel,row] != SlotMachine.SYMBOL_FREESPIN)
				row++;
			if (row == numberOfRows)
				SetSymbol(startReel, RandomSet.singleInRange(0,numberOfRows-1), SlotMachine.SYMBOL_FREESPIN);
			startReel = (startReel+step)%numberOfReels;
		}
	}
	/// <summary>
	/// Same stepping as SetFreespinNearMiss, with minigame symbols stopping one short of the
	/// minigame trigger.
	/// </summary>
	public virtual void SetMinigameNearMiss() {
		if (!allSymbols.Contains(SlotMachine.SYMBOL_MINIGAME)) {
			return;
		}
		//do not add; freespins cannot trigger new freespin games
		if (spinType == SlotMachine.SpinType.FREESPIN) {
			return;
		}
		int step = RandomSet.singleInRange(1, 4);
		int startReel = RandomSet.singleInRange(0, numberOfReels-1);
		while(startReel<numberOfReels && numMinigameSymbols<minigameSymbolsToTrigger-1) {
			int row = 0;
			while(row<numberOfRows && slotResults[startReel,row] != SlotMachine.SYMBOL_MINIGAME)
				row++;
			if (row == numberOfRows)
				SetSymbol(startReel, RandomSet.singleInRange(0,numberOfRows-1), SlotMachine.SYMBOL_MINIGAME);
			startReel = (startReel+step)%numberOfReels;
		}
	}
	/// <summary>
	/// Same stepping, stopping at 2 scatters, the minimum that TallyScatter pays for.
	/// </summary>
	public virtual void SetScatterNearMiss()
	{
		if (!allSymbols.Contains(SlotMachine.SYMBOL_SCATTER)) {
			return;
		}
		//do not add; freespins cannot trigger new freespin games
		if (spinType == SlotMachine.SpinType.FREESPIN) {
			return;
		}
		int step = RandomSet.singleInRange(1, 4);
		int startReel = RandomSet.singleInRange(0, numberOfReels-1);
		while(startReel<numberOfReels && numScatterSymbols<2) {
			int row = 0;
			while(row<numberOfRows && slotResults[startReel,row] != SlotMachine.SYMBOL_SCATTER)
				row++;
			if (row == numberOfRows)
				SetSymbol(startReel, RandomSet.singleInRange(0,numberOfRows-1), SlotMachine.SYMBOL_SCATTER);
			startReel = (startReel+step)%numberOfReels;
		}
	}
	/// <summary>
	/// Clears wilds on reels 0 and 1 and marks their symbols used, then writes one drawn symbol
	/// along a bet line on every reel except one of those two. If reel 0 is skipped, the run fails
	/// at its start; if reel 1 is skipped, the run stops after one reel, so the line looks close
	/// but does not pay.
	/// </summary>
	public virtual void SetLineNearMiss()
	{
		int bottomLineIndex = lineSymbols.Count-1;
		RandomSet choice = new RandomSet();
		for (int i = 0; i <= bottomLineIndex; i++)
			choice.add(i,i);
		for (int i = 0; i < 2; i++) {
			for (int row = 0; row < numberOfRows; row++) {
				if (slotResults [i, row] == SlotMachine.SYMBOL_WILD) {
					SetSymbol (i, row, lineSymbols [choice.roll (false)]);
				} else {
					choice.use (lineSymbols.IndexOf (slotResults [i, row]));
				}
			}
		}
		string matchingSymbol = lineSymbols [choice.roll (false)];
		int baseReel = RandomSet.singleInRange (0, 1);
		int matchingLine = RandomSet.singleInRange (0, spinLineLevel-1);
		for (int reel = 0; reel < numberOfReels; reel++) {
			if (reel != baseReel) {
				SetSymbol (reel, lineStrings [matchingLine] [reel], matchingSymbol);
			}
		}
	}
	public virtual void AddScatter()
	{
		if (!allSymbols.Contains(SlotMachine.SYMBOL_SCATTER)) {
			return;
		}
		// Stops at 3 scatters; cells already holding a scatter do not add to the count, so the
		// loop picks again.
		while(numScatterSymbols<3) {
			SetSymbol(RandomSet.singleInRange(0, numberOfReels-1), RandomSet.singleInRange(0,numberOfRows-1), SlotMachine.SYMBOL_SCATTER);
		}
	}
	/// <summary>
	/// Adds wilds at random cells until at least count are present, and never removes any.
	/// </summary>
	public virtual void SetWildCount(int count)
	{
		if (!allSymbols.Contains(SlotMachine.SYMBOL_WILD)) {
			return;
		}
		while(numWildSymbols<count) {
			SetSymbol(RandomSet.singleInRange(0, numberOfReels-1), RandomSet.singleInRange(0,numberOfRows-1), SlotMachine.SYMBOL_WILD);
		}
	}
	/// <summary>
	/// Candidate cells are encoded as reel * numberOfRows + row; with 3 rows, position 7 is reel 2,
	/// row 1. Returns false when every free cell is winning or locked. The cell is marked winning
	/// afterwards, so repeated calls never pick it again.
	/// </summary>
	public virtual bool AddGameFeatureSymbol(string symbol)
	{
		RandomSet positions = new RandomSet();
		for (int reel = 0; reel < numberOfReels; reel++) {
			if (!reelsLocked[reel]) {
				for (int row = 0; row < numberOfRows; row++) {
					if (!slotWinningSymbols [reel, row] && !symbolsLocked [reel, row]) {
						positions.add (reel * numberOfRows + row, 1);
					}
				}
			}
		}
		if (positions.count() <= 0)
			return false;
		int pos = positions.roll(false);
		int reel2 = pos / numberOfRows;
		int row2 = pos % numberOfRows;
		SetSymbol (reel2, row2, symbol);
		// The assignment evaluates to true, so any placed symbol returns true.
		return slotWinningSymbols[reel2,row2] = scatterWinningSymbols[reel2,row2]=true;
	}
	/// <summary>
	/// A count of numberOfReels or more forces a hit: the count is capped and the symbols are
	/// marked winning. Otherwise cells already part of a win are excluded. After a forced hit Tally
	/// runs again. The excitement pass then walks reels from 0 and stops at the first without a
	/// jackpot symbol, so the last reel's anticipation cue is set only when every earlier reel had
	/// one.
	/// </summary>
	public virtual void AddJackpotSymbols(int count)
	{
		jackpotHit=false;
		if (count >= numberOfReels) { 
			count = numberOfReels;
			jackpotHit=true; // force jp hit
		}

		RandomSet reelPicker = new RandomSet();
		reelPicker.addIntRange(0, numberOfReels-1);

		RandomSet rowPicker = new RandomSet();
		rowPicker.addIntRange(0, numberOfRows-1);

		while (count > 0) {
			int reel = reelPicker.roll(false);
			rowPicker.reset();
			if (!jackpotHit)
			{
				for(int i=0;i<numberOfRows;i++)
				{
					if(slotWinningSymbols[reel,i])
						rowPicker.use(i);
				}
			}
			if (rowPicker.count() > 0) {
				int row = rowPicker.roll(false);
				SetSymbol(reel, row, SlotMachine.SYMBOL_JACKPOT);
				if (jackpotHit)
				{
					slotWinningSymbols[reel,row] = scatterWinningSymbols[reel,row]=true;
				}
			}
			count--;
		}

		if (jackpotHit)
		{
			Tally();
		}

		for (int reel = 0; reel < numberOfReels; reel++) {
			if (reel == numberOfReels-1) {
				reelSpinEffects[reel] = ReelSpinEffect.ANTICIPATE_WHEN_REACHED;
			}
			bool exciteNext = false;
			for (int row = 0; row < numberOfRows; row++) {
				if (slotResults[reel,row] == SlotMachine.SYMBOL_JACKPOT) {
					excitedSymbols[reel,row] = exciteNext = true;
				}
			}
			if (!exciteNext) {
				break;
			}
		}
	}

	/// <summary>
	/// Allowed once per free-spin run: the counter is reset only when a new free-spin feature
	/// triggers or a non-free spin is prepared. Credits already won in the run are taken back and
	/// the starting number of free spins is queued again.
	/// </summary>
	public virtual void RetryFreespins() {
		//can only do this once per freespin spin
		if (freespinRetryCount > 0) {
			return;
		}
		freespinRetryCount++;

		PlayerScore.Instance.RemoveCredits(totalFreespinPayout);
		totalFreespinPayout = 0;
		InsertToken(SpinType.FREESPIN, spinBetLevel, startingFreespinCount);
	}
	#endregion

	#region debug
	/// <summary>
	/// Rows outside the visible window are read from the strip around the stop, wrapping both ways:
	/// with stop 0 and a strip of 20, row -1 reads strip index 19. Grid edits from SetSymbol show
	/// only for visible rows.
	/// </summary>
	public virtual string GetSymbol(int reel, int row) {
		if (row >=0 && row<numberOfRows) {
			return slotResults[reel, row];
		} else {
			string[] reelData = reelsData[(reel + currentReelData * numberOfReels)];
			row += stops[reel];
			while (row < 0) {
				row += reelData.Length;
			}
			return reelData[row % reelData.Length];
		}
	}
	#endregion

	#region sampling rng: freespin and minigame games
	/// <summary>
	/// Prizes under 10 are floored to one decimal: 7.36 becomes 7.3. Larger prizes are scaled below
	/// 100 and the fraction rounds up at random: 4567 becomes 45.67 × 100, paying 4600 with
	/// probability 0.67 and otherwise 4500. With trunc set, it always floors.
	/// </summary>
	public virtual decimal calcMinigameWinnings(decimal win, bool trunc=false) {
		decimal additiveModifier = minigameHitrate*minigameRTP*spinBetLevel*scatterPayoutMult;
		//minigames played outside the core spin use a fixed value
		if (!SlotsEngine.Instance.HasState(SlotsEngine.State.MINIGAME)) {
			additiveModifier = Economy.independentMinigameValue;
		}

		//prize = win * additiveModifier
		decimal prize = win*additiveModifier;

		//return small prizes truncated to 1 decimal point
		if (prize < 10) {
			return Math.Floor(prize*10)/10;
		}
		//small-value output is okay, but huge payouts will have trailing zeroes
		decimal payoutModifier = 1;
		while (prize >= 100) {
			prize /= 10;
			payoutModifier *= 10;
		}
		decimal partialPayout = prize-Math.Floor(prize);
		if (!trunc && (decimal)rand.NextDouble() < partialPayout ) {
			prize += 1;
		}
		return Math.Floor(prize)*payoutModifier;
	}
	/// <summary>
	/// A hit starts a new age-0 entry; the high check is true while more than two recent hits are
	/// still inside the window.
	/// </summary>
	protected virtual void hitFreespin() {
		freespinHistory.Add(0);
	}
	/// <summary>
	/// Low means the early countdown has finished and no hit remains inside the window.
	/// </summary>
	protected virtual bool isLowFreespin() {
		return (historyFresh <= 0 && freespinHistory.Count < 1);
	}
	protected virtual bool isHighFreespin() {
		return freespinHistory.Count > 2;
	}
	protected virtual void hitMinigame() {
		minigameHistory.Add(0);
	}
	protected virtual bool isLowMinigame() {
		return (historyFresh <= 0 && minigameHistory.Count < 1);
	}
	protected virtual bool isHighMinigame() {
		return minigameHistory.Count > 2;
	}
	/// <summary>
	/// The window is 1.5 times the configured hit rate: a free-spin hit rate of 120 makes entries
	/// expire at age 180. Players at or below the FTUX level use a fixed window of 30.
	/// </summary>
	protected virtual void advanceHistories() {
		if (historyFresh > 0) {
			historyFresh--;
		}
		decimal maxFreegamesMiss = freespinHitrate*15*.1M;
		decimal maxMinigamesMiss = minigameHitrate*15*.1M;

		if (App.Player.level <= SlotsRNGGod.maxFTUXLevel) {
			maxMinigamesMiss = maxFreegamesMiss = 30;
		}

		// Walks backwards so RemoveAt does not skip the entry that moves into the removed slot.
		for (int i=freespinHistory.Count-1; i>=0; i--) {
			if ((decimal)(freespinHistory[i]=freespinHistory[i]+1) >= maxFreegamesMiss ) {
				freespinHistory.RemoveAt(i);
			}
		}
		for (int i=minigameHistory.Count-1; i>=0; i--) {
			if ((decimal)(minigameHistory[i]=minigameHistory[i]+1) >= maxMinigamesMiss ) {
				minigameHistory.RemoveAt(i);
			}
		}
	}
	#endregion

	#region sampling rng: payline hitrate
	/// <summary>
	/// Spins with fewer than all lines bet are ignored. Every existing entry ages by one and
	/// expires at hitrateWindow, so with 35 an entry added now is dropped on the 35th later counted
	/// spin.
	/// </summary>
	protected virtual void hitrateAdd(bool didhit) {
		//only spins with all lines bet are counted
		if (spinLineLevel < numberOfLines) {
			return;
		}
		//push "miss" counts to prepare a place in queue
		for (int i=hitrateHits.Count-1; i>=0; i--) {
			int val = hitrateHits[i] + 1;
			hitrateHits[i] = val;
			if (val >= hitrateWindow) {
				hitrateHits.RemoveAt(i);
			}
		}
		for (int i=hitrateMisses.Count-1; i>=0; i--) {
			int val = hitrateMisses[i] + 1;
			hitrateMisses[i] = val;
			if (val >= hitrateWindow) {
				hitrateMisses.RemoveAt(i);
			}
		}

		if (didhit) {
			hitrateHits.Add(0);
		} else {
			hitrateMisses.Add(0);
		}
	}
	/// <summary>
	/// With hitrateAvg 0.3 and the default limits, a rolling rate above 0.36 asks for a miss, below
	/// 0.255 asks for a hit, and anything between is left natural.
	/// </summary>
	protected virtual SpinControl hitrateNext() {
		if (spinLineLevel < numberOfLines) {
			return SpinControl.NATURAL;
		}
		int total = hitrateHits.Count + hitrateMisses.Count;
		if (total < hitrateFresh) {
			return SpinControl.NATURAL;
		}
		decimal hitrate = ((decimal)hitrateHits.Count)/((decimal)total);
		if (hitrate > hitrateAvg * hitrateHighLimit) {
			return SpinControl.DESIRE_MISS;
		} else if (hitrate < hitrateAvg * hitrateLowLimit) {
			return SpinControl.DESIRE_HIT;
		}
		return SpinControl.NATURAL;
	}
	#endregion

	#region sampling rng: ftux control
	/// <summary>
	/// Acts only when the player cannot afford the lowest bet: with a lowest price of 20 and 5
	/// credits, the target is a win of at least 15, capped at the larger of twice the current price
	/// and 100 times the lowest price.
	/// </summary>
	protected virtual SpinControl checkEarlySessionControl() {
		//only for early session spins
		if (SlotsRNGGod.earlySessionSpins <= 0) {
			return SpinControl.NATURAL;
		}
		SlotsRNGGod.earlySessionSpins--;
		decimal required = PlayPriceForBetLevel(Economy.getBet(0)) - App.Player.credits;
		if (required <= 0) {
			return SpinControl.NATURAL;
		}
		rngTargetRangeLow = required;
		rngTargetRangeHigh = Math.Max(currentPlayPrice*2,PlayPriceForBetLevel(Economy.getBet(0))*100);
		rngRetriesLeft = 1000;
		return SpinControl.TARGET_RANGE;
	}
	/// <summary>
	/// Applies only to low-level players holding under twice the starting credits. A player who
	/// cannot afford the current bet is given a target win: 3 times the lowest price at the lowest
	/// bet, 2 times up to the third bet level, and 1 time above that, with proportionally more
	/// retries.
	/// </summary>
	protected virtual SpinControl runFTUX() {
		if (App.Player.level > SlotsRNGGod.maxFTUXLevel) {
			return SpinControl.NATURAL;
		}
		if (App.Player.credits >= Economy.initialCredits*2) {
			return SpinControl.NATURAL;
		}
		if (App.Player.credits < currentPlayPrice) {
			int mod = 1;
			if (currentPlayPrice <= PlayPriceForBetLevel(Economy.getBet(0))) { //x1 bet
				mod = 3; //3 times required
			} else if (currentPlayPrice <= PlayPriceForBetLevel(Economy.getBet(2))) { //x10 bet
				mod = 2; //2 times required
			} //else bet is x100; 1 times required
			rngTargetRangeLow = PlayPriceForBetLevel(Economy.getBet(0))*mod;
			rngTargetRangeHigh = currentPlayPrice*1000;//generous
			rngRetriesLeft = 3000*mod;
			return SpinControl.TARGET_RANGE;
		} else {
			return SpinControl.DESIRE_HIT;
		}
	}
	/// <summary>
	/// For a set number of spins after a purchase: if the player cannot afford the current bet, the
	/// target is a win of at least the lowest bet's price; otherwise a hit is preferred.
	/// </summary>
	protected virtual SpinControl runRecentPurchase() {
		if (SlotsRNGGod.recentPurchaseSpins <= 0) {
			return SpinControl.NATURAL;
		}
		SlotsRNGGod.recentPurchaseSpins--;
		if (App.Player.credits < currentPlayPrice) {
			rngTargetRangeLow = PlayPriceForBetLevel(Economy.getBet(0));
			rngTargetRangeHigh = currentPlayPrice*1000;//generous
			rngRetriesLeft = 1000;
			return SpinControl.TARGET_RANGE;
		} else {
			return SpinControl.DESIRE_HIT;
		}
	}
	/// <summary>
	/// While the engine's debug flag is on, every normal spin targets at least a big win by the
	/// dalneVexFactor rule.
	/// </summary>
	protected virtual SpinControl runDebugOverrides() {
		if (!SlotsEngine.Instance.debugGetBigWins) {
			return SpinControl.NATURAL;
		}

		rngTargetRangeLow = currentPlayPrice * dalneVexFactor;
		rngTargetRangeHigh = rngTargetRangeLow * 100000;
		rngRetriesLeft = 1000;
		return SpinControl.TARGET_RANGE;
	}
	#endregion

	#region sampling rng: freespin ftux
	/// <summary>
	/// Keeps free spins on track for 10 times the price. With a price of 50 the requirement is 500;
	/// after 100 won, 400 remain, so the needed rate is 0.8. With 6 of 10 spins still queued the
	/// rate is 0.6, so this spin must pay at least (0.8 - 0.6) × 400 = 80.
	/// </summary>
	protected virtual SpinControl runFreespinFtuxControl() {
		//early-level players, or a first retry of free spins, get a guaranteed minimum
		if (App.Player.level <= SlotsRNGGod.maxFTUXLevel
			|| (freespinRetryCount > 0 
			&& PlayerPrefs.GetInt("got_retry_bonus",0) == 0)
			) {
			//guarantee player 10x the bet
			decimal requirement = Math.Max(currentPlayPrice, 1)*10;
			//remove what they've already won
			decimal remainingDemand = requirement - totalFreespinPayout;
			//at least 10 for consideration (what if user max-level has 20 freegames?)
			decimal startingCount = startingFreespinCount == 0 ? 10 : startingFreespinCount;
			//current rate
			decimal rate = ((decimal)GetTokenCount(SpinType.FREESPIN))/startingCount; 
			//need rate
			decimal neededRate = remainingDemand/requirement;
			if (rate < neededRate) {
				rngTargetRangeLow = (neededRate - rate)*remainingDemand;
				rngTargetRangeHigh = currentPlayPrice*1000;//generous
				rngRetriesLeft = 1000;
				return SpinControl.TARGET_RANGE;
			}
		}
		return SpinControl.NATURAL;
	}
	/// <summary>
	/// The ad flag is consumed here, so one watched ad guarantees exactly one winning normal spin.
	/// </summary>
	protected virtual SpinControl runAdBoosts() {
		if (AdsWrapper.ReadyToGuaranteeAWin) {
			AdsWrapper.ReadyToGuaranteeAWin=false;
			AdsWrapper.FTUXWatchingVideoApplied = true;
			return SpinControl.GUARANTEE_HIT;
		} else {			
			return SpinControl.NATURAL;
		}
	}
	#endregion

	#region rng sampling
	/// <summary>
	/// Only the per-category sample counters are cleared; the threshold statistics keep
	/// accumulating.
	/// </summary>
	public virtual void ResetSampling() {
		sampleSpend = 0;
		sampleMG_Spins = 0;
		sampleMG_Hits = 0;
		sampleMG_Win = 0;
		sampleMG_PriTrigs = 0;
		sampleMG_SecTrigs = 0;
		sampleMG_SecWin = 0;
		sampleMG_Respins = 0;
		sampleMG_RespinHits = 0;
		sampleMG_RespinWin = 0;
		sampleMG_RespinPriTrigs = 0;
		sampleMG_RespinSecTrigs = 0;
		sampleMG_RespinSecWin = 0;
		sampleFG_Spins = 0;
		sampleFG_Hits = 0;
		sampleFG_Win = 0;
		sampleFG_PriTrigs = 0;
		sampleFG_SecTrigs = 0;
		sampleFG_SecWin = 0;
		sampleFG_Respins = 0;
		sampleFG_RespinHits = 0;
		sampleFG_RespinWin = 0;
		sampleFG_RespinPriTrigs = 0;
		sampleFG_RespinSecTrigs = 0;
		sampleFG_RespinSecWin = 0;
	}
	public string outof(decimal top, decimal bot) {
		return perc(top,bot)+" ("+top+" / "+bot+")";
	}
	/// <summary>
	/// Decimal division by a zero denominator throws DivideByZeroException, so callers pass these
	/// helpers nonzero counts.
	/// </summary>
	public string perc(decimal top, decimal bot) {
		return (Math.Round(((decimal)100)*top/bot,2)).ToString()+"%";
	}
	public string div(decimal top, decimal bot) {
		return (Math.Round(top/bot,2)).ToString();
	}
	/// <summary>
	/// Every percentage here is of sampleSpend, so at least one NORMAL or BONUS spin must be
	/// sampled first; the hit-rate and trigger lines are printed only when their counts are
	/// nonzero.
	/// </summary>
	public virtual void PrintSampling() {
		int totalSpins = sampleMG_Spins+sampleMG_Respins+sampleFG_Spins+sampleFG_Respins;

		decimal machineTake = sampleMG_Win+sampleMG_RespinWin+sampleMG_SecWin+sampleMG_RespinSecWin+sampleFG_Win+sampleFG_RespinWin+sampleFG_SecWin+sampleFG_RespinSecWin;
		string output = "^v^v^v  Sampled "+totalSpins+" Spins in "+type.ToString()+" v^v^v^\n";
		output += "    machine RTP  --  "+perc(machineTake,sampleSpend)+"\n";
		output += "        MG             :  "+perc(sampleMG_Win,sampleSpend)+"\n";
		if (sampleMG_SecWin > 0) {
			output += "        MG feature     :  "+perc(sampleMG_SecWin,sampleSpend)+"\n";
		}
		if (sampleMG_RespinWin > 0) {
			output += "        respin         :  "+perc(sampleMG_RespinWin,sampleSpend)+"\n";
		}
		if (sampleMG_RespinSecWin > 0) {
			output += "        respin feature :  "+perc(sampleMG_RespinSecWin,sampleSpend)+"\n";
		}
		if (sampleFG_Win > 0) {
			output += "        FG             :  "+perc(sampleFG_Win,sampleSpend)+"\n";
		}
		if (sampleFG_SecWin > 0) {
			output += "        FG feature     :  "+perc(sampleFG_SecWin,sampleSpend)+"\n";
		}
		if (sampleFG_RespinWin > 0) {
			output += "        FG respin      :  "+perc(sampleFG_RespinWin,sampleSpend)+"\n";
		}
		if (sampleFG_RespinSecWin > 0) {
			output += "        FG respin feat :  "+perc(sampleFG_RespinSecWin,sampleSpend)+"\n";
		}

		output += "\n";
		output += "    Main Game\n";
		if (sampleMG_Hits > 0)
			output += "        hitrate        :  "+perc(sampleMG_Hits,sampleMG_Spins)+", every "+div(sampleMG_Spins,sampleMG_Hits)+"\n";
		if (sampleMG_PriTrigs > 0)
			output += "        FG trig rate   :  every "+div(sampleMG_Spins,sampleMG_PriTrigs)+"\n";
		if (sampleMG_SecTrigs > 0)
			output += "        feat trig rate :  every "+div(sampleMG_Spins,sampleMG_SecTrigs)+"\n";
		if (sampleMG_Respins > 0) {
			output += "        respin rate    :  "+perc(sampleMG_Respins,sampleMG_Respins+sampleMG_Spins)+" of MG spins are respins\n";
			if (sampleMG_RespinHits > 0)
				output += "        respin hitrate :  "+perc(sampleMG_RespinHits,sampleMG_Respins)+", every "+div(sampleMG_Respins,sampleMG_RespinHits)+"\n";
			if (sampleMG_RespinPriTrigs > 0)
				output += "        respin FG trig rate:  every "+div(sampleMG_Respins,sampleMG_RespinPriTrigs)+"\n";
			if (sampleMG_RespinSecTrigs > 0)
				output += "        respin feature trig rate:  every"+div(sampleMG_Respins,sampleMG_RespinSecTrigs)+"\n";
		}
		if (sampleFG_Spins > 0) {
			output += "    Free Game\n";
			if (sampleFG_Hits > 0)
				output += "        hitrate        :  "+perc(sampleFG_Hits,sampleFG_Spins)+", every "+div(sampleFG_Spins,sampleFG_Hits)+"\n";
			if (sampleFG_PriTrigs > 0)
				output += "        FG retrig rate :  every "+div(sampleFG_Spins,sampleFG_PriTrigs)+"\n";
			if (sampleFG_SecTrigs > 0)
				output += "        feat trig rate :  every "+div(sampleFG_Spins,sampleFG_SecTrigs)+"\n";
			if (sampleFG_Respins > 0) {
				output += "        respin rate    :  "+perc(sampleFG_Respins,sampleFG_Respins+sampleFG_Spins)+" of FG spins are respins\n";
				if (sampleFG_RespinHits > 0)
					output += "        respin hitrate :  "+perc(sampleFG_RespinHits,sampleFG_Respins)+", every "+div(sampleFG_Respins,sampleFG_RespinHits)+"\n";
				if (sampleFG_RespinPriTrigs > 0)
					output += "        respin FG trig rate:  every "+div(sampleFG_Respins,sampleFG_RespinPriTrigs)+"\n";
				if (sampleFG_RespinSecTrigs > 0)
					output += "        respin feature trig rate:  every"+div(sampleFG_Respins,sampleFG_RespinSecTrigs)+"\n";
			}
		}
		Debug.LogWarning(output);

		// Each threshold line shows the share of NORMAL spends whose session reached that
		// payout-to-stake ratio.
		output =  "-=-=-=-  Stats  for "+sampleStatSpendCount+" spends (SpinType.NORMAL paid for)  "+type.ToString()+"\n";
		for (int i=0; i<sampleStatThresholds.Length; i++) {
			output += "[ "+sampleStatThresholds[i]+" ] "+perc(sampleStatCounts[i],sampleStatSpendCount)+"\n";
		}
		Debug.LogWarning(output);
	}
	#endregion

	#region simulate tournament opponent
	/// <summary>
	/// Repeats the payline and scatter rules of GetLineValue and TallyScatter on a separate grid,
	/// always from reel block 0, with feature symbols replaced. It uses the player's spin bet and
	/// line level but changes none of the player's grid, counters or winning flags.
	/// </summary>
	public virtual decimal RunOpponentTournamentSpin() {
		int typeNum = 0;	//never gets minigames or freespins
		int scatters = 0;

		//load reels & stop using RNG
		decimal scatterPayoutModifier = scatterPayoutMult;
		decimal result = 0;
		for (int reel = 0; reel < numberOfReels; reel++) {
			string[] reelData = reelsData[(reel + typeNum * numberOfReels)];
			int stop = RandomSet.singleInRange(0, reelData.Length-1);
			for (int row = 0; row < numberOfRows; row++) {
				opponentResults[reel,row] = reelData [(row + stop) % reelData.Length];
				//count scatters, replace freespin and minigame symbols in opponent spin
				if (opponentResults[reel,row] == SlotMachine.SYMBOL_SCATTER) {
					scatters++;
				} else if (opponentResults[reel,row] == SlotMachine.SYMBOL_FREESPIN || opponentResults[reel,row] == SlotMachine.SYMBOL_MINIGAME) {
					opponentResults[reel,row] = RandomLineSymbol();
				}
			}
		}

		//evaluate direct payout lines
		for (int index=0; index<spinLineLevel; index++)
		{
			decimal thisWinningAmount = 0;
			int[] line = lineStrings [index];
			string runSymbol = opponentResults [0, line [0]];
			// The same run rules as GetLineValue: a wild head takes the next real symbol, families
			// continue a run, and wild-suffixed payout keys are tried first.
			if (!IsLineSymbol(runSymbol) && !IsWild (runSymbol))
				continue;

			//see how many reels match
			int reelsMatching = 1;
			int wildsMatching = 0;
			if (IsWild (runSymbol)) {
				runSymbol = SlotMachine.SYMBOL_WILD;
				wildsMatching = 1;
			}
			for (; reelsMatching < numberOfReels; reelsMatching++) {
				string nextSymbol = opponentResults [reelsMatching, line [reelsMatching]];
				if (!IsLineSymbol (nextSymbol) && !IsWild (nextSymbol))
					break;
				if (IsWild (nextSymbol)) {
					wildsMatching++;
					continue;
				}
				if (nextSymbol == runSymbol || IsWild(runSymbol)) {
					runSymbol = nextSymbol;
					continue;
				}
				if (symbolFamilies [nextSymbol] == symbolFamilies [runSymbol]) {
					runSymbol = symbolFamilies [runSymbol];
					continue;
				}
				break;
			}
			if (reelsMatching > 1) {
				string indexString = runSymbol;
				for (int j = 0; j < wildsMatching; j++) {
					indexString = indexString + SlotMachine.SYMBOL_WILD;
				}
				if (!payoutData.ContainsKey (indexString)) {
					indexString = runSymbol;
				}
				thisWinningAmount = payoutData [indexString] [reelsMatching - 2] * spinBetLevel;
			}
			result += thisWinningAmount;
		}

		//scatter payout; no freespin/minigame features are evaluated
		if (scatters >= 2) {
			// Scatters pay only from 2 up, on the same total-bet basis as TallyScatter.
			result += payoutData[SlotMachine.SYMBOL_SCATTER][scatters-2] * spinBetLevel * scatterPayoutModifier;
		}
		return result;
	}
	#endregion

}
