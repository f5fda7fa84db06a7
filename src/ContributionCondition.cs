/*
 * Names player events, such as level-ups or big wins, that count as contributions.
 */
using UnityEngine;

public enum ContributionCondition
{
	LEVEL_UP,
	PURCHASE_PACKAGE,
	BONUS_COLLECT,
	FLUSH_OR_BETTER,
	DALNEVEX
}
