/*
 * High roller mode (bigger bets on the high-roller machines). ToggleHighRollerMode switches it and
 * posts "OnHighRollerChange"; isTransitioning is set while the observers switch over.
 */
using UnityEngine;

public class HighRollerManager : MonoBehaviour
{
	public static bool isEnabled = false;
	public static bool isTransitioning = false;

	public void ToggleHighRollerMode()
	{
		isEnabled = !isEnabled;
		isTransitioning = true;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnHighRollerChange");
		isTransitioning = false;
	}
}
