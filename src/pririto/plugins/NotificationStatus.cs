/*
 * Whether the player has a kind of local notification switched off or on (kept in PlayerPrefs as
 * the int value).
 */
namespace pririto.plugins {
	public enum NotificationStatus
	{
		OFF = 0,
		ON = 1
	}
}
