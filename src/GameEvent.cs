/*
 * A timed game event played on a machine with its own currencies (play credits to bet, winnings
 * or big wins to collect) and rewards. playRound applies one spin's currency changes.
 */
using System.Collections.Generic;

public class GameEvent
{
	public enum Type
	{
		WinningsTarget,
		BigWins
	}

	public Type type;
	public decimal bet;
	public Dictionary<string, decimal> softCurrencies = new Dictionary<string, decimal>();
	public List<GameEventReward> rewards = new List<GameEventReward>();

	public decimal getBet()
	{
		return bet;
	}

	public void playRound(Dictionary<string, decimal> deltas)
	{
		foreach (KeyValuePair<string, decimal> delta in deltas)
		{
			decimal amount;
			softCurrencies.TryGetValue(delta.Key, out amount);
			softCurrencies[delta.Key] = amount + delta.Value;
		}
	}
}
