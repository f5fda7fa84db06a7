using UnityEngine;

/*
 * A general component marking a UILabel that shows a bet value, such as
 * the current bet or the cost per payline, and giving access to that label.
*/
[RequireComponent (typeof(UILabel))]
public class BetValueDisplay : MonoBehaviour 
{
	
	private UILabel _label;

	public UILabel label
	{
		get
		{
			if (!_label)
			{
				_label = GetComponent<UILabel>();
			}
			return _label;
		}
	}
}
