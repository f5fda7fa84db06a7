/*
 * The clock of the simulated leaderboards: whole hours, days and weeks since the Unix epoch (which
 * seed the leaderboard players) and the current minute, hour and day of the week (which say how
 * far the periods have run). Update recomputes them and posts "OnLeaderboardLogicUpdate" when the
 * hour has changed or when forced.
 */
using System;

public class LeaderboardLogic
{
	public static int hoursSinceDawn;
	public static int daysSinceDawn;
	public static int weeksSinceDawn;
	public static int currentMinute;
	public static int currentHour;
	public static int currentDay;

	static LeaderboardLogic()
	{
		Compute();
	}

	public static void Update(bool force)
	{
		int previousHours = hoursSinceDawn;
		Compute();
		if (force || hoursSinceDawn != previousHours)
		{
			NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardLogicUpdate");
		}
	}

	private static void Compute()
	{
		DateTime now = DateTimeCheat.UtcNow;
		TimeSpan sinceDawn = now - pririto.storage.JsonDictionary.UnixTimeZero;
		hoursSinceDawn = (int)sinceDawn.TotalHours;
		daysSinceDawn = (int)sinceDawn.TotalDays;
		// The epoch was a Thursday (day 4): weeks are counted from Sundays, as currentDay is.
		weeksSinceDawn = (daysSinceDawn + 4) / 7;
		currentMinute = now.Minute;
		currentHour = now.Hour;
		currentDay = (int)now.DayOfWeek;
	}
}
