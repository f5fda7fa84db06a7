/*
 * A "connect to Facebook" button. A click starts Facebook's next task (the login first); once the
 * login has completed, every such button hides, as the player is connected.
 */
using UnityEngine;

public class ConnectToFacebook : MonoBehaviour
{
	private void OnEnable()
	{
		if (!string.IsNullOrEmpty(FacebookPlugin.userFbid))
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	private void OnClick()
	{
		FacebookPlugin.PerformTask();
	}

	public static void OnCompleteLogin()
	{
		ConnectToFacebook[] buttons = FindObjectsOfType(typeof(ConnectToFacebook)) as ConnectToFacebook[];
		if (buttons == null)
		{
			return;
		}
		foreach (ConnectToFacebook button in buttons)
		{
			NGUITools.SetActive(button.gameObject, false);
		}
	}
}
