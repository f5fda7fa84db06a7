/*
 * Connects to Google Play Games through Unity's Social API, with one static sign-in flag shared by
 * all calls. Init activates the platform and signs in silently only if an earlier sign-in
 * succeeded and was saved in PlayerPrefs. Showing achievements or leaderboards while signed out
 * stores the request in _afterAuth and starts Auth, which runs it once on success. Unlocking and
 * score posting just return while signed out.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace pririto.plugins {
  public class GameServicesPlugin {

    /// <summary>
    /// Holds one pending request; a second one made before sign-in finishes replaces the first.
    /// </summary>
    static Action _afterAuth;		
		
		public GameServicesPlugin() {}

		static bool _auth = false;
  	  	public static void Init() {
    GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
    GooglePlayGames.PlayGamesPlatform.Activate ();

    if (PlayerPrefs.GetInt("google_play_auth", 0) > 0) {
      Debug.Log("GOOGLE PLAY SILENT AUTH!");
      Auth();
    }
  	  	}

	  	static void Auth() {
	    	// On failure the pending request is kept and the saved flag is left as it was, so a
	    	// later successful sign-in still runs it.
	    	UnityEngine.Social.localUser.Authenticate((bool success) => {
                _auth = success;
                if(success){
                    PlayerPrefs.SetInt("google_play_auth", 1);
                    if (_afterAuth != null) {
                        _afterAuth();
                        _afterAuth = null;
                    }
                }
		});
	}
		
		public static void SignOut() {
			((PlayGamesPlatform)Social.Active).SignOut ();
			// The saved google_play_auth value is not cleared, so the next Init still tries a
			// silent sign-in.
			_auth = false;
		}

		public static void DisplayAchievements() {
			if (!_auth) {
				_afterAuth = new System.Action(DisplayAchievements);
				Auth();
				return;
			}
      UnityEngine.Social.ShowAchievementsUI();
		}

		public static void UnlockAchievement(string achievementId) {
			if (!_auth) {
				return;
			}
  		UnityEngine.Social.ReportProgress(achievementId, 100, ( bool success ) => {
      });
		}

    public static void DisplayLeaderboards(string leaderboardId = "YOUR_LEADERBOARD_ID") {
		    if (!_auth) {
          _afterAuth = () => DisplayLeaderboards(leaderboardId);
          Auth();
        }

	    	((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboardId); 		
    }

		public static void PostLeaderboardScore(int score, string leaderboardId = "YOUR_LEADERBOARD_ID") {
			if (!_auth) {
        return;
			}

			if (PlayerPrefs.GetInt("invalid_purchaser") == 1) {
				Debug.Log ("Fraud Purchaser - Not posting leaderboard score!");
				return;
			}

      UnityEngine.Social.ReportScore (score, leaderboardId, (bool success) => {
      });
		}

		public static void PostLeaderboardScore(decimal score, string leaderboardId = "YOUR_LEADERBOARD_ID") {
			if (!_auth) {
        return;
			}

			if (PlayerPrefs.GetInt("invalid_purchaser") == 1) {
				Debug.Log ("Fraud Purchaser - Not posting leaderboard score!");
				return;
			}
			// The cast drops any fraction toward zero, so 12.9 becomes 12.
			long lbScore = (long)score;

  		UnityEngine.Social.ReportScore (lbScore, leaderboardId, (bool success) => {
          });
		}

  }
}
