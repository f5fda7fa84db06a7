/*
 * Maps the running game to a table of bonus-wheel purchase packs and applies the rewards of a
 * bought pack. SpecialPurchases picks one of the static tables from SlotsApp.getGame, and also
 * from SlotsApp.GetUmbrellaGame when the game is Umbrella. CanHandlePurchase and HandlePurchase
 * both test a store id against that table by substring, so both depend on the current game at the
 * moment each is called. HandlePurchase adds the pack's wheel spins through BonusWheelManager,
 * flags a jackpot wedge for ids containing jackpot1, and grants any listed credits to the player
 * and the purchase record. Purchase only forwards an id to the store, and HandlePurchaseFailed
 * adds a bonus-wheel window notice to the base failure handling.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Each pack is a dictionary of strings. "id" is matched as a substring of the store product id,
/// "chances" is parsed as an int spin count, and "credits", when present, is parsed as a decimal
/// credit grant.
/// </summary>
public class SpinWheelPurchaseHandler : SpecialPurchaseHandler
{
    /// <summary>
    /// Favorites packs are ordered by rising price: 5, 10 and 20 spins with 2,000,000, 5,500,000
    /// and 12,000,000 credits. The last entry is a jackpot pack whose chances of 0 and missing
    /// credits key mean the table grants it no spins or credits. List order does not follow the id
    /// suffixes; order matters only when one id could contain another, since the last match wins in
    /// HandlePurchase.
    /// </summary>
    private static readonly List<Dictionary<string, string>> FavoritesSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_favorites_spin_chance4"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_favorites_spin_chance5"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_favorites_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_favorites_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };

    /// <summary>
    /// This table has the same shape as Favorites, with larger credit grants of 4,800,000,
    /// 13,000,000 and 24,000,000. It is also what SpecialPurchases returns for any game it does not
    /// list.
    /// </summary>
    private static readonly List<Dictionary<string, string>> BestSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_best_spin_chance4"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "4800000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_best_spin_chance5"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "13000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_best_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "24000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_best_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    /// <summary>
    /// Uses the 4,000,000 / 11,000,000 / 18,000,000 credit tier, which the Double Up, Classic and
    /// Pharaoh tables share.
    /// </summary>
    private static readonly List<Dictionary<string, string>> NoLimitSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_no_limit_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "4000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_no_limit_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "11000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_no_limit_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "18000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_no_limit_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    /// <summary>
    /// Its values are identical to the No Limit table and only the id prefix differs, so each
    /// game's store ids match only its own table.
    /// </summary>
    private static readonly List<Dictionary<string, string>> DoubleUpSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_doubleup_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "4000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_doubleup_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "11000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_doubleup_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "18000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_doubleup_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };

    /// <summary>
    /// Uses the same 2,000,000 / 5,500,000 / 12,000,000 credit tier as Favorites. The Super Free,
    /// Mega Diamond, Get Rich, Hot Las Vegas, Slots Blaze and country star tables use it too.
    /// </summary>
    private static readonly List<Dictionary<string, string>> BillionaireSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_billionaire_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_billionaire_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_billionaire_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_billionaire_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    /// <summary>
    /// Same tier as the Billionaire table, under its own id prefix.
    /// </summary>
    private static readonly List<Dictionary<string, string>> SuperFreeSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_super_free_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_super_free_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_super_free_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_super_free_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    private static readonly List<Dictionary<string, string>> MegaDiamondSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_mega_diamond_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_mega_diamond_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_mega_diamond_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_mega_diamond_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    private static readonly List<Dictionary<string, string>> GetRichSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_get_rich_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_get_rich_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_get_rich_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_get_rich_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    /// <summary>
    /// Its ids use the prefix slots_hot_vegas rather than the full game name, so store ids must
    /// carry that shorter form to match.
    /// </summary>
    private static readonly List<Dictionary<string, string>> HotLasVegasSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_hot_vegas_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_hot_vegas_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_hot_vegas_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_hot_vegas_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    private static readonly List<Dictionary<string, string>> SlotsBlazeSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_blaze_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_blaze_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_blaze_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_blaze_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    /// <summary>
    /// Uses the 4,000,000 / 11,000,000 / 18,000,000 tier, like No Limit.
    /// </summary>
    private static readonly List<Dictionary<string, string>> ClassicSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_classic_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "4000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_classic_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "11000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_classic_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "18000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_classic_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    /// <summary>
    /// This table is chosen for the top-level Pharaoh game rather than through the umbrella switch.
    /// It uses the same credit tier as Classic.
    /// </summary>
    private static readonly List<Dictionary<string, string>> PharaohSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_pharaoh_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "4000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_pharaoh_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "11000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_pharaoh_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "18000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_pharaoh_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };
    
    /// <summary>
    /// Returned for the Aldeans game. Its ids use the slots_country_star prefix, so that is the
    /// text store ids must contain for this table to match.
    /// </summary>
    private static readonly List<Dictionary<string, string>> TalvarenSpinChances = new List<Dictionary<string, string>>
    {
        new Dictionary<string, string>
        {
            {"id", "slots_country_star_spin_chance1"},
            {"price", "2.99"},
            {"chances", "5"},
            {"credits", "2000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_country_star_spin_chance2"},
            {"price", "5.99"},
            {"chances", "10"},
            {"credits", "5500000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_country_star_spin_chance3"},
            {"price", "9.99"},
            {"chances", "20"},
            {"credits", "12000000"}
        },
        new Dictionary<string, string>
        {
            {"id", "slots_country_star_2nd_jackpot1"},
            {"price", "4.99"},
            {"chances", "0"}
        }
    };

    /// <summary>
    /// Returns the shared static list itself rather than a copy, so every caller sees the same
    /// dictionaries. Anything that modified them would change every later lookup.
    /// </summary>
    public static List<Dictionary<string, string>> SpecialPurchases()
    {
        switch (SlotsApp.getGame())
        {
            case GlobalGameNames.GameNames.Favorites:
                return FavoritesSpinChances;
            case GlobalGameNames.GameNames.Umbrella:
                // The umbrella title hosts several games, each with its own table, so it needs a
                // second lookup.
                switch (SlotsApp.GetUmbrellaGame())
                {
                    case UmbrellaGames.GameNames.No_Limit:
                        return NoLimitSpinChances;
                    case UmbrellaGames.GameNames.Double_Up:
                        return DoubleUpSpinChances;
                    case UmbrellaGames.GameNames.Billionaire:
                        return BillionaireSpinChances;
                    case UmbrellaGames.GameNames.Super_Free:
                        return SuperFreeSpinChances;
                    case UmbrellaGames.GameNames.Mega_Diamond:
                        return MegaDiamondSpinChances;
                    case UmbrellaGames.GameNames.Get_Rich:
                        return GetRichSpinChances;
                    case UmbrellaGames.GameNames.Hot_Las_Vegas:
                        return HotLasVegasSpinChances;
                    case UmbrellaGames.GameNames.Slots_Blaze:
                        return SlotsBlazeSpinChances;
                    case UmbrellaGames.GameNames.Classic:
                        return ClassicSpinChances;
                    case UmbrellaGames.GameNames.Best:
                        return BestSpinChances;
                    // Best is returned both for Best and for any unlisted umbrella game. An
                    // unlisted game's store ids would therefore match only if they carry the
                    // slots_best prefix.
                    default:
                        return BestSpinChances;
                }
            case GlobalGameNames.GameNames.Pharaoh:
                return PharaohSpinChances;
            case GlobalGameNames.GameNames.Aldeans:
                return TalvarenSpinChances;
            // Any top-level game not listed also falls back to the Best table.
            default:
                return BestSpinChances;
        }
    }

    /// <summary>
    /// Finds the matching pack, then applies three independent rewards in order: wheel spins, the
    /// jackpot wedge and credits. For example, take an id containing slots_best_spin_chance5 in the
    /// Best game. numChances becomes 10, AddSpins(10) and SpinsPurchased run, no wedge is set, and
    /// 13,000,000 credits go to the player and onto the purchase as a credits reward.
    /// </summary>
    public override void HandlePurchase(ref PurchaseModel purchased)
    {
        var numChances = 0;
        Dictionary<string, string> currentDict = null;
        // The loop does not break. If several pack ids are substrings of the purchased id, the
        // last one in table order supplies both the count and the dictionary.
        foreach (var pack in SpecialPurchases())
        {
            if (purchased.Id.Contains(pack["id"]))
            {
                numChances = int.Parse(pack["chances"]);
                currentDict = pack;
            }
        }

        // Zero is skipped, so the jackpot entry, whose chances is 0, never calls AddSpins or
        // SpinsPurchased.
        if (numChances > 0)
        {
            BonusWheelManager.Instance.AddSpins(numChances);
            BonusWheelManager.Instance.SpinsPurchased();
        }

        // This check reads the purchased id directly rather than the matched pack, so it fires for
        // any id containing jackpot1.
        if (purchased.Id.Contains("jackpot1"))
        {
            BonusWheelManager.Instance.JackpotWedgePurchased();
        }

        // Only spin packs carry a credits key. The jackpot entry has none, so it adds no credits
        // and leaves FastTrackReceipts unchanged.
        if (currentDict.ContainsKey("credits"))
        {
            // NumberStyles.Any accepts the plain digit strings in the tables; for example,
            // "5500000" parses to 5,500,000.
            var credits = decimal.Parse(currentDict["credits"], NumberStyles.Any);
            App.Player.AddCredits(credits);
            // The credits are both applied to the player and recorded on the purchase, so the
            // purchase carries the same amount that was granted.
            purchased.AddReward("credits", credits);
            purchased.FastTrackReceipts = true;
        }
        // Set for every purchase that reaches this point, with or without credits.
        purchased.ShowStoreAfterReceipts = false;
    }

    /// <summary>
    /// The base failure handling runs first, then the bonus wheel buy window is notified.
    /// </summary>
    public override void HandlePurchaseFailed()
    {
        base.HandlePurchaseFailed();
        BonusWheelBuyWindow.onPurchaseFail();
    }

    /// <summary>
    /// Only hands the id to the app's purchase service. This method applies no rewards itself;
    /// spins and credits are applied in HandlePurchase.
    /// </summary>
    public static void Purchase(string id)
    {
        App.Purchases.Purchase(id);
    }

    /// <summary>
    /// Uses the same substring test and the same current-game table as HandlePurchase, returning on
    /// the first match. An id that matches nothing in the current game's table returns false, even
    /// if it belongs to another game's pack.
    /// </summary>
    public override bool CanHandlePurchase(string id)
    {
        foreach (var pack in SpecialPurchases())
        {
            if (id.Contains(pack["id"]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A fixed suffix exposed through the base class. Matching inside this handler uses the full
    /// ids in the tables, not this value.
    /// </summary>
    public override string PackageId { get { return "_spin_chance1"; } }
}
