/*
 * What the app was opened from: the id of the swiped local notification, or the referral of the
 * network game that opened it. No notification or other app can launch this build, so both are
 * empty (never null: callers compare with string.Empty).
 */
public class DeeplinkPlugin
{
	public static string GetSwipedNotification()
	{
		return string.Empty;
	}

	public static string GetMoreGamesReferal()
	{
		return string.Empty;
	}
}
