/*
 * Keeps the slot economy as static state and rebuilds it for whichever game variant is running.
 * initEcon picks a variant's init method, which clears and seeds the bet ladder, bonuses and wheel
 * tables and then runs that variant's gain step once. setLevel then replays gain steps until
 * currentLevel reaches the target. Most per-level values are accumulated step by step (bets,
 * xpNeeded, credit bonuses, secret-gift thresholds, idol multipliers), so a level's state only
 * comes out right when it is reached by replaying from level 1. getBet, the secret-bonus helpers
 * and the two wheel builders read that state for the engine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririto;

public class Economy
{
    /// <summary>
    /// Set by initEcon before the variant init runs. setLevel checks it to decide whether the state
    /// has to be rebuilt from scratch.
    /// </summary>
    public static bool initialized;
    /// <summary>
    /// Level the static state currently reflects. Each init sets it to 0 and its own gain step
    /// raises it to 1, so after any init it is 1.
    /// </summary>
    public static int currentLevel;

    /// <summary>
    /// XP the current level needs. Table variants read it from levelExpNeeded; the others add to
    /// the previous value, so it is only right after a full replay through setLevel.
    /// </summary>
    public static decimal xpNeeded;

    /// <summary>
    /// Bet ladder in ascending order, stored as multiples of the machine price; getBet multiplies
    /// an entry by SlotsEngine's machinePrice. Ladder variants fill it completely at init, unlock
    /// variants append to it in their gain step, and the machine-level variant rebuilds it in
    /// setBetArrayFromMachineLevels.
    /// </summary>
    static private List<decimal> bets = new List<decimal>();
    /// <summary>
    /// Absolute bet amounts used instead of bets while usingPercentageBets is set.
    /// recalcPercentageBets rebuilds them from the player's balance.
    /// </summary>
    static private List<decimal> percentageBets = new List<decimal>();

    public static int rubyPerSpin;
    /// <summary>
    /// Per-bet-step ruby multipliers. rubyPerSymbol reads bets and rubyMults with the same index,
    /// so the two lists have to grow together; the Pharaoh gain step adds one of each per bet
    /// raise.
    /// </summary>
    static private List<decimal> rubyMults = new List<decimal>();
    /// <summary>
    /// Product of top bet × last multiplier × idol multiplier × 30, captured at the start of a gain
    /// step before that level's changes. maxRubyPerSymbol holds the same product after them.
    /// </summary>
    public static decimal lastMaxRubyPerSymbol;
    public static decimal maxRubyPerSymbol;
    /// <summary>
    /// Set to 30 by the SexySlots-table and Pharaoh-table inits.
    /// </summary>
    public static int rubySymbolsPerSpinPercent;

    /// <summary>
    /// Credits paid for the level just reached. Each gain step recomputes it, and several steps set
    /// it to 0 on levels that pay nothing.
    /// </summary>
    public static int levelCreditBonus;
    public static int levelCoinBonus;
    public static int levelKeyBonus;
    public static int levelPowerupBonus;

    public static decimal rubyPerSymbol
    {
        // Finds the highest ladder step whose bet is not above the engine's current bet selection
        // and applies that step's ruby multiplier. Example: bets [500, 600, 750], rubyMults [1,
        // 1.5, 2], selection 700: j=0 and j=1 pass, j=2 (750) stops the loop, so i=1 and the
        // result is round(700 × 1.5 × 1 × 30) = 31500. A selection below bets[0] keeps i at 0.
        get
        {
            int i = 0;
            for (int j = 0; j < rubyMults.Count; j++)
            {
                if (bets[j] <= MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection)
                {
                    i = j;
                }
                else
                {
                    // Stopping at the first larger step relies on bets being ascending.
                    break;
                }
            }
            // The selection itself is multiplied, not the ladder entry, so bets between two steps
            // earn proportionally.
            return Math.Round(MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection * rubyMults[i] * idolRubyMult * 30m);
        }
    }

    /// <summary>
    /// Credits paid by the periodic bonus. Each variant init resets it, and some gain steps raise
    /// it: +15 in the FairyTale cycle and +25 on levels ending in 5 or 9 for SexySlots.
    /// </summary>
    public static int periodicCreditBonus = 400;
    /// <summary>
    /// Seconds between periodic bonuses. getPeriodicIntervalSeconds can override it, and the
    /// Pharaoh gain step shortens it on certain levels.
    /// </summary>
    public static int periodicIntervalSeconds = 14400;

    private static string prefkey = "SecretBonusContrib";
    /// <summary>
    /// Running floor for the secret credit bonus. A value of 0 tells the calculate methods that no
    /// bonus has been computed yet, so they use their starting amount instead of adding a step.
    /// </summary>
    private static decimal secretCreditBonusMin;

    /// <summary>
    /// Level at which the next secret credit bonus is awarded. Inits set it to 5, and it is moved
    /// forward each time it is reached.
    /// </summary>
    public static int nextSecretCreditBonusLevel;

    /// <summary>
    /// Recomputed by every UpdateSecretGiftLevel call, so it is true only on the gain step that
    /// reached the threshold.
    /// </summary>
    public static bool awardSecretCreditBonus;
    /// <summary>
    /// Amount of the latest secret credit bonus: the larger of the floor and the stored bet
    /// contribution, truncated to whole credits.
    /// </summary>
    public static decimal secretCreditBonus;

    /// <summary>
    /// Starting balances. Variant inits overwrite initialCredits; the Favorites init also
    /// overwrites initialKeys.
    /// </summary>
    public static int initialCredits = 600;
    public static int initialCoins;
    public static int initialKeys = 10;
    public static int initialPowerups;

    public static int keyDropRate = 2;

    /// <summary>
    /// Unlock and table variants raise it by 500, up to 10000, on levels ending in 5. Shakespeare
    /// and Best replace it with a level-based figure instead.
    /// </summary>
    public static int secretGiftCredits = 500;

    /// <summary>
    /// Most gain steps overwrite it: 0.117 below level 5, 0.087 below level 10, and 0.0378 from
    /// level 10 on.
    /// </summary>
    public static decimal xpThrottle = 0.117m;
    /// <summary>
    /// The FairyTaleSlots and EnchantmentsInner inits set it to 0.043, and the Pharaoh-game init
    /// sets it to 0.067.
    /// </summary>
    public static decimal machineXPThrottle = 0.087m;

    /// <summary>
    /// The large-credit variants reset it during init, some of them only after the first gain step
    /// has run.
    /// </summary>
    public static decimal level5GiftAmount = 2000m;

    /// <summary>
    /// The FairyTale gain step raises it every tenth level.
    /// </summary>
    public static decimal independentMinigameValue = 1m;

    public static int pinterestAward = 100;

    public static int clubIncentiveMultiplier = 1;

    public static int moreGamesAmountPerInstall = 20;

    /// <summary>
    /// Set when a gain step extends the ladder. The machine-level variant takes it from the return
    /// value of setBetArrayFromMachineLevels.
    /// </summary>
    public static bool incMaxBet;
    public static bool mustDisplayMaxBetIncrease = true;

    private static int _currentBetTier; //================================== Used only with machine leveling

    /// <summary>
    /// Any assignment is clamped into 0 to 10, so 12 is stored as 10 and -3 as 0. A value above 0
    /// makes setBetArrayFromMachineLevels use the tier ladder.
    /// </summary>
    public static int currentBetTier
    {
        get
        {
            return _currentBetTier;
        }
        set
        {
            _currentBetTier = value;
            if (_currentBetTier < 0)
            {
                _currentBetTier = 0;
            }
            if (_currentBetTier > 10)
            {
                _currentBetTier = 10;
            }
        }
    }

    /// <summary>
    /// Flags describing what the last gain step raised. Each gain method recomputes the ones it
    /// uses and leaves the others as they were.
    /// </summary>
    public static bool incRubyPerSpin;
    public static bool incRubyPerSymbol;
    public static bool incLevelCreditBonus;
    public static bool incLevelCreditAvalanche;
    public static bool incPeriodicBonus;

    /// <summary>
    /// True on levels ending in 5 for the variants that pay a secret gift.
    /// </summary>
    public static bool giveSecretGift;

    /// <summary>
    /// One-shot rewards chosen by the FairyTale gain step. It clears all four at the start of each
    /// step, so only the latest level's reward is flagged.
    /// </summary>
    public static bool doubleXP20Spins;
    public static bool doubleCredits;
    public static bool bonusGame;
    public static bool nextPurchase2X;

    /// <summary>
    /// Running values for the SexySlots and Pharaoh curves. baseXpNeeded is the level part of
    /// xpNeeded, baseLevelCredits is the growing level credit bonus, and levelCreditAvalanche is
    /// the larger bonus SexySlots pays on levels ending in 1.
    /// </summary>
    private static decimal baseXpNeeded;
    private static int baseLevelCredits;
    private static int levelCreditAvalanche;

    /// <summary>
    /// When set, getBet and getBetCount read percentageBets instead of bets, and the jackpot
    /// minimum is taken from index 1.
    /// </summary>
    public static bool usingPercentageBets;
    /// <summary>
    /// Fractions of the balance that recalcPercentageBets turns into bets, starting from index 1.
    /// Index 0 is added as a raw amount, and only for the Pharaoh game.
    /// </summary>
    public static decimal[] betPercentages = new decimal[]
    {
        1m, 
        .02m, 
        .03m, 
        .045m, 
        .1m, 
        .25m, 
        .45m, 
        1m
    };
    /// <summary>
    /// Balance floor and ceiling passed to PlayerScore.GetBetFromPercentage. The floor is first
    /// scaled by the machine's betBaseMult.
    /// </summary>
    public static decimal minBetPercentageBalance = 100m;
    public static decimal maxBetPercentageBalance = 100000000000m;
    /// <summary>
    /// Bonus-level total the machine ladder was last built for. A value of -1 forces the next call
    /// to rebuild, and the machine-level inits reset it to -1.
    /// </summary>
    private static int lastMachineLevelValue = -1; 
    /// <summary>
    /// Set while the MachineLeveling instance is still being created. While it is set,
    /// setBetArrayFromMachineLevels returns early until onMachineLeveling runs.
    /// </summary>
    static private bool waitingOnMachineLeveling = false;

    /// <summary>
    /// XP per level for the table variants, read through PririToUtils.ExtendIntegerTable with
    /// currentLevel as the index. After the first few entries, the gap between entries grows in
    /// bands: 500, then 1000, 2000, 3000, 4000, and 5000 for the last entry.
    /// </summary>
    static private int[] levelExpNeeded = {
        0,
        100,
        250,
        500,
        750,
        1250,
        1750,
        2250,
        2750,
        3250,
        4250,
        5250,
        6250,
        7250,
        8250,
        9250,
        10250,
        11250,
        12250,
        13250,
        14250,
        15250,
        16250,
        17250,
        18250,
        20250,
        22250,
        24250,
        26250,
        28250,
        30250,
        32250,
        34250,
        36250,
        38250,
        40250,
        42250,
        44250,
        46250,
        48250,
        50250,
        52250,
        54250,
        56250,
        58250,
        60250,
        62250,
        64250,
        66250,
        68250,
        71250,
        74250,
        77250,
        80250,
        83250,
        86250,
        89250,
        92250,
        95250,
        98250,
        101250,
        104250,
        107250,
        110250,
        113250,
        116250,
        119250,
        122250,
        125250,
        128250,
        131250,
        134250,
        137250,
        140250,
        143250,
        147250,
        151250,
        155250,
        159250,
        163250,
        167250,
        171250,
        175250,
        179250,
        183250,
        187250,
        191250,
        195250,
        199250,
        203250,
        207250,
        211250,
        215250,
        219250,
        223250,
        227250,
        231250,
        235250,
        239250,
        243250,
        248250
    };

    /// <summary>
    /// Recomputed on every getJackpotMultiplierForBetLevel call, so this initial value only stands
    /// until the first call.
    /// </summary>
    private static decimal minJackpotBetLevel = 10m;
    /// <summary>
    /// Ladder index used as the jackpot minimum while percentage bets are off.
    /// </summary>
    public static int minJackpotBetIndex = 3;

    /// <summary>
    /// Values and weights are parallel lists and must stay the same length. multiplierWheel is the
    /// shuffled layout that is shown, and the roller returns slot indexes into that layout.
    /// </summary>
    private static List<decimal> multiplierWheelValues = new List<decimal>();
    private static List<int> multiplierWheelWeights = new List<int>();
    public static List<decimal> multiplierWheel = new List<decimal>();
    /// <summary>
    /// Persistent weighted roller keyed by slot index; constructMultiplierWheel clears and refills
    /// it.
    /// </summary>
    private static RandomSet multiplierWheelRoller = new RandomSet();
    private static bool multiplierWheelConstructed;
    public static int multiplierWheelResultIndex;

    /// <summary>
    /// Bonus-wheel counterparts of the multiplier-wheel fields. bonusWheel always has
    /// bonusWheelValues[0] at slot 0.
    /// </summary>
    private static List<decimal> bonusWheelValues = new List<decimal>();
    private static List<int> bonusWheelWeights = new List<int>();
    public static List<decimal> bonusWheel = new List<decimal>();
    private static RandomSet bonusWheelRoller = new RandomSet();
    private static bool bonusWheelConstructed;
    public static int bonusWheelResultIndex;
    /// <summary>
    /// Reads the value at the last spun slot. Rebuilding the wheel resets bonusWheelResultIndex to
    /// 0.
    /// </summary>
    public static decimal bonusWheelResult
    {
        get
        {
            return bonusWheel[bonusWheelResultIndex];
        }
    }

    // Slots Heaven
    static private decimal[] betListSlotsHeaven = {
        1.0m,
        2.0m,
        3.0m,
        5.0m,
        10.0m,
        15.0m,
        20.0m,
        30.0m,
        50.0m,
        75.0m,
        100.0m
    };

    /// <summary>
    /// Level at which the bet with the same index in betListSlotsHeaven is added, so the two arrays
    /// must be the same length. Level 1 appears twice, so the ladder starts with bets 1 and 2, and
    /// one more bet arrives every second level until 100 at level 19.
    /// </summary>
    static private int[] betUnlocksSlotsHeaven = {
        1,
        1,
        3,
        5,
        7,
        9,
        11,
        13,
        15,
        17,
        19
    };

    // Bible Slots
    static public decimal[] betListBibleSlots = {
        1.0m,
        5.0m,
        10.0m,
        50.0m,
        100.0m
    };

    /// <summary>
    /// Every entry is 1, so the whole Bible Slots ladder is added on the first gain step.
    /// </summary>
    static public int[] betUnlocksBibleSlots = {
        1,
        1,
        1,
        1,
        1
    };

    // Fairy Tale
    public static decimal[] betListFairyTaleSlots = {
        1m, 
        2m, 
        3m, 
        5m, 
        10m, 
        15m, 
        20m, 
        30m, 
        50m, 
        75m, 
        100m
    };

    /// <summary>
    /// All eleven FairyTale bets unlock at level 1.
    /// </summary>
    public static int[] betUnlocksFairyTaleSlots = {
        1, 
        1, 
        1, 
        1, 
        1, 
        1, 
        1, 
        1, 
        1, 
        1, 
        1
    };

    /// <summary>
    /// Scales the ruby term of xpNeeded in the SexySlots and Pharaoh gain steps. The Pharaoh-game
    /// init sets it to 10.
    /// </summary>
    private static decimal rubyCurveMult = 6.5m;

    // Enchantments
    public static bool giveSuperSpin = false;
    /// <summary>
    /// Set to level / 10 on every tenth Enchantments level, and to 10 at level 80; it keeps its
    /// value in between. giveSuperSpin marks the levels where it applies.
    /// </summary>
    public static int superSpinMult = 1;
    /// <summary>
    /// One entry per ten-level band. gainLevelEnchantments rewrites all eight entries on every
    /// step.
    /// </summary>
    public static int[] enchantmentsReelsModel = {
        1, 1, 1, 1,
        1, 1, 1, 1
    };
    /// <summary>
    /// Enchantments levels on which enchantmentsUnlockMachine is set.
    /// </summary>
    public static int[] enchantmentsUnlockLevels = {
        1, 11, 21, 31,
        41, 51, 61, 71
    };
    /// <summary>
    /// True only on the gain step whose level appears in enchantmentsUnlockLevels.
    /// </summary>
    public static bool enchantmentsUnlockMachine;

    public static decimal[] betListShakespeareSlots = {
        150m,
        250m,
        500m,
        1000m,
        2500m,
        5000m,
        10000m,
        15000m,
        25000m,
        50000m,
        75000m,
        100000m,
        250000m,
        500000m,
        750000m,
        1000000m,
        2500000m,
        5000000m,
        7500000m,
        10000000m,
        25000000m,
        50000000m,
        75000000m,
        100000000m,
        250000000m,
        500000000m,
        750000000m,
        1000000000m,
        2500000000m,
        5000000000m,
        7500000000m,
        10000000000m
    };

    /// <summary>
    /// All 32 Shakespeare bets unlock at level 1.
    /// </summary>
    static public int[] betUnlocksShakespeareSlots = {
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        1
    };

    public static int favoritesEcon150ScaleVersion = 101;
    /// <summary>
    /// Counter shared by the secret-credit-bonus calculators. Its parity chooses between a smaller
    /// and a larger floor step, and only those calculators advance it.
    /// </summary>
    static private int bonusOddEven;

    // Pharoah
    public static bool idolIncRubyMult;
    public static bool idolDecBonusTimer;
    public static bool idolIncBonusMult;
    public static bool idolIncPurchaseBonus;
    /// <summary>
    /// Follows idolRubyMult five levels behind and feeds the Pharaoh XP curve, while rubyPerSymbol
    /// and maxRubyPerSymbol use the current idolRubyMult.
    /// </summary>
    static private int idolRubyMult5LevsAgo = 1;
    /// <summary>
    /// Countdown to the next rise of idolRubyMult5LevsAgo. It is set to 5 when idolRubyMult rises
    /// and decremented once per Pharaoh gain step.
    /// </summary>
    static private int idolLevsToIncOldRubyMult;
    /// <summary>
    /// Raised by 1 on each multiple of ten that carries no other idol reward.
    /// </summary>
    public static int idolRubyMult = 1;
    /// <summary>
    /// Scales the jackpot multiplier for the NoLimitsInner game.
    /// </summary>
    public static decimal idolBonusMult = 1m;
    /// <summary>
    /// Fraction of extra purchase bonus: 0.1 after the first raise, then +0.05 per raise.
    /// </summary>
    public static decimal idolPurchaseBonus;

    /// <summary>
    /// Marks the state as initialised and dispatches on SlotsApp.getGame(); FreeSlots dispatches a
    /// second time on GetUmbrellaGame(), and unknown games fall back to the SlotsHeaven tables. The
    /// pairings are set by this code, not by the names: SlotsHeaven runs the Bible Slots init,
    /// FairyTaleSlots the Romance init, SexySlots the FairyTale init and NoLimitsInner the Pharaoh
    /// init. setLevel repeats this switch with the gain steps, and each pair must match, because a
    /// gain step reads the lists its own init filled.
    /// </summary>
    public static void initEcon()
    {
        initialized = true;

        switch (SlotsApp.getGame())
        {
            case GlobalGameNames.GameNames.SlotsHeaven:
                initEconForBibleSlots();
                break;
            case GlobalGameNames.GameNames.FairyTaleSlots:
                initEconForSlotsRomance();
                break;
            case GlobalGameNames.GameNames.SexySlots:
                initEconForFairyTaleSlots();
                break;
            case GlobalGameNames.GameNames.EnchantmentsInner:
                initEconForLilWayneSlots();
                break;
            case GlobalGameNames.GameNames.WondrousInner:
                initEconForEnchantments();
                break;
            case GlobalGameNames.GameNames.Pharaoh:
                initEconForObamaSlots();
                break;
            case GlobalGameNames.GameNames.FlappersInner:
                initEconForSexySlots();
                break;
            case GlobalGameNames.GameNames.ShakesSlots:
                initEconForShakespeareSlots();
                break;
            case GlobalGameNames.GameNames.Favorites:
            case GlobalGameNames.GameNames.FairyTaleSlotsLive:
                initEconForFavorites();
                break;
            case GlobalGameNames.GameNames.NoLimitsInner:
                initEconForPharaoh();
                break;
            case GlobalGameNames.GameNames.FreeSlots:
                // FreeSlots covers several umbrella games, each with its own ladder, wheel table
                // and secret-bonus rules.
                switch (SlotsApp.GetUmbrellaGame())
                {
                    case UmbrellaGames.GameNames.NoLimitsCoins:
                        initEconForNoLimits();
                        break;
                    case UmbrellaGames.GameNames.DoubleUp:
                        initEconForDoubleUp();
                        break;
                    case UmbrellaGames.GameNames.BillionaireRun:
                        initEconForBillionaire();
                        break;
                    case UmbrellaGames.GameNames.SuperFree:
                        initEconForSuperFree();
                        break;
                    case UmbrellaGames.GameNames.MegaDiamond:
                        initEconForMegaDiamond();
                        break;
                    case UmbrellaGames.GameNames.HotLasVegas:
                        initEconForHotLasVegas();
                        break;
                    case UmbrellaGames.GameNames.GetRichQuick:
                        initEconForGetRich();
                        break;
                    case UmbrellaGames.GameNames.Generic4M99:
                        initEconForGeneric4M99();
                        break;
                    case UmbrellaGames.GameNames.Classic:
                        initEconForClassic();
                        break;
                    default:
                        initEconForSlotsHeaven();
                        break;
                }
                break;
            default:
                initEconForSlotsHeaven();
                break;
        }
    }

    /// <summary>
    /// Moves the economy to level lev by replaying gain steps. A level cannot be undone, so a lower
    /// target, or state that was never initialised, triggers a full initEcon, which leaves
    /// currentLevel at 1. The loop then runs the variant's gain step once per level. Example:
    /// setLevel(7) on fresh state runs the init (level 1) and then six gain steps. A target of 1 or
    /// less ends at level 1; a target equal to the current level changes nothing.
    /// </summary>
    public static void setLevel(int lev)
    {
        if (!initialized || lev < currentLevel)
        {
            initEcon();
        }
        // Every case must name the gain step that belongs to the init chosen by the same case in
        // initEcon.
        while (currentLevel < lev)
        {
            switch (SlotsApp.getGame())
            {
                case GlobalGameNames.GameNames.SlotsHeaven:
                    gainLevelBibleSlots();
                    break;
                case GlobalGameNames.GameNames.FairyTaleSlots:
                    gainLevelSlotsRomance();
                    break;
                case GlobalGameNames.GameNames.SexySlots:
                    gainLevelFairyTaleSlots();
                    break;
                case GlobalGameNames.GameNames.EnchantmentsInner:
                    gainLevelLilWayneSlots();
                    break;
                case GlobalGameNames.GameNames.WondrousInner:
                    gainLevelEnchantments();
                    break;
                case GlobalGameNames.GameNames.Pharaoh:
                    gainLevelObamaSlots();
                    break;
                case GlobalGameNames.GameNames.FlappersInner:
                    gainLevelSexySlots();
                    break;
                case GlobalGameNames.GameNames.ShakesSlots:
                    gainLevelShakespeareSlots();
                    break;
                case GlobalGameNames.GameNames.Favorites:
                case GlobalGameNames.GameNames.FairyTaleSlotsLive:
                    gainLevelFavorites();
                    break;
                case GlobalGameNames.GameNames.NoLimitsInner:
                    gainLevelPharaoh();
                    break;
                case GlobalGameNames.GameNames.FreeSlots:
                    switch (SlotsApp.GetUmbrellaGame())
                    {
                        case UmbrellaGames.GameNames.NoLimitsCoins:
                            gainLevelNoLimits();
                            break;
                        case UmbrellaGames.GameNames.DoubleUp:
                            gainLevelDoubleUp();
                            break;
                        case UmbrellaGames.GameNames.BillionaireRun:
                            gainLevelBillionaire();
                            break;
                        case UmbrellaGames.GameNames.SuperFree:
                            gainLevelSuperFree();
                            break;
                        case UmbrellaGames.GameNames.MegaDiamond:
                            gainLevelMegaDiamond();
                            break;
                        case UmbrellaGames.GameNames.HotLasVegas:
                            gainLevelHotLasVegas();
                            break;
                        case UmbrellaGames.GameNames.GetRichQuick:
                            gainLevelGetRich();
                            break;
                        case UmbrellaGames.GameNames.Generic4M99:
                            gainLevelGeneric4M99();
                            break;
                        case UmbrellaGames.GameNames.Classic:
                            gainLevelClassic();
                            break;
                        default:
                            gainLevelSlotsHeaven();
                            break;
                    }
                    break;
                default:
                    gainLevelSlotsHeaven();
                    break;
            }
        }
    }

    /// <summary>
    /// Clamps index into the ladder and scales the entry by the engine's machinePrice. Example:
    /// bets [1, 2, 5], machinePrice 100, index 7 is clamped to 2 and returns 500. With percentage
    /// bets the entry is already an absolute amount and is returned unscaled.
    /// </summary>
    public static decimal getBet(int index)
    {
        if (usingPercentageBets)
        {
            return getPercentageBet(index);
        }

        if (index < 0)
        {
            index = 0;
        }
        if (index >= bets.Count)
        {
            index = bets.Count - 1;
        }
        // Reached only when bets is empty, because Count - 1 is then -1; the machine price itself
        // is returned as the bet.
        if (index < 0)
        {
            return MonoSingletonSelfGenerating<SlotsEngine>.Instance.machinePrice;
        }
        return bets[index] * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machinePrice;
    }

    /// <summary>
    /// Returns the length of whichever list getBet reads at the moment, so callers can clamp their
    /// selection against it.
    /// </summary>
    public static int getBetCount()
    {
        if (usingPercentageBets)
        {
            return getPercentageBetCount();
        }
        else
        {
            return bets.Count;
        }
    }

    /// <summary>
    /// While the bonus_each_2_hours special is active, the variant's interval is replaced with 7200
    /// seconds.
    /// </summary>
    public static int getPeriodicIntervalSeconds()
    {
        if (SpecialsManager.IsActive(SpecialsManager.bonus_each_2_hours))
        {
            return 7200;
        }
        else
        {
            return periodicIntervalSeconds;
        }
    }

    /// <summary>
    /// Same clamping as getBet, returning 1 when the list is empty. Entries are absolute amounts,
    /// so no machinePrice scaling is applied.
    /// </summary>
    public static decimal getPercentageBet(int index)
    {
        if (index < 0)
        {
            index = 0;
        }
        if (index >= percentageBets.Count)
        {
            index = percentageBets.Count - 1;
        }
        if (index < 0)
        {
            return 1m;
        }
        return percentageBets[index];
    }

    public static int getPercentageBetCount()
    {
        return percentageBets.Count;
    }

    /// <summary>
    /// Rebuilds percentageBets from the player's balance; without a PlayerScore instance the old
    /// list is kept. If the engine's current betLevelSelection matches none of the computed
    /// amounts, it is inserted and the list is sorted, so the current selection can always be
    /// chosen afterwards.
    /// </summary>
    public static void recalcPercentageBets()
    {
        if (PlayerScore.Instance == null)
        {
            return;
        }

        percentageBets.Clear();

        // Only the Pharaoh game gets the raw first entry (1) ahead of the balance-based amounts.
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.Pharaoh)
        {
            percentageBets.Add(betPercentages[0]);
        }

        for (int i = 1; i < betPercentages.Length; i++)
        {
            percentageBets.Add(PlayerScore.Instance.GetBetFromPercentage(betPercentages[i],
            minBetPercentageBalance * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult,
            maxBetPercentageBalance));
        }

        // Returning here leaves the list in the order GetBetFromPercentage produced; the sort
        // below runs only when the selection had to be inserted.
        foreach (decimal betamt in percentageBets)
        {
            if (betamt == MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection)
            {
                return;
            }
        }

        percentageBets.Add(MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection);

        percentageBets.Sort();
    }

    /// <summary>
    /// Builds the ladder for the machine-level variant and returns true when bets changed. A
    /// positive currentBetTier takes priority when AllowedDevices.CompanyDevice() returns true, and
    /// that branch always rebuilds. Otherwise the ladder is derived from MachineLeveling's
    /// bonus-level total, and it is rebuilt only when that total differs from
    /// lastMachineLevelValue.
    /// </summary>
    public static bool setBetArrayFromMachineLevels()
    {
        if (currentBetTier > 0 && AllowedDevices.CompanyDevice())
        {
            bets.Clear();
            // The first bet is the tier itself, followed by one of three four-step tails chosen by
            // tier. Examples: tier 3 gives [3, 5, 10, 50, 100], tier 7 gives [7, 10, 50, 100,
            // 250], tier 10 gives [10, 50, 100, 250, 500].
            bets.Add(currentBetTier);

            if (currentBetTier <= 4)
            {
                bets.Add(5);
                bets.Add(10);
                bets.Add(50);
                bets.Add(100);
            }
            else if (currentBetTier <= 9)
            {
                bets.Add(10);
                bets.Add(50);
                bets.Add(100);
                bets.Add(250);
            }
            else
            {
                bets.Add(50);
                bets.Add(100);
                bets.Add(250);
                bets.Add(500);
            }

            return true;
        }

        // The lookup is skipped entirely while the instance is pending; bets keep their current
        // entries until the callback repeats this call.
        if (waitingOnMachineLeveling)
        {
            // not done loading bets for machine levels.
            return false;
        }
        // GetInstanceOfType either returns the instance now or returns null, with
        // onMachineLeveling passed as the callback. On null the total stays 0 and the waiting flag
        // blocks further lookups.
        MachineLeveling machineLeveling = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling) as MachineLeveling;
        int totalBonusLevels = 0;
        if (machineLeveling != null)
        {
            totalBonusLevels = machineLeveling.getTotalBonus();
        }
        else
        {
            waitingOnMachineLeveling = true;
        }

        // On the first call lastMachineLevelValue is -1, so even a total of 0 from a missing
        // instance builds the base ladder [1, 5, 10, 50, 100].
        if (lastMachineLevelValue != totalBonusLevels)
        { // bonus number of machine levels has changed.
            lastMachineLevelValue = totalBonusLevels;

            bets.Clear();

            // The first bet is the number of the 1200-level band the total falls in, from 1 up to
            // 10 above 10800. Example: a total of 5000 falls in the up-to-6000 band, so the first
            // bet is 5, and the up-to-10800 tail below makes the ladder [5, 10, 50, 100, 250].
            if (lastMachineLevelValue <= 1200)
            {
                bets.Add(1);
            }
            else if (lastMachineLevelValue <= 2400)
            {
                bets.Add(2);
            }
            else if (lastMachineLevelValue <= 3600)
            {
                bets.Add(3);
            }
            else if (lastMachineLevelValue <= 4800)
            {
                bets.Add(4);
            }
            else if (lastMachineLevelValue <= 6000)
            {
                bets.Add(5);
            }
            else if (lastMachineLevelValue <= 7200)
            {
                bets.Add(6);
            }
            else if (lastMachineLevelValue <= 8400)
            {
                bets.Add(7);
            }
            else if (lastMachineLevelValue <= 9600)
            {
                bets.Add(8);
            }
            else if (lastMachineLevelValue <= 10800)
            {
                bets.Add(9);
            }
            else
            {
                bets.Add(10);
            }

            // The tail bands are wider than the first-bet bands: up to 4800, up to 10800, and
            // above.
            if (lastMachineLevelValue <= 4800)
            {
                bets.Add(5);
                bets.Add(10);
                bets.Add(50);
                bets.Add(100);
            }
            else if (lastMachineLevelValue <= 10800)
            {
                bets.Add(10);
                bets.Add(50);
                bets.Add(100);
                bets.Add(250);
            }
            else
            {
                bets.Add(50);
                bets.Add(100);
                bets.Add(250);
                bets.Add(500);
            }
            // bets changed with new bonus levels
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the waiting flag before rebuilding so the call below performs the lookup. The call's
    /// true or false result is discarded here.
    /// </summary>
    private static void onMachineLeveling(Component comp)
    {
        waitingOnMachineLeveling = false;
        setBetArrayFromMachineLevels();
    }

    /// <summary>
    /// A missing key yields 0. The stored string is read back with decimal.Parse, in the form
    /// written by addBetToSecretBonus.
    /// </summary>
    private static decimal getSecretBonusContrib()
    {
        decimal secretBonusContrib = 0;
        if (PlayerPrefs.HasKey(prefkey))
        {
            secretBonusContrib = decimal.Parse(PlayerPrefs.GetString(prefkey));
        }
        return secretBonusContrib;
    }

    /// <summary>
    /// Adds a small random share of each bet to the stored total: the bet times a value from
    /// singleInRange(750, 1000), divided by 100000, which is roughly 0.75% to 1%. Example: a 1000
    /// bet with a roll of 800 adds 8.
    /// </summary>
    public static void addBetToSecretBonus(decimal betamt)
    {
        //accumulate secret bonus when bets are made.
        decimal secretBonusContrib = getSecretBonusContrib();
        decimal secretBonusPart = betamt * RandomSet.singleInRange(750, 1000) / 100000m;
        secretBonusContrib += secretBonusPart;
        PlayerPrefs.SetString(prefkey, secretBonusContrib.ToString());
    }

    /// <summary>
    /// Stores "0", so later reads parse to zero and the next bonus falls back to its floor.
    /// </summary>
    public static void resetSecretBonusContrib()
    {
        PlayerPrefs.SetString(prefkey, "0");
    }

    /// <summary>
    /// Runs at the end of the gain steps that pay secret credit bonuses. Because the test is &gt;=
    /// rather than ==, a threshold that is already behind still triggers, once per gain step, until
    /// it moves past the current level.
    /// </summary>
    static private void UpdateSecretGiftLevel()
    {
        //periodically reset next credit bonus

        awardSecretCreditBonus = currentLevel >= nextSecretCreditBonusLevel;
        // The threshold moves forward before the amount is computed; both calculations read
        // currentLevel and the shared counters.
        if (awardSecretCreditBonus)
        {
            CalculateNextCreditBonusLevel();
            CalculateSecretCreditBonus();
        }
    }

    /// <summary>
    /// Advances the threshold by the variant's step table. Games without a table of their own,
    /// including ShakesSlots, use the Shakespeare steps.
    /// </summary>
    public static void CalculateNextCreditBonusLevel() //made static so it can be called after reset
    {
        switch (SlotsApp.getGame())
        {
            case GlobalGameNames.GameNames.Favorites:
            case GlobalGameNames.GameNames.FairyTaleSlotsLive:
                calculateSecretGiftNextLevelFavorites();
                break;
            case GlobalGameNames.GameNames.FairyTaleSlots:
                calculateSecretGiftNextLevelRomance();
                break;
            case GlobalGameNames.GameNames.FreeSlots:
                switch (SlotsApp.GetUmbrellaGame())
                {
                    case UmbrellaGames.GameNames.NoLimitsCoins:
                        calculateSecretGiftNextLevelNoLimits();
                        break;
                    case UmbrellaGames.GameNames.DoubleUp:
                        calculateSecretGiftNextLevelDoubleUp();
                        break;
                    case UmbrellaGames.GameNames.BillionaireRun:
                        calculateSecretGiftNextLevelBillionaire();
                        break;
                    case UmbrellaGames.GameNames.SuperFree:
                        calculateSecretGiftNextLevelSuperFree();
                        break;
                    case UmbrellaGames.GameNames.MegaDiamond:
                        calculateSecretGiftNextLevelMegaDiamond();
                        break;
                    case UmbrellaGames.GameNames.HotLasVegas:
                        calculateSecretGiftNextLevelHotLasVegas();
                        break;
                    case UmbrellaGames.GameNames.GetRichQuick:
                        calculateSecretGiftNextLevelGetRich();
                        break;
                    case UmbrellaGames.GameNames.Generic4M99:
                        calculateSecretGiftNextLevelGeneric4M99();
                        break;
                    case UmbrellaGames.GameNames.Classic:
                        calculateSecretGiftNextLevelClassic();
                        break;
                    default:
                        calculateSecretGiftNextLevelShakespeare();
                        break;
                }
                break;
            default:
                calculateSecretGiftNextLevelShakespeare();
                break;
        }
    }

    /// <summary>
    /// Same dispatch as CalculateNextCreditBonusLevel, but for the bonus amount. Both switches must
    /// send each game to the same variant, or thresholds and amounts would come from different
    /// tables.
    /// </summary>
    public static void CalculateSecretCreditBonus() //made static so it can be called after reset
    {
        switch (SlotsApp.getGame())
        {
            case GlobalGameNames.GameNames.Favorites:
            case GlobalGameNames.GameNames.FairyTaleSlotsLive:
                calculateSecretCreditBonusFavorites();
                break;
            case GlobalGameNames.GameNames.FairyTaleSlots:
                calculateSecretCreditBonusRomance();
                break;
            case GlobalGameNames.GameNames.FreeSlots:
                switch (SlotsApp.GetUmbrellaGame())
                {
                    case UmbrellaGames.GameNames.NoLimitsCoins:
                        calculateSecretCreditBonusNoLimits();
                        break;
                    case UmbrellaGames.GameNames.DoubleUp:
                        calculateSecretCreditBonusDoubleUp();
                        break;
                    case UmbrellaGames.GameNames.BillionaireRun:
                        calculateSecretCreditBonusBillionaire();
                        break;
                    case UmbrellaGames.GameNames.SuperFree:
                        calculateSecretCreditBonusSuperFree();
                        break;
                    case UmbrellaGames.GameNames.MegaDiamond:
                        calculateSecretCreditBonusMegaDiamond();
                        break;
                    case UmbrellaGames.GameNames.HotLasVegas:
                        calculateSecretCreditBonusHotLasVegas();
                        break;
                    case UmbrellaGames.GameNames.GetRichQuick:
                        calculateSecretCreditBonusGetRich();
                        break;
                    case UmbrellaGames.GameNames.Generic4M99:
                        calculateSecretCreditBonusGeneric4M99();
                        break;
                    case UmbrellaGames.GameNames.Classic:
                        calculateSecretCreditBonusClassic();
                        break;
                    default:
                        calculateSecretCreditBonusShakespeare();
                        break;
                }
                break;
            default:
                calculateSecretCreditBonusShakespeare();
                break;
        }
    }

    /// <summary>
    /// Returns 0 below the minimum jackpot bet. At or above it, the result is log10(bet / minimum ×
    /// 10) rounded to one decimal. Examples: a bet equal to the minimum gives 1.0, twice the
    /// minimum gives log10(20) = 1.301, rounded to 1.3, and ten times gives 2.0.
    /// </summary>
    public static decimal getJackpotMultiplierForBetLevel(decimal betLevel)
    {
        // The minimum is ladder index 3, or index 1 with percentage bets, read through getBet so
        // it is already scaled by machinePrice.
        minJackpotBetLevel = getBet(usingPercentageBets ? 1 : minJackpotBetIndex);

        if (betLevel < minJackpotBetLevel)
        {
            return 0m;
        }

        // The × 10 inside the log makes the minimum bet score 1 rather than 0. The cast to double
        // is needed because Math.Log10 takes no decimal.
        decimal value = Math.Round(
        (decimal)Math.Log10((double)(betLevel / minJackpotBetLevel * 10m)), 1);

        // NoLimitsInner is the game whose gain steps run gainLevelPharaoh, which is where
        // idolBonusMult grows.
        if (SlotsApp.getGame() == GlobalGameNames.GameNames.NoLimitsInner)
        {
            value *= idolBonusMult;
        }

        return value;
    }

    /// <summary>
    /// Lays the multiplier values out in a random order and registers each slot with the roller
    /// under its slot index, using the weight of the value placed there. The result index is reset
    /// to 0 and the built flag is set, so spinMultiplierWheel does not rebuild.
    /// </summary>
    public static void constructMultiplierWheel()
    {
        // Empty or mismatched value and weight lists are replaced by the default table before
        // shuffling.
        if (multiplierWheelValues.Count == 0 || multiplierWheelValues.Count != multiplierWheelWeights.Count)
        {
            initMultiplierWheelDefaultValues();
        }
        // set up the roller with the default values.
        multiplierWheelRoller.clear();
        multiplierWheelRoller.replacement = true;
        // shuffle the multipliers into the array.
        multiplierWheel.Clear();
        // A throwaway set that holds each value index once for the shuffle; it is separate from
        // the persistent roller used by spins.
        RandomSet intrset = new RandomSet();
        intrset.addIntRange(0, multiplierWheelValues.Count - 1);
        for (int i = 0; i < multiplierWheelValues.Count; i++)
        {
            int rollOut = intrset.roll(false);
            multiplierWheel.Add(multiplierWheelValues[rollOut]);
            // The weight travels with the value, not the slot: if value 0 (10×, weight 10) lands
            // in slot 6, slot 6 gets weight 10.
            multiplierWheelRoller.add(i, multiplierWheelWeights[rollOut]);
        }
        multiplierWheelResultIndex = 0;
        multiplierWheelConstructed = true;
    }

    /// <summary>
    /// Copies the two arrays into the parallel lists; weights must be at least as long as vals. The
    /// wheel layout is not rebuilt until constructMultiplierWheel runs.
    /// </summary>
    private static void initMultiplierWheelValues(decimal[] vals, int[] weights)
    {
        multiplierWheelValues.Clear();
        multiplierWheelWeights.Clear();
        for (int i = 0; i < vals.Length; i++)
        {
            multiplierWheelValues.Add(vals[i]);
            multiplierWheelWeights.Add(weights[i]);
        }
    }

    private static void initMultiplierWheelDefaultValues()
    {
        // Twenty multipliers. The single 10× entry has weight 10 against 526 for each of the other
        // nineteen, a total of 10004.
        decimal[] vals = {
           10m, 
           5m, 
           5m, 
           4.5m, 
           4.5m, 
           4m, 
           4m, 
           3.5m, 
           3.5m, 
           3m, 
           3m, 
           2.5m, 
           2.5m, 
           2m, 
           2m,
           2m, 
           1.5m, 
           1.5m, 
           1.5m, 
           1.5m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initMultiplierWheelValues(vals, weights);
    }

    /// <summary>
    /// Builds the wheel on first use, then stores the slot chosen by the roller. The value is read
    /// as multiplierWheel[multiplierWheelResultIndex].
    /// </summary>
    public static void spinMultiplierWheel()
    {
        if (!multiplierWheelConstructed)
        {
            constructMultiplierWheel();
        }
        multiplierWheelResultIndex = multiplierWheelRoller.roll(false);
    }

    /// <summary>
    /// Builds the bonus wheel with value 0 pinned to slot 0 and slot 4 fixed, and fills every other
    /// slot with a random value from indices 1 to Count - 2. Slot 4 gets a second copy of value 0,
    /// with its small weight, when the jackpot wedge has been purchased, and the last value
    /// otherwise. Because the random range excludes the last value, that value appears only at slot
    /// 4. Each slot is added to the roller under its slot index with the weight of its value.
    /// </summary>
    public static void constructBonusWheel()
    {
        if (bonusWheelValues.Count == 0 || bonusWheelValues.Count != bonusWheelWeights.Count)
        {
            initBonusWheelValuesDefault();
        }
        // set up the roller with the default values.
        bonusWheelRoller.clear();
        bonusWheelRoller.replacement = true;
        // shuffle the multipliers into the array.
        bonusWheel.Clear();
        // Slot 0 is filled outside the loop so the first value, the jackpot in every table here,
        // always sits there.
        bonusWheel.Add(bonusWheelValues[0]);
        bonusWheelRoller.add(0, bonusWheelWeights[0]);
        bool jackpotPurchased = BonusWheelManager.Instance != null && BonusWheelManager.Instance.HasPurchasedJackpotWedge;
        RandomSet intrset = new RandomSet();
        // With twenty values this leaves eighteen random slots (1 to 3 and 5 to 19), drawn from
        // indices 1 through 18.
        intrset.addIntRange(1, bonusWheelValues.Count - 2);
        for (int i = 1; i < bonusWheelValues.Count; i++)
        {
            int rollOut = 0;
            // Slot 4 is the purchasable jackpot wedge, and the spin restrictions below depend on
            // that position.
            if (i == 4)
            {
                rollOut = jackpotPurchased ? 0 : bonusWheelValues.Count - 1;
            }
            else
            {
                rollOut = intrset.roll(false);
            }
            bonusWheel.Add(bonusWheelValues[rollOut]);
            bonusWheelRoller.add(i, bonusWheelWeights[rollOut]);
        }
        bonusWheelResultIndex = 0;
        bonusWheelConstructed = true;
    }

    /// <summary>
    /// Builds the wheel if needed, then picks the result slot in one of three ways: a one-shot
    /// returning-user boost, a roll restricted to some wedges, or a normal weighted roll.
    /// </summary>
    public static void spinBonusWheel()
    {
        if (!bonusWheelConstructed)
        {
            constructBonusWheel();
        }

        // The boost flag is cleared as it is used, so only one spin benefits.
        if (SlotsRNGGod.returningUserBonusWheelBoost)
        {
            SlotsRNGGod.returningUserBonusWheelBoost = false;

            int rollOut = RandomSet.singleInRange(1, 2);
            // Picks a value index from singleInRange(1, 2), in the default table 750000 or 500000,
            // and finds its slot with IndexOf, which returns the first slot holding an equal
            // value.
            bonusWheelResultIndex = bonusWheel.IndexOf(bonusWheelValues[rollOut]);
            return;
        }

        // Hacky but functional: 15% of the time some of the wedges are taken out of the roller
        // before rolling, and the roller is reset afterwards.
        if (RandomSet.singleInRange(0, 99) < 15)
        {
            bool jackpotPurchased = BonusWheelManager.Instance != null && BonusWheelManager.Instance.HasPurchasedJackpotWedge;
            // With twenty slots and no purchase, slots 0 and 4 to 15 are removed, leaving 1 to 3
            // and 16 to 19. With a purchased jackpot wedge, slots 0, 4 and 8 to 15 are removed,
            // leaving 1 to 3, 5 to 7 and 16 to 19. Both jackpot copies are always taken out.
            for (int i = jackpotPurchased ? 8 : 4; i < bonusWheel.Count - 4; i++)
            {
                bonusWheelRoller.use(i);
            }
            bonusWheelRoller.use(0);
            if (jackpotPurchased)
            {
                bonusWheelRoller.use(4);
            }

            bonusWheelResultIndex = bonusWheelRoller.roll(false);
            // Resetting after the roll puts the removed wedges back for the next spin.
            bonusWheelRoller.reset();
        }
        else
        {
            bonusWheelResultIndex = bonusWheelRoller.roll(false);
        }
    }

    /// <summary>
    /// Replaces only the value and weight lists. bonusWheel changes when constructBonusWheel next
    /// runs, and spinBonusWheel calls it only while no wheel has been built yet.
    /// </summary>
    private static void initBonusWheelValues(decimal[] vals, int[] weights)
    {
        bonusWheelValues.Clear();
        bonusWheelWeights.Clear();
        for (int i = 0; i < vals.Length; i++)
        {
            bonusWheelValues.Add(vals[i]);
            bonusWheelWeights.Add(weights[i]);
        }
    }

    private static void initBonusWheelValuesDefault()
    {
        // Index 0 (10000000) is the jackpot placed at slot 0, indices 1 to 18 are shuffled into
        // the other slots, and the last entry is kept for slot 4.
        decimal[] vals = {
           10000000m, 
           750000m, 
           500000m, 
           250000m, 
           250000m, 
           200000m, 
           200000m, 
           200000m, 
           150000m, 
           150000m, 
           150000m, 
           150000m, 
           100000m, 
           100000m,
           100000m, 
           75000m, 
           75000m, 
           75000m, 
           50000m, 
           50000m
        };
        // Weight 10 for the jackpot against 526 for each other entry, 10004 in total, as on the
        // multiplier wheel.
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    /// <summary>
    /// Fallback variant. It starts with an empty ladder that gainLevelSlotsHeaven fills by unlock
    /// level, and it is the only init that sets keyDropRate.
    /// </summary>
    private static void initEconForSlotsHeaven()
    {
        currentLevel = 0;

        bets.Clear();

        levelCreditBonus = 50;
        periodicCreditBonus = 400;
        periodicIntervalSeconds = 14400;

        keyDropRate = 1;

        gainLevelSlotsHeaven();
    }

    /// <summary>
    /// Adds every bet whose unlock level equals the new level, pays a secret gift on levels ending
    /// in 5, reads XP from levelExpNeeded, and sets the level credit bonus to (level + 2) × 25,
    /// capped at 500. Example: level 5 adds bet 5, raises a 500 gift to 1000 and pays 175.
    /// </summary>
    private static void gainLevelSlotsHeaven()
    {
        currentLevel++;
        incMaxBet = false;

        // Scans the whole unlock table, so two bets unlocking on the same level are both added, as
        // at level 1.
        for (int i = 0; i < betUnlocksSlotsHeaven.Length; i++)
        {
            if (currentLevel == betUnlocksSlotsHeaven[i])
            {
                bets.Add(betListSlotsHeaven[i]);
                incMaxBet = true;
            }
        }

        // True for levels 5, 15, 25 and so on, since level % 10 == 5.
        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            secretGiftCredits = Math.Min(secretGiftCredits + 500, 10000);
        }
        xpNeeded = PririToUtils.ExtendIntegerTable(levelExpNeeded, currentLevel);
        // The cap of 500 is reached at level 18, where (18 + 2) × 25 = 500.
        levelCreditBonus = Math.Min((currentLevel + 2) * 25, 500);
    }

    /// <summary>
    /// Used for the SlotsHeaven game. It has the fallback's shape, but all five Bible Slots bets
    /// arrive at level 1, the periodic bonus is 200, and the gain step caps the level credit bonus
    /// at 1000.
    /// </summary>
    private static void initEconForBibleSlots()
    {
        currentLevel = 0;

        bets.Clear();

        levelCreditBonus = 50;
        periodicCreditBonus = 200;
        periodicIntervalSeconds = 14400;

        gainLevelBibleSlots();
    }

    private static void gainLevelBibleSlots()
    {
        currentLevel++;
        incMaxBet = false;

        for (int i = 0; i < betUnlocksBibleSlots.Length; i++)
        {
            if (currentLevel == betUnlocksBibleSlots[i])
            {
                bets.Add(betListBibleSlots[i]);
                incMaxBet = true;
            }
        }

        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            secretGiftCredits = Math.Min(secretGiftCredits + 500, 10000);
        }
        xpNeeded = PririToUtils.ExtendIntegerTable(levelExpNeeded, currentLevel);
        // The cap is reached at level 38, where (38 + 2) × 25 = 1000.
        levelCreditBonus = Math.Min((currentLevel + 2) * 25, 1000);
    }

    /// <summary>
    /// Used for the FairyTaleSlots game. It sets a fixed 31-step ladder and starts secret-bonus
    /// tracking at level 5 before the first gain step.
    /// </summary>
    private static void initEconForSlotsRomance()
    {
        currentLevel = 0;

        bets.Clear();
        // start out with this for now:
        bets.Add(1m);
        bets.Add(2);
        bets.Add(4);
        bets.Add(10);
        bets.Add(20);
        bets.Add(40);
        bets.Add(60);
        bets.Add(100);
        bets.Add(200);
        bets.Add(300);
        bets.Add(400);

        // Each new step is ten times the step four places back, so the last four seeds repeat by
        // decades: 100, 200, 300, 400, then 1000, 2000, 3000, 4000, then 10000, and so on until
        // there are 31 entries.
        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        lastMachineLevelValue = -1;

        initialCredits = 500;
        levelCreditBonus = 50;
        periodicCreditBonus = 0;
        periodicIntervalSeconds = 14400;

        machineXPThrottle = 0.043m;
        clubIncentiveMultiplier = 2;
        moreGamesAmountPerInstall = 25;

        mustDisplayMaxBetIncrease = false;

        // Clearing the floor to 0 makes the first award use the starting amount of 1000.
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;

        gainLevelSlotsRomance();
    }

    /// <summary>
    /// Same gift, table XP and capped credit formula as the Bible Slots step, without bet unlocks
    /// because the ladder is fixed.
    /// </summary>
    private static void gainLevelSlotsRomance()
    {
        currentLevel++;

        // secret gift
        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            secretGiftCredits = Math.Min(secretGiftCredits + 500, 10000);
        }

        // bonus
        xpNeeded = PririToUtils.ExtendIntegerTable(levelExpNeeded, currentLevel);

        levelCreditBonus = Math.Min((currentLevel + 2) * 25, 1000);

        // Runs last, so the secret bonus sees the level just reached.
        UpdateSecretGiftLevel();
    }

    /// <summary>
    /// Thresholds go 5, 10, then every 10 levels: at level 5 the next becomes 10, and at level 10
    /// it becomes 20.
    /// </summary>
    static private void calculateSecretGiftNextLevelRomance()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else
        {
            nextSecretCreditBonusLevel += 10;
        }
    }

    /// <summary>
    /// The first award is 1000, and each later award raises the floor by 500. A larger stored
    /// contribution wins, and the result is truncated and capped at 10000. Example: on the third
    /// award the floor is 2000, so a contribution of 2450.7 pays 2450.
    /// </summary>
    private static void calculateSecretCreditBonusRomance()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000m;
        }
        else
        {
            int oddevenaddby = 500;

            secretCreditBonusMin = secretCreditBonusMin + oddevenaddby;
        }

        secretCreditBonus = Math.Min(Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib())), 10000);
    }

    /// <summary>
    /// Used for the SexySlots game. The empty ladder is filled on level 1 from the all-1 unlock
    /// table, and the level credit and minigame rewards get their starting values.
    /// </summary>
    private static void initEconForFairyTaleSlots()
    {
        currentLevel = 0;

        bets.Clear();

        initialCredits = 1000;
        levelCreditBonus = 75;
        periodicCreditBonus = 200;
        periodicIntervalSeconds = 14400; // 4 hours
        independentMinigameValue = 1000;

        gainLevelFairyTaleSlots();
    }

    /// <summary>
    /// Besides unlocks, the gift and table XP, it clears every reward flag and then picks one
    /// reward per level from a 30-level cycle keyed on (level - 2) % 30. For level 1 that gives -1
    /// in C#, which matches no case, so level 1 gets no reward.
    /// </summary>
    private static void gainLevelFairyTaleSlots()
    {
        currentLevel++;
        incMaxBet = false; //assume false

        for (int i = 0; i < betUnlocksFairyTaleSlots.Length; i++)
        {
            if (currentLevel == betUnlocksFairyTaleSlots[i])
            {
                bets.Add(betListFairyTaleSlots[i]);
                incMaxBet = true;
            }
        }

        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            secretGiftCredits = Math.Min(secretGiftCredits + 500, 10000);
        }
        xpNeeded = PririToUtils.ExtendIntegerTable(levelExpNeeded, currentLevel);

        // Every tenth level pays level × 100, up to 10000: 1000 at level 10, and 10000 from level
        // 100.
        if (currentLevel % 10 == 0)
        {
            independentMinigameValue = Math.Min(currentLevel * 100, 10000);
        }

        incLevelCreditBonus = false;
        incPeriodicBonus = false;

        doubleXP20Spins = false;
        doubleCredits = false;
        bonusGame = false;
        nextPurchase2X = false;

        // Examples: level 3 (offset 1) raises the level credit bonus, level 4 (2) adds 15 to the
        // periodic bonus, level 6 (4) starts 20 double-XP spins, level 9 (7) goes to
        // initDoubleCredits, and level 10 (8) flags a bonus game. Offset 0 (levels 2, 32, …) falls
        // through into the credit-bonus group.
        switch ((currentLevel - 2) % 30)
        {
            case 0:
            // level credit bonus by 25
            case 1:
            case 3:
            case 5:
            case 6:
            case 9:
            case 11:
            case 12:
            case 15:
            case 16:
            case 17:
            case 19:
            case 21:
            case 23:
            case 26:
            case 27:
            case 29:
                incLevelCreditBonusFairyTale();
                break;
            //++++++
            case 2:
            // periodic credit bonus by 15
            case 13:
            case 22:
                incPeriodicBonus = true;
                periodicCreditBonus += 15;
                break;
            //++++++
            case 4:
            // 20 spins double XP rate
            case 14:
            case 24:
                initDoubleXP20Spins();
                break;
            //+++++
            case 7:
            // double credits
            case 20:
                initDoubleCredits();
                break;
            //+++++
            case 8:
            // random bonus game
            case 18:
            case 28:
                bonusGame = true;
                break;
            case 10:
            // next purchase 2x
            // special rules for first ones though
            case 25:
                // Offsets 10 and 25 normally set nextPurchase2X, but their first occurrences
                // differ: level 12 gets double XP and level 27 a credit raise. Levels 42, 57 and
                // later get the purchase doubling.
                if (currentLevel == 12)
                {
                    initDoubleXP20Spins();
                }
                else if (currentLevel == 27)
                {
                    incLevelCreditBonusFairyTale();
                }
                else
                {
                    nextPurchase2X = true;
                }
                break;
        }
    }

    /// <summary>
    /// Adds 25 per raise, capped at 500; from the initial 75 it takes 17 raises to reach the cap.
    /// </summary>
    static private void incLevelCreditBonusFairyTale()
    {
        incLevelCreditBonus = true;
        levelCreditBonus = Math.Min(levelCreditBonus + 25, 500);
    }

    /// <summary>
    /// Also sets Game.double_xp_spins to 20.
    /// </summary>
    static private void initDoubleXP20Spins()
    {
        doubleXP20Spins = true;
        Game.double_xp_spins = 20;
    }

    /// <summary>
    /// A player above 10000 credits only gets incLevelCreditBonus flagged; levelCreditBonus itself
    /// is not raised here. When SlotsApp.Data is null, doubleCredits is granted.
    /// </summary>
    static private void initDoubleCredits()
    {
        if (SlotsApp.Data != null && App.Player.credits > 10000)
        {
            incLevelCreditBonus = true;
            // don't make a player's credits go beyond 10,000 because we need more limited XP gains.
        }
        else
        {
            doubleCredits = true;
        }
    }

    /// <summary>
    /// Used for the FlappersInner game. The ladder starts at a single 0.25 bet, and a ruby
    /// multiplier of 2 is added for the gain step to raise.
    /// </summary>
    private static void initEconForSexySlots()
    {
        currentLevel = 0;

        bets.Clear();
        //start small
        bets.Add(.25m);

        rubyMults.Clear();
        rubyMults.Add(2);
        rubySymbolsPerSpinPercent = 30;

        initialCredits = 500;
        baseLevelCredits = 75;
        levelCreditAvalanche = 200;
        periodicCreditBonus = 200;
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.999m;

        gainLevelSexySlots();
    }

    /// <summary>
    /// Runs the ladder, ruby, XP and credit rules for one level. The order matters:
    /// lastMaxRubyPerSymbol is taken before anything changes, xpNeeded uses the new top bet but the
    /// multiplier from before this level's ruby raise, and maxRubyPerSymbol is computed after that
    /// raise.
    /// </summary>
    private static void gainLevelSexySlots()
    {
        currentLevel++;

        lastMaxRubyPerSymbol = bets[bets.Count - 1] * rubyMults[0] * 30;

        // The assignment inside the condition sets incMaxBet on every level: true on even levels,
        // which extend the ladder, and false on odd ones.
        if (incMaxBet = currentLevel % 2 == 0)
        {
            // The step size depends on level: 0.25 below 4, 0.5 below 12, 2.5 below 14, 5 below
            // 16, 15 below 18, 25 below 24, 50 below 60, then 500. Traced, the top bet is 0.5 at
            // level 2, 1.0 at 4, 2.5 at 10, 5 at 12, 10 at 14, 25 at 16 and 50 at 18.
            decimal betAddBy = 500;
            if (currentLevel < 60)
            {
                betAddBy = 50;
            }
            if (currentLevel < 24)
            {
                betAddBy = 25;
            }

            if (currentLevel < 18)
            {
                betAddBy = 15;
            }
            if (currentLevel < 16)
            {
                betAddBy = 5;
            }
            if (currentLevel < 14)
            {
                betAddBy = 2.5m;
            }
            if (currentLevel < 12)
            {
                betAddBy = 0.5m;
            }
            if (currentLevel < 4)
            {
                betAddBy = 0.25m;
            }

            bets.Add(bets[bets.Count - 1] + betAddBy);
        }

        // xp needed
        if (currentLevel <= 10)
        {
            // The base is level × 10 up to level 10. After that it grows by 100 × ((level - 1) /
            // 10) per level, capped at 1000: +100 for levels 11 to 20, +200 for 21 to 30, and the
            // cap from level 101.
            baseXpNeeded = currentLevel * 10;
        }
        else
        {
            baseXpNeeded += Math.Min(100 * ((currentLevel - 1) / 10), 1000);
        }

        // Example at level 2: the base of 20 plus 0.5 × 2 × 30 × 6.5 = 195 gives 215 XP.
        xpNeeded = baseXpNeeded + bets[bets.Count - 1] * rubyMults[0] * 30 * rubyCurveMult;
        // make first level shorter
        if (currentLevel == 1)
        {
            xpNeeded = 100;
        }

        // Rubies rise on levels ending in 3 or 7. The bounds below are checked from largest to
        // smallest, so the lowest matching bound wins: 2 at level 3, 4 up to 17, 14 up to 23, then
        // 20, 30, 40, 60, 120, 150, 250 and 300, and 500 after level 63.
        incRubyPerSymbol = currentLevel % 10 == 3 || currentLevel % 10 == 7;
        if (incRubyPerSymbol)
        {
            decimal rubyAddBy = 500;
            if (currentLevel <= 63)
            {
                rubyAddBy = 300;
            }
            if (currentLevel <= 57)
            {
                rubyAddBy = 250;
            }
            if (currentLevel <= 53)
            {
                rubyAddBy = 150;
            }
            if (currentLevel <= 47)
            {
                rubyAddBy = 120;
            }
            if (currentLevel <= 43)
            {
                rubyAddBy = 60;
            }
            if (currentLevel <= 37)
            {
                rubyAddBy = 40;
            }
            if (currentLevel <= 33)
            {
                rubyAddBy = 30;
            }
            if (currentLevel <= 27)
            {
                rubyAddBy = 20;
            }
            if (currentLevel <= 23)
            {
                rubyAddBy = 14;
            }
            if (currentLevel <= 17)
            {
                rubyAddBy = 4;
            }
            if (currentLevel <= 3)
            {
                rubyAddBy = 2;
            }

            rubyMults[0] += rubyAddBy;
        }
        maxRubyPerSymbol = bets[bets.Count - 1] * rubyMults[0] * 30;

        // more stuff
        incPeriodicBonus = currentLevel % 10 == 5 || currentLevel % 10 == 9;
        // The periodic bonus gains 25 on levels ending in 5 or 9.
        if (incPeriodicBonus)
        {
            periodicCreditBonus += 25;
        }

        // The base level credit rises by 25, capped at 5000, on levels ending in 2 or 7.
        incLevelCreditBonus = currentLevel % 10 == 2 || currentLevel % 10 == 7;
        if (incLevelCreditBonus)
        {
            baseLevelCredits = Math.Min(baseLevelCredits + 25, 5000);
        }

        levelCreditBonus = baseLevelCredits;

        // On levels ending in 1, the avalanche grows by 150 and replaces the normal bonus: 350 at
        // level 1 and 500 at level 11.
        incLevelCreditAvalanche = (currentLevel % 10 == 1);
        if (incLevelCreditAvalanche)
        {
            levelCreditAvalanche += 150;
            levelCreditBonus = levelCreditAvalanche;
        }
    }

    /// <summary>
    /// Used for the EnchantmentsInner game. The ladder comes from machine levels, so the init
    /// clears bets and sets lastMachineLevelValue to -1 to force the first build.
    /// </summary>
    private static void initEconForLilWayneSlots()
    {
        currentLevel = 0;

        bets.Clear();

        lastMachineLevelValue = -1;

        initialCredits = 500;
        levelCreditBonus = 50;
        periodicCreditBonus = 0;
        periodicIntervalSeconds = 14400;

        machineXPThrottle = 0.043m;
        moreGamesAmountPerInstall = 25;

        mustDisplayMaxBetIncrease = false;

        gainLevelLilWayneSlots();
    }

    private static void gainLevelLilWayneSlots()
    {
        currentLevel++;

        // The return value is true only when the machine ladder was rebuilt, and that becomes this
        // level's incMaxBet.
        incMaxBet = setBetArrayFromMachineLevels();

        // secret gift
        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            secretGiftCredits = Math.Min(secretGiftCredits + 500, 10000);
        }

        // bonus
        xpNeeded = PririToUtils.ExtendIntegerTable(levelExpNeeded, currentLevel);

        levelCreditBonus = Math.Min((currentLevel + 2) * 25, 1000);
    }

    /// <summary>
    /// Used for the WondrousInner game. It starts with a one-step ladder of 1, one ruby per spin
    /// and no level credit bonus.
    /// </summary>
    static private void initEconForEnchantments()
    {
        currentLevel = 0;

        bets.Clear();
        bets.Add(1);

        rubyPerSpin = 1;
        xpNeeded = 0;

        initialCredits = 5000;
        levelCreditBonus = 0;
        periodicCreditBonus = 100;
        periodicIntervalSeconds = 14400;

        gainLevelEnchantments();
    }

    /// <summary>
    /// Level-keyed tables decide, for each level, the bet step, the ruby-per-spin raise, the credit
    /// bonus, the super spin, the XP increment, the reel model and any machine unlock. A level
    /// missing from a table gets nothing from it.
    /// </summary>
    static private void gainLevelEnchantments()
    {
        currentLevel++;

        decimal betAdd = 0;

        // Steps are added to the top bet: levels 2 to 5 take the ladder to 2, 3, 4 and 5, and
        // later steps add 5, 10, 20, 30 and 50.
        switch (currentLevel)
        {
            case 2:
            case 3:
            case 4:
            case 5:
                betAdd = 1;
                break;
            case 12:
            case 17:
            case 19:
            case 22:
            case 23:
                betAdd = 5;
                break;
            case 27:
            case 30:
            case 32:
            case 37:
            case 40:
            case 43:
            case 47:
                betAdd = 10;
                break;
            case 57:
                betAdd = 20;
                break;
            case 62:
                betAdd = 30;
                break;
            case 68:
                betAdd = 50;
                break;
            default:
                break;
        }

        incMaxBet = betAdd > 0;
        if (incMaxBet)
        {
            bets.Add(bets[bets.Count - 1] + betAdd);
        }

        betAdd = 0;

        // Ruby-per-spin raises, applied to rubyPerSpin as whole numbers.
        switch (currentLevel)
        {
            case 13:
            case 25:
            case 34:
            case 44:
            case 50:
            case 54:
            case 64:
            case 69:
            case 70:
                betAdd = 1;
                break;
            case 72:
                betAdd = 2;
                break;
            case 74:
                betAdd = 3;
                break;
            case 75:
            case 77:
            case 79:
                betAdd = 5;
                break;
            case 80:
                betAdd = 20;
                break;
        }

        incRubyPerSpin = betAdd > 0;
        if (incRubyPerSpin)
        {
            rubyPerSpin += (int)betAdd;
        }

        betAdd = 0;

        switch (currentLevel)
        {
            case 7:
            case 8:
            case 9:
            case 10:
            case 14:
                betAdd = 1;
                break;
            case 15:
            case 18:
            case 20:
            case 29:
                betAdd = 2;
                break;
            case 25:
            case 28:
                betAdd = 3;
                break;
            case 33:
            case 35:
            case 38:
            case 39:
            case 42:
            case 45:
            case 48:
            case 49:
            case 52:
            case 53:
            case 55:
            case 58:
            case 59:
            case 60:
                betAdd = 5;
                break;
            case 63:
            case 65:
                betAdd = 10;
                break;
            case 67:
                betAdd = 15;
                break;
            case 73:
                betAdd = 25;
                break;
            case 78:
            case 80:
                betAdd = 50;
                break;
        }

        // Credit bonus is paid only on levels ending in 5. (level / 10 + 1) × 1000 gives 1000 at
        // level 5 through 5000 at 45, then 7500, 10000 and 15000 at 55, 65 and 75; level 85 and
        // above match no case and pay 0.
        levelCreditBonus = 0;
        incLevelCreditBonus = currentLevel % 10 == 5;
        if (incLevelCreditBonus)
        {
            switch (currentLevel)
            {
                case 5:
                case 15:
                case 25:
                case 35:
                case 45:
                    levelCreditBonus = (currentLevel / 10 + 1) * 1000;
                    break;
                case 55:
                    levelCreditBonus = 7500;
                    break;
                case 65:
                    levelCreditBonus = 10000;
                    break;
                case 75:
                    levelCreditBonus = 15000;
                    break;
            }
        }

        // superSpinMult changes only on multiples of ten and keeps its value in between.
        giveSuperSpin = currentLevel % 10 == 0;
        if (giveSuperSpin)
        {
            superSpinMult = currentLevel / 10;
        }

        if (currentLevel == 80)
        {
            superSpinMult = 10;
        }

        // XP increments per level, added to the running xpNeeded: 50 at level 1, rising to 2500000
        // at level 80. A level missing from the table leaves xpNeeded unchanged.
        betAdd = 0;
        switch (currentLevel)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 7:
                betAdd = 50;
                break;
            case 6:
            case 10:
            case 11:
                betAdd = 100;
                break;
            case 9:
            case 12:
                betAdd = 200;
                break;
            case 13:
            case 15:
                betAdd = 500;
                break;
            case 17:
            case 19:
            case 20:
            case 22:
            case 23:
            case 24:
                betAdd = 1000;
                break;
            case 25:
            case 26:
                betAdd = 2000;
                break;
            case 27:
                betAdd = 3000;
                break;
            case 29:
            case 30:
            case 33:
            case 40:
            case 42:
            case 48:
            case 52:
                betAdd = 5000;
                break;
            case 32:
            case 34:
            case 37:
            case 38:
            case 41:
            case 43:
            case 47:
            case 49:
            case 53:
            case 54:
            case 57:
            case 58:
                betAdd = 10000;
                break;
            case 64:
            case 67:
            case 68:
            case 69:
                betAdd = 25000;
                break;
            case 59:
                betAdd = 30000;
                break;
            case 62:
            case 70:
            case 72:
            case 73:
            case 75:
                betAdd = 50000;
                break;
            case 74:
                betAdd = 100000;
                break;
            case 76:
                betAdd = 150000;
                break;
            case 77:
            case 78:
                betAdd = 300000;
                break;
            case 79:
                betAdd = 1000000;
                break;
            case 80:
                betAdd = 2500000;
                break;
        }

        xpNeeded = xpNeeded + betAdd;

        // Band i covers levels 10i + 1 to 10i + 9. Inside its band the entry is 2 for levels
        // ending in 1 to 3, 1 for 4 to 6, and 0 for 7 to 9. Example: level 14 sets band 1 to 1 and
        // level 17 sets it to 0. On multiples of ten no band matches, so every entry is 1.
        for (int i = 0; i < enchantmentsReelsModel.Length; i++)
        {
            if ((currentLevel - 1 >= i * 10) &&
                (currentLevel < (i + 1) * 10))
            {
                enchantmentsReelsModel[i] = 2 - (((currentLevel % 10) - 1) / 3);
            }
            else
            {
                enchantmentsReelsModel[i] = 1;
            }
        }

        // Cleared first so the flag marks only the level that matched an unlock level.
        enchantmentsUnlockMachine = false;
        foreach (int level in enchantmentsUnlockLevels)
        {
            if (currentLevel == level)
            {
                enchantmentsUnlockMachine = true;
            }
        }
    }

    /// <summary>
    /// Used for the Pharaoh game. It builds a fixed 31-step ladder the same way as the Romance init
    /// and starts a fresh 500 secret gift.
    /// </summary>
    private static void initEconForObamaSlots()
    {
        currentLevel = 0;

        bets.Clear();
        // start out with this for now:
        bets.Add(1m);
        bets.Add(2);
        bets.Add(4);
        bets.Add(10);
        bets.Add(20);
        bets.Add(40);
        bets.Add(60);
        bets.Add(100);
        bets.Add(200);
        bets.Add(300);
        bets.Add(400);

        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 500;
        secretGiftCredits = 500;
        levelCreditBonus = 50;
        periodicCreditBonus = 0;
        periodicIntervalSeconds = 14400;

        machineXPThrottle = 0.067m;
        moreGamesAmountPerInstall = 25;

        gainLevelObamaSlots();
    }

    /// <summary>
    /// Same gift, table XP and credit formula as the Bible Slots step, with no bet unlocks and no
    /// secret credit bonus.
    /// </summary>
    private static void gainLevelObamaSlots()
    {
        currentLevel++;

        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            secretGiftCredits = Math.Min(secretGiftCredits + 500, 10000);
        }

        xpNeeded = PririToUtils.ExtendIntegerTable(levelExpNeeded, currentLevel);

        levelCreditBonus = Math.Min((currentLevel + 2) * 25, 1000);
    }

    /// <summary>
    /// Used for ShakesSlots. It starts from zero xpNeeded and an empty ladder that the first gain
    /// step fills with all 32 bets; level5GiftAmount is set after that step.
    /// </summary>
    private static void initEconForShakespeareSlots()
    {
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        initialCredits = 1000000;
        levelCreditBonus = 50000;
        periodicCreditBonus = 200000;
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.117m;
        xpNeeded = 0;

        pinterestAward = 200000;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 9950;
        nextSecretCreditBonusLevel = 5;

        gainLevelShakespeareSlots();
        level5GiftAmount = 1000000;
    }

    private static void gainLevelShakespeareSlots()
    {
        currentLevel++;

        incMaxBet = false;
        for (int i = 0; i < betUnlocksShakespeareSlots.Length; i++)
        {
            if (currentLevel == betUnlocksShakespeareSlots[i])
            {
                bets.Add(betListShakespeareSlots[i]);
                incMaxBet = true;
            }
        }

        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            // (level + 15) × 50000, capped at 5000000: 1000000 at level 5, and the cap from level
            // 85.
            secretGiftCredits = (int)Math.Min((currentLevel + 15) * 50000m, 5000000m);
        }
        // XP accumulates: 200000 at level 1, 400000 at 2, 800000 at 3, 1600000 at 4 and 2600000 at
        // 5, then +1000000 per level to level 22, with larger steps after that.
        if (currentLevel < 3)
        {
            xpNeeded = xpNeeded + 200000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 400000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        if (currentLevel <= 4)
        {
            xpThrottle = 0.117m;
        }
        else if (currentLevel <= 9)
        {
            xpThrottle = 0.087m;
        }
        else
        {
            xpThrottle = 0.0378m;
        }

        // (level + 3) × 10000, reaching the 1000000 cap at level 97.
        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    /// <summary>
    /// Threshold steps change with level. From 5 the next threshold is 14, then 24, then every 7
    /// levels up to 45, every 8 up to 101, and wider steps after that.
    /// </summary>
    static private void calculateSecretGiftNextLevelShakespeare()
    {
        if (currentLevel < 5)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 14)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 24)
        {
            nextSecretCreditBonusLevel += 10;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    /// <summary>
    /// The first award is 1000000. While the shared counter is below 2 or odd, the floor grows by
    /// 250000, otherwise by 500000, so counter values 0, 1, 2, 3 add 250000, 250000, 500000,
    /// 250000. The amount is truncated but not capped.
    /// </summary>
    private static void calculateSecretCreditBonusShakespeare()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 != 0 || bonusOddEven < 2) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }

    /// <summary>
    /// Used for Favorites and FairyTaleSlotsLive. It builds a 31-step ladder starting at 250,
    /// tracks secret gifts and secret credit bonuses from level 5, and sets several reward amounts
    /// after the first gain step.
    /// </summary>
    private static void initEconForFavorites()
    {
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        // With these seeds the extension continues 250000, 500000, 750000, 1000000, 2500000, and
        // so on.
        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 50000;
        periodicCreditBonus = 0;
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 1000000;
        initialKeys = favoritesEcon150ScaleVersion;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;

        gainLevelFavorites();

        pinterestAward = 200000;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 10000;
        level5GiftAmount = 1000000;
        SlotsRNGGod.maxFTUXLevel = 6;
    }

    /// <summary>
    /// XP is 200000 at level 1 and doubles up to level 4 (1600000), then grows by 1000000 per level
    /// to level 22, with wider steps after. The throttle steps down at levels 5 and 10.
    /// </summary>
    private static void gainLevelFavorites()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }
        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel == 1)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded * 2;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        // Same capped formula as Shakespeare, with the cap reached at level 97.
        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    /// <summary>
    /// From the first threshold of 5 the sequence is 10, 17, 24, 31, 38, 45, 53, and so on.
    /// </summary>
    static private void calculateSecretGiftNextLevelFavorites()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    /// <summary>
    /// The floor starts at 1000000 and then adds 250000 on even counter values and 500000 on odd
    /// ones: 1250000, 1750000, 2000000 when the counter starts at 0.
    /// </summary>
    private static void calculateSecretCreditBonusFavorites()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }

    /// <summary>
    /// Same ladder as Favorites, with its own credit amounts and the Best bonus-wheel table; the
    /// reward amounts and secret-bonus tracking are set after the first gain step.
    /// </summary>
    private static void initEconForBest()
    {
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 25000;
        initBonusWheelValuesBest();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;

        gainLevelBest();
        clubIncentiveMultiplier = 500;
        moreGamesAmountPerInstall = 5000;
        level5GiftAmount = 2750000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
    }

    /// <summary>
    /// The exact-level checks for 5, 10, 25, 50 and 75 come before the range checks, so those
    /// levels take their fixed jump instead. Level 5 adds 1520000 rather than the 1200000 of its
    /// range, and level 10 adds 2720000 rather than 1400000.
    /// </summary>
    private static void gainLevelBest()
    {
        currentLevel++;

        // secret gift
        giveSecretGift = currentLevel % 10 == 5;
        if (giveSecretGift)
        {
            // (level + 15) × 25000, capped at 3500000: 500000 at level 5.
            secretGiftCredits = (int)Math.Min((currentLevel + 15) * 25000m, 3500000m);
        }

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }
        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel == 1)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel == 5)
        {
            xpNeeded = xpNeeded + 1520000;
        }
        else if (currentLevel == 10)
        {
            xpNeeded = xpNeeded + 2720000;
        }
        else if (currentLevel == 25)
        {
            xpNeeded = xpNeeded + 7920000;
        }
        else if (currentLevel == 50)
        {
            xpNeeded = xpNeeded + 28520000;
        }
        else if (currentLevel == 75)
        {
            xpNeeded = xpNeeded + 59520000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded * 2;
        }
        else if (currentLevel < 10)
        {
            xpNeeded = xpNeeded + 1200000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1400000;
        }
        else if (currentLevel < 25)
        {
            xpNeeded = xpNeeded + 2800000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 3200000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 5600000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 9000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 15000000;
        }
        else
        {
            xpNeeded = xpNeeded + 20000000;
        }

        // (level + 3) × 5000, reaching the 500000 cap at level 97.
        levelCreditBonus = Math.Min((currentLevel + 3) * 5000, 500000);
    }

    private static void initBonusWheelValuesBest()
    {
        // These weights sum to exactly 10000. Each 100000 entry has 1500 and the 5000000 jackpot
        // has 10, rather than the flat 526 used by the other tables.
        decimal[] vals = {
           5000000m, 
           500000m, 
           350000m, 
           250000m, 
           200000m, 
           150000m, 
           140000m, 
           130000m, 
           130000m, 
           120000m, 
           120000m, 
           110000m, 
           110000m, 
           100000m, 
           100000m, 
           75000m, 
           75000m, 
           50000m, 
           50000m, 
           50000m
        };
        int[] weights = { 
           10,
           50, 
           75, 
           100,
           125,
           150, 
           150, 
           150, 
           300, 
           300, 
           350, 
           700,
           700, 
           1500, 
           1500, 
           1200,
           1200, 
           500,
           500, 
           440
        };
        initBonusWheelValues(vals, weights);
    }

    /// <summary>
    /// Used for the NoLimitsInner game. It sets a one-step ladder at 500, restarts rubyMults at 1,
    /// sets rubyCurveMult to 10, resets the idol state, and builds the Pharaoh wheel right after
    /// the first gain step.
    /// </summary>
    private static void initEconForPharaoh()
    {
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(500m);

        rubyMults.Clear();
        rubyMults.Add(1);
        rubySymbolsPerSpinPercent = 30;
        rubyCurveMult = 10m;

        initialCredits = 2000000;
        baseLevelCredits = 80000;
        periodicIntervalSeconds = 14400; // 4 hours

        // Both idol multipliers restart at 1, so rubyPerSymbol and the XP curve begin unscaled.
        idolRubyMult = idolRubyMult5LevsAgo = 1;
        idolBonusMult = 1m;
        idolPurchaseBonus = 0m;
        idolLevsToIncOldRubyMult = 0;

        xpThrottle = 0.0378m;

        gainLevelPharaoh();
        clubIncentiveMultiplier = 2000;
        moreGamesAmountPerInstall = 20000;

        initBonusWheelValuesPharaoh();
    }

    /// <summary>
    /// Steps run in this order: take lastMaxRubyPerSymbol, tick the lagged idol multiplier, apply
    /// the idol reward for multiples of ten, choose a bet raise or a credit raise from a 12-level
    /// cycle, then compute maxRubyPerSymbol and xpNeeded from the updated ladder.
    /// </summary>
    private static void gainLevelPharaoh()
    {
        currentLevel++;

        decimal rubyAdd = 1;
        lastMaxRubyPerSymbol = bets[bets.Count - 1] * rubyMults[rubyMults.Count - 1] * idolRubyMult * 30;

        // The countdown reaches 0 only five steps after being set to 5, and goes negative after
        // that, so idolRubyMult5LevsAgo rises once per rise of idolRubyMult. Example: the rise at
        // level 10 reaches the XP curve at level 15.
        if (--idolLevsToIncOldRubyMult == 0)
        {
            idolRubyMult5LevsAgo++;
        }

        idolIncPurchaseBonus = idolIncBonusMult = idolDecBonusTimer = idolIncRubyMult = false;
        // On multiples of ten, levels in the three lists get their special reward, and every other
        // multiple of ten (10, 20, 40, …) raises idolRubyMult instead.
        if (currentLevel % 10 == 0)
        {
            switch (currentLevel)
            {
                case 30:
                case 150:
                case 300:
                case 450:
                case 600:
                case 750:
                case 900:
                    idolDecBonusTimer = true;
                    break;
                case 70:
                case 200:
                case 350:
                case 500:
                case 650:
                case 800:
                case 950:
                    idolIncBonusMult = true;
                    break;
                case 100:
                case 250:
                case 400:
                case 550:
                case 700:
                case 850:
                case 1000:
                    idolIncPurchaseBonus = true;
                    break;
            }
            idolIncRubyMult = !(idolDecBonusTimer || idolIncBonusMult || idolIncPurchaseBonus);
        }

        if (idolIncRubyMult)
        {
            idolRubyMult++;
            idolLevsToIncOldRubyMult = 5;
        }

        // The interval shrinks in bands from 14400: 12600 at level 30, 12000 at 150, 11400 at 300,
        // 10200 at 450 and 9600 at 600, then 300 less each time (9300 at 750, 9000 at 900).
        if (idolDecBonusTimer)
        {
            if (periodicIntervalSeconds > 12600)
            {
                periodicIntervalSeconds -= 1800;
            }
            else if (periodicIntervalSeconds > 11400)
            {
                periodicIntervalSeconds -= 600;
            }
            else if (periodicIntervalSeconds > 10200)
            {
                periodicIntervalSeconds -= 1200;
            }
            else if (periodicIntervalSeconds > 9600)
            {
                periodicIntervalSeconds -= 600;
            }
            else
            {
                periodicIntervalSeconds -= 300;
            }
        }

        // Adds 0.5 below 4, then 1: 1.5 at level 70, 4 at 800 and 5 at 950.
        if (idolIncBonusMult)
        {
            if (idolBonusMult < 4m)
            {
                idolBonusMult += .5m;
            }
            else
            {
                idolBonusMult++;
            }
        }

        // The first raise sets 0.1, and later raises add 0.05: 0.1 at level 100, 0.15 at 250, 0.2
        // at 400.
        if (idolIncPurchaseBonus)
        {
            if (idolPurchaseBonus < .1m)
            {
                idolPurchaseBonus = .1m;
            }
            else
            {
                idolPurchaseBonus += .05m;
            }
        }

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }
        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        // Of every twelve levels, eight raise the bet (offsets 0, 1, 2, 4, 5, 7, 9, 11) and four
        // (3, 6, 8, 10) pay a level credit bonus instead. Level 1 gives -1, which matches no case,
        // so incMaxBet keeps its previous value.
        switch ((currentLevel - 2) % 12)
        {
            case 0:
            case 1:
            case 2:
            case 4:
            case 5:
            case 7:
            case 9:
            case 11:
                incMaxBet = true;
                break;
            case 3:
            case 6:
            case 8:
            case 10:
                incMaxBet = false;
                break;
        }

        // Each bet raise also raises the ruby multiplier, keeping bets and rubyMults the same
        // length. The step is 0.5 while the ladder has fewer than 18 bets, except 1 when it has
        // exactly 3. Bets go 500, 600, 750, then +250 each. Trace: level 2 gives rubyMults [1,
        // 1.5] and bets [500, 600]; level 3 adds 2 and 750; level 4 adds 3 and 1000.
        incRubyPerSymbol = incMaxBet;
        if (incRubyPerSymbol)
        {
            rubyAdd = 1;
            if (bets.Count < 18)
            {
                rubyAdd = 0.5m;
            }
            if (bets.Count == 3)
            {
                rubyAdd = 1;
            }
            rubyMults.Add(rubyMults[rubyMults.Count - 1] + rubyAdd);

            // also need to add the bet amount
            if (bets.Count == 1)
            {
                bets.Add(600m);
            }
            else if (bets.Count == 2)
            {
                bets.Add(750m);
            }
            else
            {
                bets.Add(bets[bets.Count - 1] + 250);
            }
        }
        maxRubyPerSymbol = bets[bets.Count - 1] * rubyMults[rubyMults.Count - 1] * idolRubyMult * 30;

        levelCreditBonus = 0;
        // Credit raises add 20000 to baseLevelCredits, capped at 2000000. Level 5, the first
        // credit level, pays 100000, and bet-raise levels pay 0.
        incLevelCreditBonus = !incMaxBet;
        if (incLevelCreditBonus)
        {
            baseLevelCredits = Math.Min(baseLevelCredits + 20000, 2000000);
            levelCreditBonus = baseLevelCredits;
        }

        baseXpNeeded = Math.Max(currentLevel - 2, 0) * 100000;

        // Example at level 3: a base of 100000 plus 750 × 2 × 1 × 30 × 10 = 450000 gives 550000.
        // Levels 1 and 2 are fixed below at 150000 and 250000.
        xpNeeded = baseXpNeeded + bets[bets.Count - 1] * rubyMults[rubyMults.Count - 1] * idolRubyMult5LevsAgo * 30 * rubyCurveMult;
        // make first level shorter
        if (currentLevel == 1)
        {
            xpNeeded = 150000;
        }
        if (currentLevel == 2)
        {
            xpNeeded = 250000;
        }
    }

    /// <summary>
    /// Loads its table directly and builds the wheel immediately; the other variant tables take
    /// effect only at the next constructBonusWheel.
    /// </summary>
    private static void initBonusWheelValuesPharaoh()
    {
        bonusWheelValues.Clear();
        bonusWheelWeights.Clear();
        decimal[] vals = {
           10000000m, 
           1500000m, 
           1000000m, 
           500000m, 
           500000m, 
           400000m, 
           400000m, 
           400000m, 
           300000m, 
           300000m, 
           300000m, 
           300000m, 
           200000m, 
           200000m,
           200000m, 
           150000m, 
           150000m, 
           150000m, 
           100000m, 
           100000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        for (int i = 0; i < vals.Length; i++)
        {
            bonusWheelValues.Add(vals[i]);
            bonusWheelWeights.Add(weights[i]);
        }
        constructBonusWheel();
    }

    /// <summary>
    /// 30-step ladder starting at 500, extended from ten seeds by the same ten-times-four-back
    /// rule, with the NoLimits wheel and secret-bonus tracking.
    /// </summary>
    private static void initEconForNoLimits()
    {
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 30)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 2000000;
        levelCreditBonus = 80000;
        initBonusWheelValuesNoLimits();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 2000;
        moreGamesAmountPerInstall = 20000;
        level5GiftAmount = 2750000;

        gainLevelNoLimits();
    }

    /// <summary>
    /// XP is 400000 at level 1 and doubles up to level 4 (3200000), then grows by 2000000 per level
    /// to level 22, with wider steps after.
    /// </summary>
    private static void gainLevelNoLimits()
    {
        currentLevel++;
        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel == 1)
        {
            xpNeeded = 400000;
        }
        else if (currentLevel <= 4)
        {
            xpNeeded = xpNeeded * 2;
        }
        else if (currentLevel <= 22)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel <= 33)
        {
            xpNeeded = xpNeeded + 4000000;
        }
        else if (currentLevel <= 49)
        {
            xpNeeded = xpNeeded + 7000000;
        }
        else if (currentLevel <= 74)
        {
            xpNeeded = xpNeeded + 10000000;
        }
        else if (currentLevel <= 99)
        {
            xpNeeded = xpNeeded + 15000000;
        }
        else
        {
            xpNeeded = xpNeeded + 20000000;
        }

        // (level + 3) × 20000, reaching the 2000000 cap at level 97.
        levelCreditBonus = Math.Min((currentLevel + 3) * 20000, 2000000);

        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesNoLimits()
    {
        decimal[] vals = {
           10000000m, 
           1500000m, 
           1000000m, 
           500000m, 
           500000m, 
           400000m, 
           400000m, 
           400000m, 
           300000m, 
           300000m, 
           300000m, 
           300000m, 
           200000m, 
           200000m,
           200000m, 
           150000m, 
           150000m, 
           150000m, 
           100000m, 
           100000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelNoLimits()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    /// <summary>
    /// The floor starts at 2000000 and then adds 500000 on even counter values and 1000000 on odd
    /// ones.
    /// </summary>
    private static void calculateSecretCreditBonusNoLimits()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 2000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 500000 : 1000000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // Double Up
    private static void initEconForDoubleUp()
    {
        // 31-step ladder starting at 2500, with 10000000 starting credits and larger secret-bonus
        // floors than the other FreeSlots games.
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(100000m);
        bets.Add(150000m);
        bets.Add(250000m);
        bets.Add(500000m);
        bets.Add(750000m);
        bets.Add(1000000m);

        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 10000000;
        levelCreditBonus = 80000;
        initBonusWheelValuesDoubleUp();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 10000;
        moreGamesAmountPerInstall = 100000;
        level5GiftAmount = 10000000;

        gainLevelDoubleUp();
    }

    /// <summary>
    /// XP starts from 0 and accumulates: 2000000 at level 1, 4000000 at 2, 8000000 at 3, 16000000
    /// at 4 and 26000000 at 5, then +10000000 per level to level 22.
    /// </summary>
    private static void gainLevelDoubleUp()
    {
        currentLevel++;
        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel <= 2)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel <= 3)
        {
            xpNeeded = xpNeeded + 4000000;
        }
        else if (currentLevel <= 4)
        {
            xpNeeded = xpNeeded + 8000000;
        }
        else if (currentLevel <= 22)
        {
            xpNeeded = xpNeeded + 10000000;
        }
        else if (currentLevel <= 33)
        {
            xpNeeded = xpNeeded + 20000000;
        }
        else if (currentLevel <= 49)
        {
            xpNeeded = xpNeeded + 35000000;
        }
        else if (currentLevel <= 74)
        {
            xpNeeded = xpNeeded + 50000000;
        }
        else if (currentLevel <= 99)
        {
            xpNeeded = xpNeeded + 75000000;
        }
        else
        {
            xpNeeded = xpNeeded + 100000000;
        }
        // (level + 3) × 100000, reaching the 10000000 cap at level 97.
        levelCreditBonus = Math.Min((currentLevel + 3) * 100000, 10000000);
        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesDoubleUp()
    {
        decimal[] vals = {
           100000000m, 
           7500000m, 
           5000000m, 
           2500000m, 
           2500000m, 
           2000000m, 
           2000000m, 
           2000000m, 
           1500000m, 
           1500000m, 
           1500000m, 
           1500000m, 
           1000000m, 
           1000000m,
           1000000m, 
           750000m, 
           750000m, 
           750000m, 
           500000m, 
           500000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelDoubleUp()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    /// <summary>
    /// The floor starts at 10000000 and then adds 2500000 on even counter values and 5000000 on odd
    /// ones.
    /// </summary>
    private static void calculateSecretCreditBonusDoubleUp()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 10000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 2500000 : 5000000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // Generic4M99
    private static void initEconForGeneric4M99()
    {
        // 33-step ladder starting at 250, with 2400000 starting credits.
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 33)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 2400000;
        levelCreditBonus = 80000;
        initBonusWheelValuesGeneric4M99();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 2000;
        moreGamesAmountPerInstall = 5000;
        level5GiftAmount = 2750000;

        gainLevelGeneric4M99();
    }

    private static void gainLevelGeneric4M99()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        // Levels 1 and 2 both set 400000; then 1200000 at level 3, 2800000 at 4 and 4800000 at 5.
        if (currentLevel < 3)
        {
            xpNeeded = 400000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 1600000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 4000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 7000000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 10000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 15000000;
        }
        else
        {
            xpNeeded = xpNeeded + 20000000;
        }

        // The 2500000 cap is reached at level 122, where 125 × 20000 = 2500000.
        levelCreditBonus = Math.Min((currentLevel + 3) * 20000, 2500000);

        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesGeneric4M99()
    {
        decimal[] vals = {
           10000000m, 
           1500000m, 
           1250000m, 
           1000000m, 
           750000m, 
           500000m, 
           450000m, 
           400000m, 
           350000m, 
           300000m, 
           300000m, 
           250000m, 
           250000m, 
           250000m,
           250000m, 
           250000m, 
           200000m, 
           200000m, 
           200000m, 
           200000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelGeneric4M99()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    /// <summary>
    /// The floor starts at 1500000 and then adds 500000 on even counter values and 1000000 on odd
    /// ones.
    /// </summary>
    private static void calculateSecretCreditBonusGeneric4M99()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1500000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 500000 : 1000000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // Billionaire Run
    private static void initEconForBillionaire()
    {
        // Favorites-style 31-step ladder starting at 250, with the shared large-credit reward
        // amounts.
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 400000;
        initBonusWheelValuesBillionaire();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 10000;
        level5GiftAmount = 2750000;

        gainLevelBillionaire();
    }

    /// <summary>
    /// Levels 1 and 2 set 200000; then 600000 at level 3, 1400000 at 4 and 2400000 at 5, then
    /// +1000000 per level to level 22. SuperFree, MegaDiamond, HotLasVegas, GetRichQuick and
    /// Classic use the same curve.
    /// </summary>
    private static void gainLevelBillionaire()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel < 3)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 400000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesBillionaire()
    {
        decimal[] vals = {
           10000000m, 
           750000m, 
           500000m, 
           250000m, 
           250000m, 
           200000m, 
           200000m, 
           200000m, 
           150000m, 
           150000m, 
           150000m, 
           150000m, 
           100000m, 
           100000m,
           100000m, 
           75000m, 
           75000m, 
           75000m, 
           50000m, 
           50000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelBillionaire()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    /// <summary>
    /// The floor starts at 1000000 and then adds 250000 on even counter values and 500000 on odd
    /// ones, the same as the other 1000000-based umbrella games.
    /// </summary>
    private static void calculateSecretCreditBonusBillionaire()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // Super Free
    private static void initEconForSuperFree()
    {
        // 32-step ladder starting at 125, one step below the 250-based ladders.
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(125m);
        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 32)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 40000;
        initBonusWheelValuesSuperFree();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 10000;
        level5GiftAmount = 2750000;

        gainLevelSuperFree();
    }

    private static void gainLevelSuperFree()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel < 3)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 400000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    /// <summary>
    /// Smaller wedges than the default table below the same 10000000 jackpot, with the flat 526
    /// weights.
    /// </summary>
    private static void initBonusWheelValuesSuperFree()
    {
        decimal[] vals = {
           10000000m, 
           350000m, 
           200000m, 
           150000m, 
           100000m, 
           100000m, 
           100000m, 
           75000m, 
           75000m, 
           75000m, 
           75000m, 
           75000m, 
           50000m, 
           50000m,
           50000m, 
           50000m, 
           40000m, 
           40000m, 
           40000m, 
           40000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelSuperFree()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    private static void calculateSecretCreditBonusSuperFree()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // Mega Diamond
    private static void initEconForMegaDiamond()
    {
        // 30-step ladder starting at 500, built from ten seeds like NoLimits.
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 30)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 40000;
        initBonusWheelValuesMegaDiamond();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 10000;
        level5GiftAmount = 2750000;

        gainLevelMegaDiamond();
    }

    private static void gainLevelMegaDiamond()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel < 3)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 400000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesMegaDiamond()
    {
        decimal[] vals = {
           10000000m, 
           1500000m, 
           1000000m, 
           750000m, 
           600000m, 
           500000m, 
           450000m, 
           400000m, 
           350000m, 
           300000m, 
           250000m, 
           250000m, 
           200000m, 
           200000m,
           150000m, 
           150000m, 
           100000m, 
           100000m, 
           100000m, 
           100000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelMegaDiamond()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    private static void calculateSecretCreditBonusMegaDiamond()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // HOT LAS VEGAS
    private static void initEconForHotLasVegas()
    {
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 40000;
        initBonusWheelValuesHotLasVegas();
        // HotLasVegas pays its periodic bonus every 7200 seconds instead of the usual 14400.
        periodicIntervalSeconds = 7200; // 2 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 10000;
        level5GiftAmount = 2750000;

        gainLevelHotLasVegas();
    }

    private static void gainLevelHotLasVegas()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel < 3)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 400000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesHotLasVegas()
    {
        decimal[] vals = {
           10000000m, 
           750000m, 
           500000m, 
           250000m, 
           250000m, 
           200000m, 
           200000m, 
           200000m, 
           150000m, 
           150000m, 
           150000m, 
           150000m, 
           100000m, 
           100000m,
           100000m, 
           75000m, 
           75000m, 
           75000m, 
           50000m, 
           50000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelHotLasVegas()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    private static void calculateSecretCreditBonusHotLasVegas()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // GetRichQuick
    private static void initEconForGetRich()
    {
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 40000;
        initBonusWheelValuesGetRich();
        // GetRichQuick pays its periodic bonus once every 86400 seconds.
        periodicIntervalSeconds = 86400; // once per day
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 10000;
        level5GiftAmount = 2750000;

        gainLevelGetRich();
    }

    private static void gainLevelGetRich()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel < 3)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 400000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesGetRich()
    {
        decimal[] vals = {
           10000000m, 
           750000m, 
           500000m, 
           250000m, 
           250000m, 
           200000m, 
           200000m, 
           200000m, 
           150000m, 
           150000m, 
           150000m, 
           150000m, 
           100000m, 
           100000m,
           100000m, 
           75000m, 
           75000m, 
           75000m, 
           50000m, 
           50000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelGetRich()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    private static void calculateSecretCreditBonusGetRich()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
    // Classic
    private static void initEconForClassic()
    {
        // Same ladder, credits and secret-bonus setup as the 250-based umbrella games, with the
        // Classic wheel table.
        currentLevel = 0;
        // omit the boring beginning bets.
        bets.Clear();

        bets.Add(250m);
        bets.Add(500m);
        bets.Add(1000m);
        bets.Add(2500m);
        bets.Add(5000m);
        bets.Add(10000m);
        bets.Add(15000m);
        bets.Add(25000m);
        bets.Add(50000m);
        bets.Add(75000m);
        bets.Add(100000m);

        while (bets.Count < 31)
        {
            bets.Add(bets[bets.Count - 4] * 10);
        }

        initialCredits = 1000000;
        levelCreditBonus = 40000;
        initBonusWheelValuesClassic();
        periodicIntervalSeconds = 14400; // 4 hours
        xpThrottle = 0.0378m;
        xpNeeded = 0;

        secretGiftCredits = 500000;
        awardSecretCreditBonus = false;
        secretCreditBonusMin = 0;
        nextSecretCreditBonusLevel = 5;
        clubIncentiveMultiplier = 1000;
        moreGamesAmountPerInstall = 10000;
        level5GiftAmount = 2750000;

        gainLevelClassic();
    }

    /// <summary>
    /// Shares the Billionaire XP curve, throttle steps and capped credit formula.
    /// </summary>
    private static void gainLevelClassic()
    {
        currentLevel++;

        xpThrottle = 0.0378m;
        if (currentLevel < 10)
        {
            xpThrottle = 0.087m;
        }

        if (currentLevel < 5)
        {
            xpThrottle = 0.117m;
        }

        if (currentLevel < 3)
        {
            xpNeeded = 200000;
        }
        else if (currentLevel < 4)
        {
            xpNeeded = xpNeeded + 400000;
        }
        else if (currentLevel < 5)
        {
            xpNeeded = xpNeeded + 800000;
        }
        else if (currentLevel < 23)
        {
            xpNeeded = xpNeeded + 1000000;
        }
        else if (currentLevel < 34)
        {
            xpNeeded = xpNeeded + 2000000;
        }
        else if (currentLevel < 50)
        {
            xpNeeded = xpNeeded + 3500000;
        }
        else if (currentLevel < 75)
        {
            xpNeeded = xpNeeded + 5000000;
        }
        else if (currentLevel < 100)
        {
            xpNeeded = xpNeeded + 7500000;
        }
        else
        {
            xpNeeded = xpNeeded + 10000000;
        }

        levelCreditBonus = Math.Min((currentLevel + 3) * 10000, 1000000);

        UpdateSecretGiftLevel();
    }

    private static void initBonusWheelValuesClassic()
    {
        decimal[] vals = {
           10000000m, 
           750000m, 
           500000m, 
           250000m, 
           250000m, 
           200000m, 
           200000m, 
           200000m, 
           150000m, 
           150000m, 
           150000m, 
           150000m, 
           100000m, 
           100000m,
           100000m, 
           75000m, 
           75000m, 
           75000m, 
           50000m, 
           50000m
        };
        int[] weights = { 
           10, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526, 
           526 ,
           526, 
           526
        };
        initBonusWheelValues(vals, weights);
    }

    static private void calculateSecretGiftNextLevelClassic()
    {
        if (currentLevel < 10)
        {
            nextSecretCreditBonusLevel += 5;
        }
        else if (currentLevel < 45)
        {
            nextSecretCreditBonusLevel += 7;
        }
        else if (currentLevel < 101)
        {
            nextSecretCreditBonusLevel += 8;
        }
        else if (currentLevel < 119)
        {
            nextSecretCreditBonusLevel += 9;
        }
        else if (currentLevel < 183)
        {
            nextSecretCreditBonusLevel += 16;
        }
        else if (currentLevel < 543)
        {
            nextSecretCreditBonusLevel += 36;
        }
        else
        {
            nextSecretCreditBonusLevel += 67;
        }
    }

    /// <summary>
    /// The floor starts at 1000000 and then alternates 250000 and 500000 by counter parity; the
    /// amount is truncated but not capped.
    /// </summary>
    private static void calculateSecretCreditBonusClassic()
    {
        if (secretCreditBonusMin == 0)
        {
            secretCreditBonusMin = 1000000m;
        }
        else
        {
            int oddevenaddby = (bonusOddEven % 2 == 0) ? 250000 : 500000;
            bonusOddEven++;

            secretCreditBonusMin += oddevenaddby;
        }

        secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
    }
}
