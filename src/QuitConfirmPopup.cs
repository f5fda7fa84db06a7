/*
 * "Do you really want to quit?" Show(true) opens it (Show(false) closes it); Quit leaves the game,
 * Cancel closes the popup.
 */
using UnityEngine;

public class QuitConfirmPopup : ConnectionlessPopupSingleton<QuitConfirmPopup>
{
	public static void Show(bool state)
	{
		if (Instance != null)
		{
			NGUITools.SetActive(Instance.gameObject, state);
		}
	}

	public void OnQuitPressed()
	{
		Application.Quit();
	}

	public void OnCancelPressed()
	{
		Show(false);
	}
}
