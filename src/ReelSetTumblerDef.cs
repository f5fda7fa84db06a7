/*
 * Serializable table of sprite names for a tumbler reel set, with GetSpriteName turning a numeric
 * symbol id into one of those names.
 */
using UnityEngine;

[System.Serializable]
public class ReelSetTumblerDef
{
	public string HighValue6 = "p6";
	public string HighValue5 = "p5";
	public string HighValue4 = "p4";
    public string HighValue3 = "p3";
    public string HighValue2 = "p2";
    public string HighValue1 = "p1";
    public string LowValue2 = "ace";
    public string LowValue1 = "king";
    public string Wild = "wild";	
	public string Scatter = "scatter";
    public string Bonus = "bonus";
    public string PowerUp = "power";
    
    public string[] Minigame = new string[] { "gates" };

	/// <summary>
	/// Ids 1-2 are low values, 3-8 high values, then bonus, wild and scatter; 12 and any unlisted
	/// id return "none", and 13 uses only the first minigame name.
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch(num)
		{
		case ( 1 ): return LowValue1;
		case ( 2 ): return LowValue2;
		case ( 3 ): return HighValue1;
		case ( 4 ): return HighValue2;
		case ( 5 ): return HighValue3;
		case ( 6 ): return HighValue4;
		case ( 7 ): return HighValue5;
		case ( 8): return HighValue6;
		case ( 9): return Bonus;
		case ( 10): return Wild;
		case (11 ): return Scatter;

        case ( 13): return Minigame[0];
        case (14):  return PowerUp;



		default: return "none";
		}
	}
}
