/*
 * The win window of a mini-game: shows the amount won (Amount) in its label.
 */
using UnityEngine;

public class RewardsWindow : MonoBehaviour
{
	public UILabel amountLabel;
	public string prefixString = "";

	private decimal amount;

	public decimal Amount
	{
		get { return amount; }
		set
		{
			amount = value;
			if (amountLabel != null)
			{
				amountLabel.text = prefixString + amount.ToString(Game.numberFormatInt);
			}
		}
	}
}
