/*
 * How often a local notification repeats; NO_INTERVAL (0) posts it once.
 */
namespace pririto.plugins {
	public enum NotificationInterval
	{
		NO_INTERVAL = 0,
		WEEKLY = 1
	}
}
