/*
 * Names a set of pop-up windows, such as settings, daily goals and bonus collect.
 */
using UnityEngine;

public enum ConnectionlessWindowType
{
	MoreGamesWindow,
	WatchVideosPopupStandalone,
	SettingsWindow,
	DailyGoals,
	DoubleUp,
	DailyTresure,
	SecretGift,
	LimitedTimePerks,
	BonusCollect
}
