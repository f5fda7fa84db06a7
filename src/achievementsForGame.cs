/*
 * Per-game asset with an enable flag and five achievement id strings, each defaulting to a fixed
 * string the asset can override.
 */
using UnityEngine;

public class AchievementsForGame : ScriptableObject
{
	public bool enabledForGame;
	public string SLOTS_COLLECT_DAILY_BONUS = "ACHIEVEMENT_ID_COLLECT_DAILY_BONUS";
	public string SLOTS_MAX_BET = "ACHIEVEMENT_ID_MAX_BET";
	public string SLOTS_10_SPINS = "ACHIEVEMENT_ID_10_SPINS";
	public string SLOTS_DALNEVEX = "ACHIEVEMENT_ID_DALNEVEX";
	public string SLOTS_REACH_LEVEL_7 = "ACHIEVEMENT_ID_REACH_LEVEL_7";
}
