/*
 * Shows one finished tournament's name, place and prize, and pays it out when the collect button
 * is clicked. SetUpPrize must run first, since ClaimPrize uses the tournament and prize it stores.
 */
using UnityEngine;

public class TournamentClaimPanel : MonoBehaviour
{
	public UILabel tournamentNameLabel;
	public UILabel placeLabel;
	public UILabel prizeAmountLabel;

	public Collider collectButton;	

	private decimal playerPrize;
	private BYOCTournament byocTournament;

	public void SetUpPrize(BYOCTournament tournament)
	{
		byocTournament = tournament;
		tournamentNameLabel.text = tournament.name;
		playerPrize = tournament.getPlayerPayout();
		// The place number, its ordinal suffix and the localized word "Place".
		placeLabel.text = tournament.getPlayerPlace() + Ordinal.AddOrdinal(tournament.getPlayerPlace()) + Localization.Localize("tournament_results_place", "Place");
		prizeAmountLabel.text = playerPrize.ToString("#,##0");
	}
	
	void ClaimPrize()
	{
		Debug.LogWarning ("TournamentClaimPanel] " + playerPrize + " prize claimed.");
		// Credits are added and stats refreshed before the tournament is cleared and the panel
		// destroyed.
		App.Player.AddCredits (playerPrize);
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
		BYOCTournamentManager.Instance.clearFinishedTourney(byocTournament);
		Destroy();
	}

	void Destroy()
	{
		GlobalTournamentResults.Instance.yieldRepositionGrid(0.1f);
		NGUITools.Destroy(this.gameObject);
	}

	void OnCollectButtonClick()
	{
		ClaimPrize();
	}
}
