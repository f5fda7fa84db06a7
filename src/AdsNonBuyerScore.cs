/*
 * Scores how much the player behaves like someone who will not buy: farming bonuses and lowering
 * the bet raise the score, visiting the store lowers it, and a rollback takes back a farming
 * point. The score is kept in PlayerPrefs; CurrentBet is the last bet seen, for the bet checks.
 */
using UnityEngine;

public class AdsNonBuyerScore
{
	public enum Actions
	{
		Bonus_Farming,
		Bonus_Farming_Rollback,
		Decreasing_Bet,
		Visit_Store
	}

	private const string SCORE_KEY = "ads_non_buyer_score";

	private static AdsNonBuyerScore _instance;

	public decimal CurrentBet;

	public static AdsNonBuyerScore Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AdsNonBuyerScore();
			}
			return _instance;
		}
	}

	public int Score
	{
		get { return PlayerPrefs.GetInt(SCORE_KEY, 0); }
		private set { PlayerPrefs.SetInt(SCORE_KEY, value); }
	}

	public void Call(Actions action)
	{
		switch (action)
		{
		case Actions.Bonus_Farming:
		case Actions.Decreasing_Bet:
			Score = Score + 1;
			break;
		case Actions.Bonus_Farming_Rollback:
		case Actions.Visit_Store:
			Score = Score - 1;
			break;
		}
	}
}
