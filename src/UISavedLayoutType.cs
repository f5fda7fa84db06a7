/*
 * Names the screen orientation that a saved UI layout belongs to.
 */
using UnityEngine;

public enum UISavedLayoutType
{
	Landscape,
	Portrait
}
