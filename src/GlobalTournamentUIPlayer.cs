/*
 * Fills one leaderboard row of the current tournament with a place, score and name, and hides the
 * row for a place outside the tournament. It also colors the user's row by whether it pays out.
 */
using UnityEngine;

public class GlobalTournamentUIPlayer : MonoBehaviour 
{
	public UILabel placeLabel;
	public UILabel pointLabel;
	public UILabel nameLabel;
	public Ordinal placeOrdinal;
	public UISprite coloredBackground;
	
	[SerializeField] private Color noPayoutPlaceColor;
	[SerializeField] private Color payoutPlaceColor;

	private decimal lastPayout = 0;
	
	/// <summary>
	/// Updates the stats.
	/// </summary>
	/// <param name="playerPlace">Player place.</param>
	/// <param name="userPlayer">If set to <c>true</c> user player.</param>
	/// <param name="payout">Payout for the user player.</param>
	public void updateStats(int playerPlace, bool userPlayer = false, decimal payout = 0)
	{
		// With no tournament handler or no current tournament, the row is left as it was.
		if(MonoSingleton<UIBYOCTournamentHandler>.Instance == null)
		{
			return;
		}

        BYOCTournament currentTournament = MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament;

        if (currentTournament == null)
		{
			return;
		}

        // Valid places run from 1 to the bot count; 0, negatives and higher places blank and hide
        // the row.
        if (playerPlace > 0 && playerPlace <= currentTournament.botList.Count)
		{
            placeLabel.text = playerPlace.ToString();
            // Scores use digit grouping, so 12345 shows as 12,345.
            pointLabel.text = (userPlayer)? currentTournament.playerScore.ToString("#,##0") : currentTournament.getBotAtPlace(playerPlace).score.ToString("#,##0");
			nameLabel.text = (userPlayer)? Localization.Localize("tournament_you", "YOU") : Localization.Localize("player_lower", string.Empty) + " " + currentTournament.getBotAtPlace(playerPlace).botNumber;
			placeOrdinal.SetOrdinalString(playerPlace);
			if(!gameObject.activeSelf) NGUITools.SetActive(gameObject, true);
		}
		else
		{
			//blank
			placeLabel.text = string.Empty;
			pointLabel.text = string.Empty;
			nameLabel.text = string.Empty;
			placeOrdinal.SetOrdinalString(0);
			if(gameObject.activeSelf) NGUITools.SetActive(gameObject, false);
		}

		// Colors change only for the user's row, and only when the payout differs from the last
		// one. Since lastPayout starts at 0, a first call with no payout keeps the colors already
		// on the widgets.
		if (userPlayer && lastPayout != payout)
		{
			bool hasPayout = payout > 0;
			placeLabel.color = hasPayout ? payoutPlaceColor : noPayoutPlaceColor;
			placeLabel.effectColor = hasPayout ? Color.black : Color.white;
			placeOrdinal.ordinalLabel.color = hasPayout ? payoutPlaceColor : noPayoutPlaceColor;
			placeOrdinal.ordinalLabel.effectColor = hasPayout ? Color.black : Color.white;
			coloredBackground.color = hasPayout ? payoutPlaceColor : noPayoutPlaceColor;
			lastPayout = payout;
		}

	}	
}
