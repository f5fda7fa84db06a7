/*
 * Decides from the update-prompt knobs whether to ask the player to update. When the client is
 * older than "version" it shows UpdateAppPrompt with the knob's "message" and "button" texts
 * (localization keys) and the store address ("android_url"); below "min_version" the update is
 * forced and the prompt can't be closed. An optional prompt shows once per session.
 */
using System;
using pririto.storage;

public class UpdatePrompt
{
	private static bool optionalPromptShown;

	public static void Init(JsonDictionary config)
	{
		if (config == null)
		{
			return;
		}
		string clientVersion = DeviceIdPlugin.GetClientVersion();
		if (!IsOlder(clientVersion, config.getString("version", string.Empty)))
		{
			return;
		}
		bool mustUpdate = IsOlder(clientVersion, config.getString("min_version", string.Empty));
		if (!mustUpdate && optionalPromptShown)
		{
			return;
		}
		optionalPromptShown = true;

		string message = Localization.Localize(config.getString("message", "update_available"), "A new version is available!");
		string button = Localization.Localize(config.getString("button", "Update"), "Update");
		UpdateAppPrompt.Show(message, button, config.getString("android_url", string.Empty), mustUpdate);
	}

	/// <summary>
	/// Compares dotted versions number by number; an empty or unreadable target is never newer.
	/// </summary>
	private static bool IsOlder(string version, string target)
	{
		if (string.IsNullOrEmpty(target))
		{
			return false;
		}
		string[] mine = version.Split('.');
		string[] theirs = target.Split('.');
		for (int i = 0; i < Math.Max(mine.Length, theirs.Length); i++)
		{
			int a = 0;
			int b = 0;
			if (i < mine.Length)
			{
				int.TryParse(mine[i], out a);
			}
			if (i < theirs.Length && !int.TryParse(theirs[i], out b))
			{
				return false;
			}
			if (a != b)
			{
				return a < b;
			}
		}
		return false;
	}
}
