/*
 * Reads a news-flash message and expiration from the storage knobs and shows them in the error
 * popup until the player has read them. DataReady shows the popup only when the expiration is
 * later than now, the player is not at level 1 with zero experience, and the stored hash differs
 * from the current message's hash. MarkAsRead, reached from the popup's continue button, stores
 * that hash and saves the player.
 */
using pririto.storage;
using System;
using UnityEngine;

public static class NewsFlash
{
	private const string NEWS_FLASH_HASH = "new_flash_hash";

	private static string Message;
	private static DateTime Expiration;

	public static void DataReady()
	{
		var jdNewsFlashConfigurationVariable = App.Storage.getKnobs().getNewsFlashConfiguration();
		if (jdNewsFlashConfigurationVariable == null)
			return;
		
		Message = jdNewsFlashConfigurationVariable.getString("message", string.Empty);
		string expirationString = jdNewsFlashConfigurationVariable.getString("expiration", string.Empty);
		if (string.IsNullOrEmpty(expirationString))
			return;
		try
		{
			// An unparsable date logs a warning and shows nothing.
			Expiration = DateTime.Parse(expirationString);	
		}
		catch (Exception ex)
		{
			Debug.LogWarning(ex.Message);
			return;
		}
		
		if (Expiration.CompareTo(DateTime.UtcNow) > 0)
		{
			Player player = App.Player;
			if (player.level == 1 && player.experience == 0)
			{
				// hide the popup since they ARE a freshman
				return;
			}
			
			if (!player.PLAYER_STATS.ContainsKey(NEWS_FLASH_HASH)
				|| player.PLAYER_STATS[NEWS_FLASH_HASH] != MessageHash())
			{
				ErrorPopup.ShowErrorPopup("News Flash!", Message);
			}
		}
	}

	public static void MarkAsRead()
	{
		// Message stays null when DataReady returned before reading the configuration, and then
		// nothing is saved.
		if (Message != null) {
			Player player = App.Player;
			// Removes any earlier entry so the Add below never meets an existing key.
			player.PLAYER_STATS.Remove(NEWS_FLASH_HASH);
			player.PLAYER_STATS.Add(NEWS_FLASH_HASH, MessageHash());

			player.SaveState();
		}
	}

	// The same for the same message in every run (string.GetHashCode differs from one process to the next).
	private static decimal MessageHash()
	{
		// Unchecked arithmetic wraps on overflow; for "A" the result is 17 × 31 + 65 = 592.
		int hash = 17;
		foreach (char c in Message)
			hash = unchecked(hash * 31 + c);
		return hash;
	}
}
