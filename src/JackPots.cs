/*
 * Keeps one ProgressiveJackpot per level name or high-roller key in a static table that lasts for
 * the whole session.
 */
using System.Collections;

public static class JackPots
{
	public static Hashtable jackpotTable = new Hashtable();
	
	public static ProgressiveJackpot GetJackpotFromLevelName(string levelName)
	{
		ProgressiveJackpot jackpot = null;
		
			// An unknown name returns null.
			if (jackpotTable.ContainsKey(levelName))
			{
				jackpot = (ProgressiveJackpot) jackpotTable[levelName];
			}
		
		return jackpot;
	}
	public static void ModifyAdd(string levelName, ProgressiveJackpot progressJackpot)
	{	
		// Replacing under an existing key keeps a single entry per name.
		if (jackpotTable.ContainsKey(levelName))
		{
			jackpotTable[levelName] = progressJackpot;
		}
		else
		{
			jackpotTable.Add(levelName, progressJackpot);
		}
	}
}
