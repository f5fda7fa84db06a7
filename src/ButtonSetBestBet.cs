/*
 * On click, sets the highest bet the player can afford, then refreshes the total-bet, bet-list and
 * lines labels to match it.
 */
using UnityEngine;

[RequireComponent (typeof (UIButton))]
public class ButtonSetBestBet : MonoBehaviour 
{
	void OnClick()
	{
		SlotsEngine.Instance.SetHighestAffordableBet();
		TotalBetLabel.Instance.UpdateTotalBet();
		BetPopupList.Instance.SetText();
		LinesButton.Instance.UpdateLinesLabel();
	}
}
