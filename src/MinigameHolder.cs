/*
 * Holds one themed atlas setting per minigame and maps a minigame name to its entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class MinigameHolder : ScriptableObject {

	[System.Serializable]
	public class MinigameAttributes
	{
		public UIAtlas themedAtlas;
	};

	public MinigameAttributes Stairway = new MinigameAttributes();
	public MinigameAttributes Catch = new MinigameAttributes();
	public MinigameAttributes Hunt = new MinigameAttributes();
	public MinigameAttributes Match = new MinigameAttributes();
	public MinigameAttributes Scratch = new MinigameAttributes();
	public MinigameAttributes Wheel = new MinigameAttributes();
	public MinigameAttributes Tap = new MinigameAttributes();
	public MinigameAttributes Luck = new MinigameAttributes();
	
	static Dictionary<string, int> ms = null;
	
	/// <summary>
	/// Matching is exact and case-sensitive against the eight field names; any other name, or null,
	/// returns null.
	/// </summary>
	public MinigameAttributes GetAttributeFromName(string minigameName)
	{
		MinigameAttributes attr = null;
		
		switch(minigameName)
		{
		case "Stairway":
			attr = Stairway;
			break;
		case "Catch":
			attr = Catch;
			break;
		case "Hunt":
			attr = Hunt;
			break;
		case "Match":
			attr = Match;
			break;
		case "Scratch":
			attr = Scratch;
			break;
		case "Wheel":
			attr = Wheel;
			break;
		case "Tap":
			attr = Tap;
			break;
		case "Luck":
			attr = Luck;
			break;
		}
		
		return attr;
	}
}
