/*
 * Names the actions a goal can ask of the player, such as collect or play.
 */
using UnityEngine;

public enum GoalType {
	Collect,
	Get,
	Play,
	Use,
	Action,
	Purchase
}
