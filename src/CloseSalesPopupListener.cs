/*
 * Reports a Decreasing_Bet action to AdsNonBuyerScore whenever this object receives an OnClick
 * message.
 */
using UnityEngine;

public class CloseSalesPopupListener : MonoBehaviour {

	void OnClick() {
		AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Decreasing_Bet);
	}
	
}
