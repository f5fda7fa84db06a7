/*
 * Keeps whether the player's purchases are trusted. A purchase the server fails to validate marks
 * the player as an invalid purchaser (PlayerPrefs "invalid_purchaser"), which keeps their scores
 * off the leaderboards.
 */
using UnityEngine;

public class GooglePurchasesBridge
{
	private const string INVALID_PURCHASER_KEY = "invalid_purchaser";

	public static bool TrustUser
	{
		get
		{
			return PlayerPrefs.GetInt(INVALID_PURCHASER_KEY, 0) != 1;
		}
		set
		{
			PlayerPrefs.SetInt(INVALID_PURCHASER_KEY, value ? 0 : 1);
			PlayerPrefs.Save();
		}
	}
}
