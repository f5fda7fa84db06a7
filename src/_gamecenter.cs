using UnityEngine;
using Prime31;


public class GameCenterEventListener : MonoBehaviour
{
}

public class GameCenterPlugin
{
	private static GameCenterPlugin instance;
	public static GameCenterPlugin Instance
	{
		get
		{
			if( instance == null ) {
				instance = new GameCenterPlugin();
            }
			return instance;
		}
	}

	private bool hasFriends;
	private GameCenterPlugin()
	{
	}

	public void Init()
    {

    }

	#region Authentication

	// Fired any time the local player logs in to Game Center (whether he was already logged in via the UI or not) and after authenticateLocalPlayer is
	// used to prompt the user to log in
	void playerAuthenticated()
	{
	}


	// Fired in the event that the local player fails to log into Game Center
	void playerFailedToAuthenticate( string error )
	{
		Debug.Log ("GameCenter playerFailedToAuthenticate: " + error);
	}


	// Fired when the local player logs out
	void playerLoggedOut()
	{
		Debug.Log ("GameCenter playerLoggedOut");
	}


	// Fired when loadPlayerData fails
	void loadPlayerDataFailed( string error )
	{
		Debug.Log ("GameCenter loadPlayerDataFailed: " + error);
	}

	#endregion


	#region Profile Photos

	// Fired when the request to load the profile photo completes
	void profilePhotoLoaded( string path )
	{
		Debug.Log ("GameCenter profilePhotoLoaded: " + path);
	}

	// Fired when the request to load the profile photo fails
	void profilePhotoFailed( string error )
	{
		Debug.Log ("GameCenter profilePhotoFailed: " + error);
	}

	#endregion


	#region Leaderboards

	// Fired when loadCategoryTitles fails
	void loadCategoryTitlesFailed( string error )
	{
		Debug.Log ("GameCenter loadCategoryTitlesFailed: " + error);
	}


	void retrieveScoresFailed( string error )
	{
		Debug.Log ("GameCenter retrieveScoresFailed: " + error);
	}


	void retrieveScoresForPlayerIdFailed( string error )
	{
		Debug.Log ("GameCenter retrieveScoresForPlayerIdFailed: " + error);
	}


	// Fired when a request to report a score to Game Center succeeds
	void reportScoreFinished( string category )
	{
		Debug.Log ("GameCenter reportScoreFinished for category: " + category);
	}


	// Fired when a request to report a score to Game Center fails

	void reportScoreFailed( string error )
	{
		Debug.Log ("GameCenter reportScoreFailed: " + error);
	}

	#endregion


	#region Achievements

	void retrieveAchievementMetadataFailed( string error )
	{
		Debug.Log ("GameCenter retrieveAchievementMetadataFailed: " + error);
	}


	// Fired when resetAchievements succeeds
	void resetAchievementsFinished()
	{
		Debug.Log ("GameCenter resetAchievmenetsFinished");
	}


	// Fired when resetAchievements fails
	void resetAchievementsFailed( string error )
	{
		Debug.Log ("GameCenter resetAchievementsFailed: " + error);
	}


	void loadAchievementsFailed( string error )
	{
		Debug.Log ("GameCenter loadAchievementsFailed: " + error);
	}


	// Fired when a request to report an achievement to Game Center succeeds
	void reportAchievementFinished( string identifier )
	{
		Debug.Log ("GameCenter reportAchievementFinished: " + identifier);
	}


	// Fired when a request to report an achievement to Game Center fails
	void reportAchievementFailed( string error )
	{
		Debug.Log ("GameCenter reportAchievementFailed: " + error);
	}

	#endregion
	#region Challenges

	void challengesFailedToLoadEvent( string error )
	{
		Debug.Log ("GameCenter challengesFailedToLoadEvent: " + error);
	}

	#endregion

	public static void DisplayAchievements()
	{
	}

    public static void UnlockAchievement(string achievementId)
    {
    }
}
