/*
 * Shows the ordinal suffix of a place ("st", "nd", "rd", "th") in its label, next to the label
 * that shows the number.
 */
using UnityEngine;

public class Ordinal : MonoBehaviour
{
	public UILabel ordinalLabel;

	public static string AddOrdinal(int number)
	{
		return UIClub.GetOrdinal(number);
	}

	public void SetOrdinalString(int number)
	{
		ordinalLabel.text = AddOrdinal(number);
	}
}
