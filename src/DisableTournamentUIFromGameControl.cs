/*
 * On an NGUI click, sets the GameControlUI tournament UI active to match enableUI, and does
 * nothing when that UI is unset.
 */
using UnityEngine;

public class DisableTournamentUIFromGameControl : MonoBehaviour {

	public bool enableUI = false;

	void OnClick() {
		if (!enableUI) {
			if (MonoSingleton<GameControlUI>.Instance.tournamentUI != null) {
				MonoSingleton<GameControlUI>.Instance.tournamentUI.SetActive (false);
			}

		} else {
			if (MonoSingleton<GameControlUI>.Instance.tournamentUI != null) {
				MonoSingleton<GameControlUI>.Instance.tournamentUI.SetActive (true);
			}
		}
	}
}
