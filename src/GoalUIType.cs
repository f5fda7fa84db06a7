/*
 * Names how a goal is shown: as plain text or as one of several buttons.
 */
using UnityEngine;

public enum GoalUIType {
	Text,
	DefaultButton,
	FacebookButton,
	TwitterButton
}
