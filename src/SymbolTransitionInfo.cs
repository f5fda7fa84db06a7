/*
 * Builds the list of up to three symbol and text pairs that the transition panel shows for the
 * current level's machine. GetSymbolInfoPairs walks symbolNames in order. A name is kept when the
 * machine reports the symbol as available or when it is one of the four named pseudo-entries. Its
 * text comes from GetInfoBasedOnString, which passes each recognised key to a helper that switches
 * on the level's machine type and returns localized text. An empty string from any helper means
 * the entry is dropped. Finally the list is sorted so that any additionalInfo entry comes last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is simple script that is placed on TransitionReelTrail object. It populates the transition reel
/// description based on current level's reel set object.
/// </summary>
public class SymbolTransitionInfo : MonoBehaviour
{
    /// <summary>
    /// The list of symbol names checked for the transition panel
    /// </summary>
    static string[] symbolNames = 
    {
        "multiplier", 
        SlotMachine.SYMBOL_FREESPIN, 
        SlotMachine.SYMBOL_MINIGAME, 
        SlotMachine.SYMBOL_SCATTER,
        "bad",
        "additionalInfo",
        SlotMachine.SYMBOL_WILD, 
        SlotMachine.SYMBOL_JACKPOT, 
        "topSymbol",
    };

    /// <summary>
    /// Gets the transition info for current reel. This is used whenever transition panel appears.
    /// </summary>
    /// <returns>The transition info.</returns>
    public static List<SymbolInfoPair> GetSymbolInfoPairs()
    {
        // symbolNames order sets priority: once three entries exist, later names are skipped even
        // if they qualify.
        List<SymbolInfoPair> reelInfo = new List<SymbolInfoPair>();
		
		foreach(string s in symbolNames){
			// The loop uses continue rather than break, so the remaining names are visited but do
			// nothing once the cap is reached.
			if(reelInfo.Count >= 3)
				continue;
			
			// multiplier, bad, additionalInfo and topSymbol are not checked with
			// IsSymbolAvailable. Whether they appear depends only on their text being non-empty
			// and, for bad and multiplier, on the machine type.
			if(SlotsEngine.Instance.machine.IsSymbolAvailable( s ) || s == "multiplier" || s == "bad" || s == "additionalInfo" || s == "topSymbol")
			{
				string resultInfo = GetInfoBasedOnString(s);
				
				// An empty string is how every helper signals that a name has nothing to show, so
				// such names add no entry.
				if(!string.IsNullOrEmpty(resultInfo) && reelInfo.Count < 3)
				{
                    if (s == "topSymbol")
                    {
                        // topSymbol shows the last entry of the machine's lineSymbols as its
                        // sprite name, so lineSymbols must not be empty. Its text is the same for
                        // every machine.
                        string specSym = SlotsEngine.Instance.machine.lineSymbols[SlotsEngine.Instance.machine.lineSymbols.Count - 1];
                        reelInfo.Add(new SymbolInfoPair(specSym, resultInfo));
                    }
                    else if (s == "bad")
                    {
                        // This check matches GetBadSymbolInfo, which returns text only for Pits.
                        // On Pits the entry uses sprite name "00".
                        if (LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Pits)
                            reelInfo.Add(new SymbolInfoPair("00", resultInfo));
                    }
                    else if (s == "multiplier")
                    {
                        // As with bad, multiplier produces an entry only on Pits, and it uses
                        // sprite name "13".
                        if (LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Pits)
                            reelInfo.Add(new SymbolInfoPair("13", resultInfo));
                    }
                    else
                    {
                        // For every other name, the name itself is the sprite name.
                        reelInfo.Add(new SymbolInfoPair(s, resultInfo));
                    }
				}
			}
		}
        
        //make sure additional Info line always goes last
        reelInfo.Sort((x, y) => 
            { 
                // An entry named additionalInfo sorts after any other entry. Each name occurs once
                // in symbolNames, so the list holds at most one such entry.
                if(x.symbolName == y.symbolName)
                    return 0;
                if (x == null && y == null)
                    return 0;
                
                if(x.symbolName == "additionalInfo")
                    return 1;
                else
                    return -1;
            });
        
        return reelInfo;
    }

    /// <summary>
    /// Gets the information string based symbol.
    /// </summary>
    /// <returns>The information string based on symbol.</returns>
    static string GetInfoBasedOnString(string symbol)
    {
        // Any name not matched here returns an empty string and so never produces an entry. For
        // example, "additionalInfo" on a DoubleDiamond machine returns the bullet-prefixed text
        // from GetAdditionalInfo.
        switch(symbol)
        {
            case "bo" :
                return GetBonusInfo(LevelManager.CurrentLevel.machineType);
            case "wi":
                return GetWildInfo(LevelManager.CurrentLevel.machineType);
            case "jp":
                return GetJackpotInfo(LevelManager.CurrentLevel.machineType);
            case "sc":
                return GetScatterInfo();
            case "mg" :
                return GetMinigameInfo(LevelManager.CurrentLevel.machineType);
            case "additionalInfo" :
                return GetAdditionalInfo(LevelManager.CurrentLevel.machineType);
            case "topSymbol":
                return Localization.Localize("reel_topsymbol", "");
            case "bad":
                return GetBadSymbolInfo(LevelManager.CurrentLevel.machineType);
            case "multiplier":
                return GetMultiplierInfo(LevelManager.CurrentLevel.machineType);
            default :
                return string.Empty;
        }
    }

    /// <summary>
    /// Pairs a sprite name with the localized text shown beside it; both start empty.
    /// </summary>
    public class SymbolInfoPair
    {
        public string symbolName = string.Empty;
        public string localizationText = string.Empty;
        
        public SymbolInfoPair(string name, string text)
        {
            symbolName = name;
            localizationText = text;
        }
    }

    /// <summary>
    /// Gets the wild information based on reel set
    /// </summary>
    /// <returns>The wild info.</returns>
    static string GetWildInfo(SlotMachine.MachineType reelSet)
    {
        // DoubleDiamond and BlazingSevens share one key. The default branch covers every other
        // machine type, so this helper never returns the empty string itself.
        switch(reelSet)
        {
            case SlotMachine.MachineType.Stacked:
                return Localization.Localize("reel_stacked_info", "");
            case SlotMachine.MachineType.BlazingSevens:
                return Localization.Localize("reel_2x_wild_info", "");
            case SlotMachine.MachineType.Starburst:
                return Localization.Localize("reel_starburst_info", "");
            case SlotMachine.MachineType.SuperWoman:
                return Localization.Localize("reel_superwoman_wi_info", "");
            case SlotMachine.MachineType.WomanDeluxe:
                return Localization.Localize("reel_womanDeluxe_wi_info", "");
            case SlotMachine.MachineType.DoubleDiamond:
                return Localization.Localize("reel_2x_wild_info", "");
            case SlotMachine.MachineType.Casino:
                return Localization.Localize("reel_casino_respin_wi_info", "");
            default: // This is all wilds corner
                return Localization.Localize("all_wilds_info", "");
        }
    }

    /// <summary>
    /// Gets the bonus information based on reel set.
    /// </summary>
    /// <returns>The bonus info.</returns>
    /// <param name="reelSet">Reel set.</param>
    static string GetBonusInfo(SlotMachine.MachineType reelSet)
    {
        // Werewolf and Werewolf2 share one key. Machine types not listed here get empty text, so
        // they show no bonus entry.
        switch (reelSet)
        {
            case SlotMachine.MachineType.ReelsOne:
                return Localization.Localize("reel1_bo_info", "");
            case SlotMachine.MachineType.FiveStar:
                return Localization.Localize("reel_5star_bo_info", "");
            case SlotMachine.MachineType.Knight:
                return Localization.Localize("reel_knight_bo_info", "");
            case SlotMachine.MachineType.Pyramid:
                return Localization.Localize("reel_pyramid_bo_info", "");
            case SlotMachine.MachineType.AtlantisCity:
                return Localization.Localize("reel_atlantis_bo_info", "");
            case SlotMachine.MachineType.BirthdayParty:
                return Localization.Localize("reel_birthday_bo_info", "");
            case SlotMachine.MachineType.Plato:
                return Localization.Localize("reel_plato_bo_info", "");
            case SlotMachine.MachineType.Werewolf:
            case SlotMachine.MachineType.Werewolf2:
                return Localization.Localize("reel_werewolf_bo_info", "");
            case SlotMachine.MachineType.Casino:
                return Localization.Localize("reel_casino_bo_info", "");
            case SlotMachine.MachineType.Chicken:
                return Localization.Localize("reel_chicken_bo_info", "");
            case SlotMachine.MachineType.WaysOne:
                return Localization.Localize("reel_waysone_bo_info", "");
            case SlotMachine.MachineType.MysteryStacks:
                return Localization.Localize("reel_mystery_stacks_bo_info", "");
            case SlotMachine.MachineType.FlamingPhoenix:
                return Localization.Localize("reel_phoenix_bo_info", "");
            case SlotMachine.MachineType.GoldenDragon:
                return Localization.Localize("reel_dragon_bo_info", "");
            case SlotMachine.MachineType.WealthGod:
                return Localization.Localize("reel_wealthgod_bo_info", "");
            case SlotMachine.MachineType.ThunderBuffalo:
                return Localization.Localize("reel_buffalo_bo_info", "");
            case SlotMachine.MachineType.WomanDeluxe:
                return Localization.Localize("reel_womanDeluxe_bo_info", "");
            case SlotMachine.MachineType.SuperWoman:
                return Localization.Localize("reel_superWoman_bo_info","");
            case SlotMachine.MachineType.Pits:
                return Localization.Localize("reel_pits_bo_info", "");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Gets the minigame information based on reel set.
    /// </summary>
    /// <returns>The minigame info.</returns>
    /// <param name="reelSet">Reel set.</param>
    static string GetMinigameInfo(SlotMachine.MachineType reelSet)
    {
        // ReelsOne and Stacked take their text from the level's minigame type, and FortunateWheel
        // has its own text. Every other machine type shows no minigame entry.
        switch (reelSet)
        {
            case SlotMachine.MachineType.ReelsOne:
            case SlotMachine.MachineType.Stacked:
                return GetMiniGameFromGame(LevelManager.CurrentLevel.miniGame);
            case SlotMachine.MachineType.FortunateWheel:
                return Localization.Localize("reel_fortunateWheel_mg_info", "");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Gets the jackpot information based on reel set.
    /// </summary>
    /// <returns>The jackpot info.</returns>
    /// <param name="reelSet">Reel set.</param>
    static string GetJackpotInfo(SlotMachine.MachineType reelSet)
    {
        // BlazingSevens, FortunateWheel and DoubleDiamond use the 3-on-a-line jackpot text, and
        // every other machine type uses the 5-on-a-line text.
        switch (reelSet)
        {
            case SlotMachine.MachineType.BlazingSevens:
            case SlotMachine.MachineType.FortunateWheel:
            case SlotMachine.MachineType.DoubleDiamond:
                return Localization.Localize("reel_symbol_jp_3x3_info", "3 on a line Wins the Jackpot!");
            default: // This is 5x3 corner
                return Localization.Localize("reel_symbol_jp_info", "5 on a line Wins the Jackpot!");
        }
    }

    /// <summary>
    /// Gets the scatter information string.
    /// </summary>
    /// <returns>The scatter info.</returns>
    static string GetScatterInfo()
    {
        // Scatter text does not depend on the machine type.
        return Localization.Localize("reel_symbol_sc_info", "Scatter symbols Payout!");
    }

    /// <summary>
    /// Gets the minigame information based on minigame type.
    /// </summary>
    /// <returns>The minigame info.</returns>
    /// <param name="minigameType">Minigame type.</param>
    static string GetMiniGameFromGame(LevelManager.MiniGame minigameType)
    {
        // For Catch, the text depends on whether the themed atlas name contains "romance",
        // compared in lower case. Luck and Tap share one key, and unlisted minigames return empty.
        switch (minigameType)
        {
            case LevelManager.MiniGame.Catch:
                if (MiniGameLoadAtlas.GrabMinigameHolder().GetAttributeFromName("Catch").themedAtlas.name.ToLower().Contains("romance"))
                    return Localization.Localize("get3_minigame_catch_1_info", "");
                return Localization.Localize("get3_minigame_catch_2_info", "");
            case LevelManager.MiniGame.Hunt:
                return Localization.Localize("get3_minigame_hunt_info", "");
            case LevelManager.MiniGame.Luck:
                return Localization.Localize("minigame_luck_info", "");
            case LevelManager.MiniGame.Match:
                return Localization.Localize("get3_minigame_match_info", "");
            case LevelManager.MiniGame.Stairway:
                return Localization.Localize("get3_minigame_stairway_info", "");
            case LevelManager.MiniGame.Tap:
                return Localization.Localize("minigame_luck_info", "");
            case LevelManager.MiniGame.Wheel:
                return Localization.Localize("get3_minigame_wheel_info", "");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Gets the additional information based on reel set.
    /// </summary>
    /// <returns>The additional info.</returns>
    /// <param name="reelSet">Reel set.</param>
    static string GetAdditionalInfo(SlotMachine.MachineType reelSet)
    {
        // Each listed machine type gets a bullet prefix added to its localized text. The result is
        // therefore never empty for these types, even if localization returns nothing, so their
        // entry is always added. Other machine types return empty. WaysOne and WealthGod share one
        // key.
        switch (reelSet)
        {
            case SlotMachine.MachineType.DoubleDiamond:
                return "• " + Localization.Localize("reel_diamond_addinfo", "");
            case SlotMachine.MachineType.ThunderBuffalo:
                return "• " + Localization.Localize("reel_buffalo_addInfo", "");
            case SlotMachine.MachineType.WaysOne:
            case SlotMachine.MachineType.WealthGod:
                return "• " + Localization.Localize("reel_ways_addinfo", "");
            case SlotMachine.MachineType.GoldenDragon:
                return "• " + Localization.Localize("reel_dragon_addinfo", "");
            case SlotMachine.MachineType.FlamingPhoenix:
                return "• " + Localization.Localize("reel_phoenix_addinfo", "");
            case SlotMachine.MachineType.MysteryStacks:
                return "• " + Localization.Localize("reel_mystery_stacks_info", "");
            case SlotMachine.MachineType.Plato:
                return "• " + Localization.Localize("reel_plato_addinfo", "");
            case SlotMachine.MachineType.Starburst:
                return "• " + Localization.Localize("reel_starburst_addInfo", "");
            case SlotMachine.MachineType.BlazingSevens:
                return "• " + Localization.Localize("reel_blazing7_addinfo", "");
            default:
                return string.Empty;
        }
    }

    static string GetBadSymbolInfo(SlotMachine.MachineType reelSet)
    {
        // Only Pits has bad-symbol text; all other machine types return empty.
        switch (reelSet)
        {
            case SlotMachine.MachineType.Pits:
                return Localization.Localize("reel_pits_bad_info", "");
            default:
                return string.Empty;
        }
    }

    static string GetMultiplierInfo(SlotMachine.MachineType reelSet)
    {
        // Only Pits has multiplier text; all other machine types return empty.
        switch (reelSet)
        {
            case SlotMachine.MachineType.Pits:
                return Localization.Localize("reel_pits_5x_info", "");
            default:
                return string.Empty;
        }
    }
}
