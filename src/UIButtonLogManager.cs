/*
 * Queues buttons that register before a tracker exists and, once Init supplies one, adds a tracker
 * event per queued button named from the prefix plus its object name; buttons registering after
 * Init go straight to the tracker.
 */
using System;
using System.Collections.Generic;

public static class UIButtonLogManager
{
	private const string EVENT_PREFIX = "UIButtonLog_";

	private static List<UIButtonLog> _preRegistrationButtons = new List<UIButtonLog>();

	private static Tracker _tracker = null;

	public static void Init(Tracker tracker)
	{
		UIButtonLogManager._tracker = tracker;
		foreach (UIButtonLog current in UIButtonLogManager._preRegistrationButtons)
		{
			UIButtonLogManager.RegisterEvent(current);
		}
	}

	public static void Register(UIButtonLog button)
	{
		if (UIButtonLogManager._tracker == null)
		{
			// The Contains check keeps each button queued only once.
			if (!UIButtonLogManager._preRegistrationButtons.Contains(button))
			{
				UIButtonLogManager._preRegistrationButtons.Add(button);
			}
		}
		else
		{
			UIButtonLogManager.RegisterEvent(button);
		}
	}

	private static void RegisterEvent(UIButtonLog button)
	{
		UIButtonLogManager._tracker.AddEvent("UIButtonLog_" + button.gameObject.name, null);
	}

	public static void TrackPress(UIButtonLog button)
	{
	}
}
