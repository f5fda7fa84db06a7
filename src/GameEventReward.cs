/*
 * A reward of a GameEvent: its name, whether it is still to be won, and its parameter (for big
 * wins, the payout a spin must reach).
 */
public class GameEventReward
{
	public enum Completion
	{
		InProgress,
		Completed
	}

	public string name;
	public Completion completion = Completion.InProgress;
	public decimal extraParam;
}
