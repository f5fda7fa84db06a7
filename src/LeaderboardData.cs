/*
 * One simulated leaderboard ("hourly", "daily" or "weekly"): how many minutes it runs and the
 * range of credits its players bank over that time.
 */
public class LeaderboardData
{
	public string name;
	public int lowThreshold;
	public int highThreshold;
	public int minutes;

	public LeaderboardData(string name, int lowThreshold, int highThreshold, int minutes)
	{
		this.name = name;
		this.lowThreshold = lowThreshold;
		this.highThreshold = highThreshold;
		this.minutes = minutes;
	}
}
