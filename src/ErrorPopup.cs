/*
 * Fills a popup window from ConnectionlessPopupManager with a title and message and shows it
 * through OtherWindowsManager. A static flag decides whether pressing continue marks the news
 * flash as read, so the latest ShowErrorPopup call sets it for whichever popup is pressed.
 */
using UnityEngine;
using System;

public class ErrorPopup : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;

	private const string TITLE = "Title";
	private const string MESSAGE = "Message";

	[NonSerialized]
	public int originalFontSize = 40;

	static bool MarkAsRead = true;

	void Awake ()
	{
		// Keeps the inspector font size so a later call without useSmallFont can restore it after
		// a small-font call.
		originalFontSize = messageLabel.maxFontSize;
	}

	void Start()
	{
	}

	public static void ShowErrorPopup (string title = "", string message = "", bool markAsRead = true, bool useSmallFont = false)
	{
		ErrorPopup popup = ConnectionlessPopupManager.GetWindow<ErrorPopup>();

		MarkAsRead = markAsRead;

		if (popup.titleLabel != null) 
		{
			popup.titleLabel.text = title;
		}

		if (popup.messageLabel != null) 
		{
			if (useSmallFont)
				popup.messageLabel.maxFontSize = 30;
			else
				popup.messageLabel.maxFontSize = popup.originalFontSize;

			popup.messageLabel.text = message;
			// Resizes the label to fit the new text.
			popup.messageLabel.MakePixelPerfect();
		}

		OtherWindowsManager.Instance.ShowWindow(popup.gameObject, 100);
	}

	public void OnContinueButtonPressed()
	{
		if (MarkAsRead) {
			NewsFlash.MarkAsRead();
		}
	}
}
