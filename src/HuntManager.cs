/*
 * The Hunt mini-game's payout. sampleGame plays a round without the scene, for payout sampling:
 * up to three picks among the hiding places, each revealing a prize value, and a bomb (0) ends the
 * hunt.
 */
public class HuntManager
{
	static decimal[] values = { 0m, 0.08m, 0.12m, 0.2m };
	static int[] valueIndexes = { 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 3 };
	static int picks = 3;

	public static decimal sampleGame()
	{
		RandomSet roller = new RandomSet();
		roller.addIntRange(0, valueIndexes.Length - 1);
		decimal winnings = 0m;
		for (int pick = 0; pick < picks; pick++)
		{
			decimal value = values[valueIndexes[roller.roll()]];
			if (value == 0m)
			{
				break;
			}
			winnings += SlotsEngine.Instance.machine.calcMinigameWinnings(value, true);
		}
		return winnings;
	}
}
