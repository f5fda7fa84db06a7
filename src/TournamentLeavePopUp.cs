/*
 * Fills in the tournament leave popup each time it is enabled, using the tournament handler
 * singleton's current tournament and total payment. It shows the player's place with its ordinal,
 * the prize formatted as a whole number, and a bracket text for the place range. If there is no
 * current tournament, it logs an error and hides itself. The leave button's click is routed to the
 * handler's LeaveTournament.
 */
using UnityEngine;

public class TournamentLeavePopUp : MonoBehaviour
{
	[SerializeField]
	private UILabel placeLabel;

	[SerializeField]
	private Ordinal placeOrdinalLabel;

	[SerializeField]
	private UILabel rangePlaceLabel;

	[SerializeField]
	private UILabel prizeAmountLabel;

	[SerializeField]
	private GameObject leaveButton;

	private void Awake()
	{
		// Awake runs once per instance, so the click handler is attached only once however often
		// the popup is re-enabled.
		UIEventListener.Get(leaveButton).onClick += OnLeaveClicked;
	}

	private void OnEnable()
	{
		BYOCTournament currentTornament = MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament;
		if (currentTornament == null)
		{
			Debug.LogError("[TournamentResultsPopup (BYOCTournament)] - A tournament just completed while the player is in the game scene, but the currentTournament reference is null.");
			CloseWindow();
		}
		else
		{
			int playerPlace = currentTornament.getPlayerPlace();
			placeLabel.text = playerPlace.ToString();
			placeOrdinalLabel.SetOrdinalString(playerPlace);
			decimal totalTournamentPayment = MonoSingleton<UIBYOCTournamentHandler>.Instance.TotalTournamentPayment;
			// Rounds to a whole number with group separators, e.g. 12345.6 becomes "12,346" under
			// an English culture.
			prizeAmountLabel.text = totalTournamentPayment.ToString("#,##0");
			// Places 1 to 3 show alone. Higher places map to a bracket, e.g. place 7 gives "6 -
			// 10". Place 51 or above, or anything below 1, leaves the text empty.
			if (playerPlace >= 1 && playerPlace <= 3)
			{
				rangePlaceLabel.text = playerPlace.ToString();
			}
			else if (playerPlace >= 4 && playerPlace <= 5)
			{
				rangePlaceLabel.text = "4 - 5";
			}
			else if (playerPlace >= 6 && playerPlace <= 10)
			{
				rangePlaceLabel.text = "6 - 10";
			}
			else if (playerPlace >= 11 && playerPlace <= 25)
			{
				rangePlaceLabel.text = "11 - 25";
			}
			else if (playerPlace >= 26 && playerPlace <= 50)
			{
				rangePlaceLabel.text = "26 - 50";
			}
			else
			{
				rangePlaceLabel.text = string.Empty;
			}
		}
	}

	private void CloseWindow()
	{
		NGUITools.SetActive(base.gameObject, state: false);
	}

	private void OnLeaveClicked(GameObject obj)
	{
		MonoSingleton<UIBYOCTournamentHandler>.Instance.LeaveTournament();
	}
}
