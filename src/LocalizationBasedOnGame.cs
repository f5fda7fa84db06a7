/*
 * Localizes a string using a per-game override of its key and default text, chosen by
 * SlotsApp.getGame().
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationBasedOnGame : MonoSingletonSelfGenerating<LocalizationBasedOnGame>{

    public static string Localize(string defaultKey, string defaultString,
    Dictionary<GlobalGameNames.GameNames, Dictionary<string, string>> gameSpecificKeys)
    {
        string key = defaultKey;
        string str = defaultString;

        // Only inner entries named "key" and "defaultString" are read; a missing game or entry
        // keeps the defaults.
        if (gameSpecificKeys.ContainsKey(SlotsApp.getGame()))
        {
            if (gameSpecificKeys[SlotsApp.getGame()].ContainsKey("key"))
                key = gameSpecificKeys[SlotsApp.getGame()]["key"];
            if (gameSpecificKeys[SlotsApp.getGame()].ContainsKey("defaultString"))
                str = gameSpecificKeys[SlotsApp.getGame()]["defaultString"];
        }

        return Localization.Localize(key, str);
    }
}
