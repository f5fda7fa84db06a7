/*
 * Names the UI parts a color theme can set, from buttons to reels.
 */
using UnityEngine;

public enum ColorTheme
{
	ButtonColor,
	BackgroundColor,
	ReelColor,
	MachineLevelColor,
	SpinButtonColor
}
