using UnityEngine;

public class CloseSalesPopupListener : MonoBehaviour {

	void Onclick() {
		AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Decreasing_Bet);
	}
	
}
