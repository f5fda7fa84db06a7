/*
 * Forwards an NGUI click to the shared bet list, raising the bet for Plus and lowering it for any
 * other value.
 */
using UnityEngine;

/*
 * Button for increasing and decreasing the bet level
 */
[RequireComponent(typeof(UIButton))]
public class BetPlusMinusButton: MonoBehaviour
{
	public enum PlusOrMinus
	{
		[EnumLabel("+")]
		Plus,
		
		[EnumLabel("-")]
		Minus,
	}

	[EnumLabel("- / +")]
	public PlusOrMinus plusOrMinus;
	
	private void OnClick()
	{
		if(plusOrMinus == PlusOrMinus.Plus)
		{
			BetPopupList.Instance.BetPlusButton();
		}
		else
		{
			BetPopupList.Instance.BetMinusButton();
		}
	}

}
