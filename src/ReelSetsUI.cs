/*
 * Maps symbol numbers to sprite names for two reel themes. Each field holds an Inspector-editable
 * sprite name, and GetSpriteName turns a symbol number into the matching name; ReelSetsUI has no
 * members.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ReelSetBlazingSevensDef
{
	public string Value6 = "b7";
	public string Value5 = "r7";
	public string Value4 = "3b";
	public string Value3 = "2b";
	public string Value2 = "1b";
	public string Value1 = "bl";
	public string Double = "dj";

	/// <summary>
	/// Numbers 1 to 6 return Value1 to Value6 in order and 7 returns Double; any other number,
	/// including 0 or a negative, returns the literal "none".
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch (num)
		{
			case 1:
				return this.Value1;
			case 2:
				return this.Value2;
			case 3:
				return this.Value3;
			case 4:
				return this.Value4;
			case 5:
				return this.Value5;
			case 6:
				return this.Value6;
			case 7:
				return this.Double;
			default:
				return "none";
		}
	}
}

[System.Serializable]
public class ReelSetFiveStarDef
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
	public string Bonus = "bonus";
	public string PowerUp = "power";

	/// <summary>
	/// Numbers 1 to 6 return the low values LowValue1 to LowValue6, 7 to 10 the high values
	/// HighValue1 to HighValue4, 11 Wild, 12 Bonus and 13 PowerUp, so 9 gives HighValue3; anything
	/// else returns "none".
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch (num)
		{
			case 1:
				return this.LowValue1;
			case 2:
				return this.LowValue2;
			case 3:
				return this.LowValue3;
			case 4:
				return this.LowValue4;
			case 5:
				return this.LowValue5;
			case 6:
				return this.LowValue6;
			case 7:
				return this.HighValue1;
			case 8:
				return this.HighValue2;
			case 9:
				return this.HighValue3;
			case 10:
				return this.HighValue4;
			case 11:
				return this.Wild;
			case 12:
				return this.Bonus;
			case 13:
				return this.PowerUp;
			default:
				return "none";
		}
	}
}

public class ReelSetsUI : MonoBehaviour
{
}
