/*
 * The window that asks the player to share the game. Mode names where to share ("facebook"); the
 * share button opens that network's share dialog and closes the window.
 */
using UnityEngine;

public class ShareViralPopup : MonoBehaviour
{
	public static string Mode = "facebook";

	private void OnShareButton()
	{
		if (Mode == "facebook" && FacebookPlugin.CanShareDialog())
		{
			FacebookPlugin.ShareDialog();
		}
		NGUITools.SetActive(gameObject, false);
	}

	private void OnCloseButton()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
