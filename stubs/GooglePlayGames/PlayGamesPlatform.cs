// Stand-in for Google Play Games' PlayGamesPlatform: the social platform that is never signed in (sign-in answers through UnityEngine.Social); its UIs show nothing.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance;

		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
		}

		public void SignOut()
		{
		}
	}
}
