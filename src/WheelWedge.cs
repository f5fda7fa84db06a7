/*
 * One wedge of the wheel. It shows a dollar value and colors its sprite from the standard or mega
 * palette, indexed by WheelWedgeValue. It also shows a win splash and keeps the angle that
 * GameWheel assigns it.
 */
using UnityEngine;

[System.Serializable]
public class ValueColorPair : SerializableKeyValuePair<int,Color>{}


public class WheelWedge : MonoBehaviour
{
	[SerializeField]
	Color[] standardColors;
	[SerializeField]
	Color[] megaColors;
	
	[SerializeField]
	UILabel label;
	[SerializeField]
	UISprite colorSprite;
	[SerializeField]
	GameObject winSplash;
	
	public bool isMega = false;
	
	[SerializeField]
	private UILabel[] labelGroup;
	
	public bool colorize = false;
	
	private decimal _Value = 0;
	public decimal Value {
		get { return _Value; }
		set {
			_Value = value;
			// Values above 9999 use three labels: "$" followed by the two parts from
			// MetricSystem.GetSplitConversion. Smaller values appear on the single label as "$"
			// plus the decimal, so 250 shows "$250".
			if(value > 9999)
			{
				SwitchLabels(true);
				labelGroup[0].text = "$";
				string[] splitDollar = MetricSystem.GetSplitConversion((float)value);
				labelGroup[1].text = splitDollar[0];
				labelGroup[2].text = splitDollar[1];

			}
			else
			{
				SwitchLabels(false);
				label.text = "$"+value.ToString();
			}
		}
	}
	
	void SwitchLabels(bool isMetric)
	{
		// Exactly one display is active at a time, either the single label or the label group.
		NGUITools.SetActive(label.gameObject,!isMetric);
		for(int i=0;i < labelGroup.Length; i++)
		{
			NGUITools.SetActive(labelGroup[i].gameObject,isMetric);
		}
	}
	
	public void SetColor(WheelWedgeValue val, bool isMega)
	{
		if(isMega)
		{
			// The enum value is used as an array index, so each palette needs an entry for every
			// WheelWedgeValue passed in.
			colorSprite.color = megaColors[(int)val];
		}
		else
		{
			colorSprite.color = standardColors[(int)val];
		}
	}
	
	public void AnimateWin()
	{
		winSplash.SetActive(true);
	}
	
	/// <summary>
	/// Holds -1 until GameWheel.Reposition assigns the wedge's angle in degrees.
	/// </summary>
	public int Rotation = -1;
	
}
