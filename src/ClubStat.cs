/// <summary>
/// Plain data holder for one club's leaderboard entry: rank, name, points, prize points and whether
/// it is the player's own club.
/// </summary>
public class ClubStat
{
	public int rank;
	public string name;
	public int points;
	public bool myClub;
	public int prizePoints;

	public ClubStat(int rank, string name, int points, bool myClub, int prizePoints = 0)
	{
		this.rank = rank;
		this.name = name;
		this.points = points;
		this.myClub = myClub;
		this.prizePoints = prizePoints;
	}
}
