// Stand-in for Unity's UnityEngine.Social: no social platform is reachable here, so the local user is
// never signed in and every report answers false; it logs what it is asked.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social: sign-in is not available");
				if (callback != null)
				{
					callback(false);
				}
			}
		}

		static readonly LocalUser user = new LocalUser();

		// Set by the platform that activates itself (e.g. Google Play Games); null until then.
		public static ISocialPlatform Active;

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social: achievements shown");
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social: achievement " + achievementID + " reported");
			if (callback != null)
			{
				callback(false);
			}
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}
