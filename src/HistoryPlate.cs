/*
 * One line of the tournament history list: tournament name, date, the rank reached, the credits
 * paid out and the experience earned.
 */
using UnityEngine;

public class HistoryPlate : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel dateLabel;
	public UILabel rankLabel;
	public UILabel payoutLabel;
	public UILabel expLabel;

	public void SetInfo(string tournamentName, string date, int rank, int payout, decimal exp)
	{
		nameLabel.text = tournamentName;
		dateLabel.text = date;
		rankLabel.text = rank + Ordinal.AddOrdinal(rank);
		payoutLabel.text = payout.ToString(Game.numberFormatInt);
		expLabel.text = exp.ToString(Game.numberFormatInt);
	}
}
