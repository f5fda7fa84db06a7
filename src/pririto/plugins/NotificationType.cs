/*
 * The kinds of local notification the game posts; each value indexes
 * LocalNotificationsPlugin's message keys and on/off flags.
 */
namespace pririto.plugins {
	public enum NotificationType
	{
		ALL = 0,
		BONUS_CREDITS = 1,
		COUPON_EXPIRATION = 2,
		NEW_SCRAPBOOK = 3,
		EGG_HATCH = 4,
		BRIBE_CYCLE = 5,
		HAPPY_HOUR = 6,
		NEW_MACHINE = 7,
		DAILY_REMINDER = 8
	}
}
