using UnityEngine;

// As you'd expect, simply a container class for keys/identifiers

public class SlotsGoalItem
{
	public const int none = 0;
	public const int bonusCredits = 1;

	public const int bet = 2;
	public const int dalnevex = 3;
	public const int bonusGame = 4;
	public const int bonusSpin = 5;
	public const int machine = 6;
	public const int heavenlygate = 7;
	public const int win = 8;
	public const int maxBet = 10;
}
