/*
 * Forwards achievement display and unlock calls to GameServicesPlugin only while
 * App.Achievements.enabledForGame is true, and otherwise returns silently. The ID properties read
 * App.Achievements on every access, and callers pass those strings to UnlockAchievement.
 */
using UnityEngine;
using pririto.plugins;

public static class AchievementsManager
{
    public static string SLOTS_COLLECT_DAILY_BONUS { get { return App.Achievements.SLOTS_COLLECT_DAILY_BONUS; } }
    public static string SLOTS_MAX_BET { get { return App.Achievements.SLOTS_MAX_BET; } }
    public static string SLOTS_10_SPINS { get { return App.Achievements.SLOTS_10_SPINS; } }
    public static string SLOTS_DALNEVEX { get { return App.Achievements.SLOTS_DALNEVEX; } }
    public static string SLOTS_REACH_LEVEL_7 { get { return App.Achievements.SLOTS_REACH_LEVEL_7; } }
    public static void DisplayAchievements()
    {
        if (App.Achievements.enabledForGame == false)
            return;
        GameServicesPlugin.DisplayAchievements();

    }

    public static void UnlockAchievement(string achievementId)
    {
        if (App.Achievements.enabledForGame == false)
            return;

       GameServicesPlugin.UnlockAchievement(achievementId);

    }

}
