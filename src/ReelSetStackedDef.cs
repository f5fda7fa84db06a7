/*
 * Serializable table of sprite names for a stacked reel set, with GetSpriteName turning a numeric
 * symbol id into one of those names.
 */
using UnityEngine;

[System.Serializable]
public class ReelSetStackedDef
{
    public string HighValue4 = "p4";
    public string HighValue3 = "p3";
    public string HighValue2 = "p2";
    public string HighValue1 = "p1";
    public string LowValue6 = "ace";
    public string LowValue5 = "king";
    public string LowValue4 = "queen";
    public string LowValue3 = "jack";
	public string LowValue2 = "ten";
	public string LowValue1 = "nine";
    public string Wild = "wild";	
	public string Scatter = "scatter";
    public string Bonus = "bonus";
    public string PowerUp = "power";

    public string[] Minigame = new string[] { "gates" };

	/// <summary>
	/// Here id 1 is wild, 2-7 low values and 8-11 high values; Scatter has no id, so this method
	/// never returns it, and unlisted ids return "none".
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch(num)
		{
		case ( 1): return Wild;
		case ( 2): return LowValue1;
		case ( 3): return LowValue2;
		case ( 4): return LowValue3;
		case ( 5): return LowValue4;
		case ( 6): return LowValue5;
		case ( 7): return LowValue6;
		case ( 8): return HighValue1;

		case ( 9): return HighValue2;
		case (10): return HighValue3;
		case (11): return HighValue4;
		case (12): return Minigame[0];
		case (13): return Bonus;
        case (14): return PowerUp;
	
		default: return "none";
		}
	}
}
