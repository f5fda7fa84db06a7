/*
 * Names which sounds get ducked, and whether a sound pocket adds or subtracts.
 */
using UnityEngine;

public enum SoundDuckingSetting{
	DoNotDuck,
	OnlyDuckSFX,
	OnlyDuckMusic,
	DuckAll
}

public enum SoundPocketType{
	Additive,
	Subtractive
}
