/*
 * The Catch mini-game's payout. sampleGame plays a round without the scene, for payout sampling:
 * the player catches between minCaught and maxCaught falling items, each worth itemWorth of the
 * mini-game value.
 */
public class CatchManager
{
	static decimal itemWorth = 0.004m;
	static int minCaught = 10;
	static int maxCaught = 40;

	public static decimal sampleGame()
	{
		int caught = RandomSet.singleInRange(minCaught, maxCaught);
		return SlotsEngine.Instance.machine.calcMinigameWinnings(caught * itemWorth, true);
	}
}
