/*
 * Reformats a label that holds a whole number, using either the game's integer format or plain
 * thousands separators.
 */
using UnityEngine;
using System.Globalization;

public class DisplayCreditsWithDecimal : MonoBehaviour 
{
	public UILabel label; // if this is attached to the same object, it will set automatically in Start
	public bool useDecimal = true;
	
	public void Start()
	{
		if (!label)
		{
			label = gameObject.GetComponent(typeof(UILabel)) as UILabel;
		}
	}
	
	public void DisplayCreditsDecimal()
	{
		if (!label)
		{
			label = gameObject.GetComponent(typeof(UILabel)) as UILabel;
		}
		int label2int = 0;
		// Invariant parsing is tried first, then the current culture. "1,234" parses under the
		// invariant culture, while "1.234" fails there and parses as 1234 under a culture that
		// groups with dots. Text that fails both is replaced with a fixed placeholder.
		bool convert = int.TryParse(label.text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out label2int)
			|| int.TryParse(label.text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out label2int);
		if (convert)
		{
			if (useDecimal)
			{
				label.text = label2int.ToString(Game.numberFormatInt);
			}
			else
			{
				label.text = label2int.ToString("#,##0");
			}
		}
		else
		{
			label.text = "123456.0";
		}
	}
}
