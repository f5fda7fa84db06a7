/*
 * The Match mini-game's payout. sampleGame plays a round without the scene, for payout sampling:
 * the player matches between minPairs and maxPairs pairs before the tries run out, each pair
 * worth pairWorth of the mini-game value.
 */
public class MatchManager
{
	static decimal pairWorth = 0.03m;
	static int minPairs = 1;
	static int maxPairs = 6;

	public static decimal sampleGame()
	{
		int pairs = RandomSet.singleInRange(minPairs, maxPairs);
		return SlotsEngine.Instance.machine.calcMinigameWinnings(pairs * pairWorth, true);
	}
}
