/*
 * Names what a server update carries: player data or an award.
 */
using UnityEngine;

public enum ServerUpdateKind
{
	player,
	award
}
