/*
 * Sends an NGUI click on this object to MoreGamesBonusManager.ReturnToLobby.
 */
using UnityEngine;

public class MoreGamesReturnToLobbyButton : MonoBehaviour {
	void OnClick()
	{
		MoreGamesBonusManager.Instance.ReturnToLobby();
	}
}
