/*
 * Shows what the last payout would have paid at the last bet in the bet list: the payout divided
 * by the spin's bet level, times that bet. A win of 500 at level 50 with a last bet of 200 shows
 * 2,000.
 */
using UnityEngine;

/*
 * UI element for showing the result in a "max bet" label.
 */
public class DalneVexMaxBetUI :MonoBehaviour 
{
	public UILabel amountLabel;
	
	/*=========================================================================================
	MONOBEHAVIOUR METHODS
	=========================================================================================*/
	void OnEnable()
	{

		decimal creditPayout = SlotsEngine.Instance.machine.finalCreditPayout / SlotsEngine.Instance.machine.spinBetLevel * Economy.getBet(Economy.getBetCount() - 1);
		SetLabel((creditPayout).ToString("#,##0"));
	}
	
	
	private void SetLabel(decimal value)
	{
		amountLabel.text = value.ToString(Game.numberFormatInt);
	}

	private void SetLabel(string text)
	{
		amountLabel.text = text;
	}

}
