/*
 * Schedules local reminder notifications from a static table of message templates.
 * scheduleLocalNotifications posts a batch of randomly chosen daily messages, at most once per
 * day. scheduleMachineNotifications posts template 2 at each upcoming machine release time, and
 * ScheduleHackedNotifications posts every allowed template a few seconds apart. All three take
 * indexes from GetAllowedIndexes and build text through GetMessageForNotification. Each post
 * carries a copy of the template's extras plus a onetimekey and a notification_type; the two
 * scheduling methods keep separate last-run timestamps in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using pririto.plugins;
using UnityEngine;

public class ScheduleNotificationManager
{

	public const string UnixTimeString = "01/01/1970 00:00:00";

	/// <summary>
	/// Each entry holds a "message" dictionary with a localization key, a default text and optional
	/// "params" (NotifParameter values that fill {0}, {1}), plus optional "extras" that are copied
	/// into the notification payload. The credits values are computed once, when the class is
	/// initialized. An entry's position in this array is the value sent as notification_type.
	/// </summary>
	public static Dictionary<string, object>[] schedule_notifications = new Dictionary<string, object>[] 
	{ 
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() { { "key", "lol" }, { "default", "lol notification" } } } }, //so the indexes start at 1 
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_1" }, { "default", "Bonus {0} Available! Collect Now!" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_2" }, { "params", new object[] { NotifParameter.CurrencyName } }, { "default", "NEW Slot Machine released! Give it a Spin! Extra FREE {0} to get you started!" } } }, { "extras", new Dictionary<string, object>() { { "credits", (int)PackagesManager.GetCreditsAmountByIndex("credits", 0) } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_3" }, { "default", "NEW {0} Event Starting today.  Can you be the first to win it?" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_4" }, { "default", "THANK YOU!  You VIP Gift is available to collect!" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_5" }, { "default", "Subscription Bonus Available - Collect now!" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_6" }, { "params", new object[] { NotifParameter.CurrencyName } }, { "default", "Be a BILLIONAIRE! Collect your FREE {0} now!" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_7" }, { "params", new object[] { NotifParameter.MachineName } }, { "default", "HUGE JACKPOT: Over $1,000,000 available to win on {0}" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_8" }, { "params", new object[] { NotifParameter.MachineName } }, { "default", "Have you tried {0} machine?" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_9" }, { "default", "NEW Tournament starting Soon.  Don't miss out!" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_10" }, { "params", new object[] { NotifParameter.CurrencyName } }, { "default", "Have you collected your Free {0} today?" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_11" }, { "params", new object[] { NotifParameter.CurrencyName } }, { "default", "Just for YOU! FREE {0} if you collect in the next 2 hours" } } }, { "extras", new Dictionary<string, object>() { { "credits", (int)PackagesManager.GetCreditsAmountByIndex("credits", 0) } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_12" }, { "params", new object[] { NotifParameter.CurrencyName } }, { "default", "FREE GIFT: All machines unlocked for the next 24 hours AND EXTRA Free {0}!" } } }, { "extras", new Dictionary<string, object>() { { "modifier", "unlock" }, { "credits", (int)PackagesManager.GetCreditsAmountByIndex("credits", 0) } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_13" }, { "params", new object[] { NotifParameter.GameName, NotifParameter.CurrencyName } }, { "default", "{0}: Your Club needs your help.  Collect your Free {1} to give them a quick boost." } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_14" }, { "default", "SPECIAL: Respin your Free Spins an EXTRA hour; 2 hours for the price of 1!" } } }, { "extras", new Dictionary<string, object>() { { "promo", 24 } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_15" }, { "params", new object[] { NotifParameter.CurrencyName } }, { "default", "Today Only: 200% Bonus Sale of all {0} pack purchase.  Make it count!" } } }, { "extras", new Dictionary<string, object>() { { "promo", 5 } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_16" }, { "default", "VIP Appreciation Day: 2x Tournaments Win Bonus ALL DAY!" } } }, { "extras", new Dictionary<string, object>() { { "modifier", "tournaments" } } } },
		new Dictionary<string, object>() { { "message", new Dictionary<string, object>() {  { "key", "NM_DAILY_17" }, { "default", "2x House Prize Bonus All Day!" } } }, { "extras", new Dictionary<string, object>() { { "modifier", "house_prize" } } } },
	};

	/// <summary>
	/// Both lists start at 6, so the random daily schedule draws only from entries 6 to 17.
	/// </summary>
	private static int[] purchaserIndexes = new int[] { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 };
	private static int[] nonPurchaserIndexes = new int[] { 6, 7, 8, 9, 10, 11, 12, 13 };

	/// <summary>
	/// With these defaults a batch covers days 2 through 21 after scheduling, with one notification
	/// per day, 20 in all.
	/// </summary>
	private static int initAtDay = 2;
	private static int cycles = 2; // multiplied by 10

	public static void scheduleLocalNotifications(NotificationType type)
	{

		int[] _indexesAllowed = GetAllowedIndexes();
		if (_indexesAllowed.Length == 0)
		{
			return;
		}

		// On first run no value is stored, so the epoch default makes the gap far larger than a
		// day and scheduling goes ahead.
		DateTime _lastScheduled = DateTime.Parse((string)PlayerPrefs.GetString("notifications_lastschedule", UnixTimeString));
		// TimeSpan.Days counts whole days, so a gap of 23 hours gives 0 and the method returns
		// without posting.
		if ((DateTime.UtcNow - _lastScheduled).Days < 1)
		{
			return;
		}

		// Reached only after both checks pass, so an early return leaves existing notifications of
		// this type untouched.
		LocalNotificationsPlugin.KillNotification(type);
		int day = initAtDay;
		
		for (int i = 0; i < cycles * 10; i++)
		{
			// Each iteration picks independently, so the same template can land on several days of
			// one batch.
			int _index = ChooseRandomIndex(_indexesAllowed);

			Dictionary<string, object> _message = schedule_notifications[_index];
			string _messageTxt = GetMessageForNotification(_message["message"] as Dictionary<string, object>);

			// The offset is day * 86400 seconds: the first notification is due 48 hours from now,
			// the next 72 hours, and so on.
			DateTime _timestamp = DateTime.UtcNow.AddSeconds(day * 24 * 60 * 60);
			//Localization could screw us over here, so it holds the index to localize
			Dictionary<string, object> _extras = _message.ContainsKey("extras") ? new Dictionary<string, object>(_message["extras"] as Dictionary<string, object>) : new Dictionary<string, object>();
			// The extras above are a fresh copy of the template dictionary, so these Add calls
			// never change the shared static table; Dictionary.Add on the template itself would
			// throw on its second use because of the duplicate key. The key input is the
			// notification's date, which differs for each day in the batch.
			_extras.Add("onetimekey", DeeplinkComponent.Base64ForUrlEncode(_timestamp.ToString("MM:dd:yy")));
			_extras.Add("notification_type", _index.ToString());

			LocalNotificationsPlugin.PostRandomizedNotification(type, _timestamp, _messageTxt, _extras);

			//load next notification a day later
			day++;
		}

		// Saved only after the loop, so the one-day throttle counts from when this batch was
		// posted.
		PlayerPrefs.SetString("notifications_lastschedule", DateTime.UtcNow.ToString());
	}
	
	public static void scheduleMachineNotifications()
	{
		// Uses its own PlayerPrefs key, so this throttle runs independently of the daily batch.
		DateTime _lastScheduled = DateTime.Parse(PlayerPrefs.GetString("notifications_lastschedule_machines", UnixTimeString));
		if((DateTime.UtcNow - _lastScheduled).Days < 1)
			return;

		Dictionary<string, object> _message = schedule_notifications[2];

		foreach(LevelDefinition _level in LevelManager.Instance.AllMachines)
		{
			// The release time is compared with local time here and converted to UTC for the post.
			if (_level.releaseDateTime < DateTime.Now)
			{
				continue;
			}

			string _messageTxt = GetMessageForNotification(_message["message"] as Dictionary<string, object>);
			DateTime _timestamp = _level.releaseDateTime.ToUniversalTime();
			Dictionary<string, object> _extras = _message.ContainsKey("extras") ? new Dictionary<string, object>(_message["extras"] as Dictionary<string, object>) : new Dictionary<string, object>();
			// The NM suffix makes this key input differ from a daily notification's key input for
			// the same date.
			_extras.Add("onetimekey", DeeplinkComponent.Base64ForUrlEncode(_timestamp.ToString("MM:dd:yy") + "NM"));
			_extras.Add("notification_type", "2");
			LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.DAILY_REMINDER, _timestamp, _messageTxt, _extras);
		}

		PlayerPrefs.SetString("notifications_lastschedule_machines", DateTime.UtcNow.ToString());
	}

	public static void ScheduleHackedNotifications()
	{
		// Posts every allowed template once instead of a random pick, with no PlayerPrefs
		// throttle.
		int[] _indexesAllowed = GetAllowedIndexes();

		for (int i = 0; i < _indexesAllowed.Length; i++)
		{
			int _index = _indexesAllowed[i];
			Dictionary<string, object> _message = schedule_notifications[_index];
			string _messageTxt = GetMessageForNotification(_message["message"] as Dictionary<string, object>);

			// Posts are two seconds apart, starting two seconds out: i = 0 fires at +2 s, and the
			// twelfth purchaser index (i = 11) at +24 s.
			DateTime _timestamp = DateTime.UtcNow.AddSeconds(2 + (i * 2));
			//Localization could screw us over here, so it holds the index to localize

			Dictionary<string, object> _extras = _message.ContainsKey("extras") ? new Dictionary<string, object>(_message["extras"] as Dictionary<string, object>) : new Dictionary<string, object>();
			// Hours, minutes and seconds are included because every post in this loop falls on the
			// same date, so a date-only key would repeat.
			_extras.Add("onetimekey", DeeplinkComponent.Base64ForUrlEncode(_timestamp.ToString("MM:dd:yy:hh:mm:ss")));
			_extras.Add("notification_type", _index.ToString());
			LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.DAILY_REMINDER, _timestamp, _messageTxt, _extras);
		}
	}

	private static int[] GetAllowedIndexes()
	{
		// Picks a list by total spend, then drops templates by game. Example: a non-purchaser in
		// the SLOTS game with no BYOCTournamentManager instance loses 9 and 12, leaving 6, 7, 8,
		// 10, 11 and 13.
		int[] _indexes = (App.Player.TotalPurchase > 0.0f) ? purchaserIndexes : nonPurchaserIndexes;
		List<int> _indexesList = new List<int>();
		bool _allowSpins = (SlotsApp.getGame() == GlobalGameNames.GameNames.FOORTUNE || MonoSingleton<BYOCTournamentManager>.Instance != null);
		bool _allowVip = (SlotsApp.getGame() != GlobalGameNames.GameNames.SLOTS);
		bool _allowTournaments = true;
		foreach (int _i in _indexes)
		{
			if ((_i == 9 || _i == 16) && !_allowSpins)		// don't schedule tournaments or spin tournament bonus if there are none
			{
				continue;
			}
			if (_i == 12 && !_allowVip)				// don't schedule vip if there is no active VIP program for this game
			{
				continue;
			}
			if (_i == 17 && !_allowTournaments)	// don't schedule tournament bonus if there are no tournaments
			{
				continue;
			}
			_indexesList.Add(_i);
		}
		return _indexesList.ToArray();
	}

	private static int ChooseRandomIndex(int[] indexes)
	{
		// Random.Range with int arguments excludes the upper bound, giving a position from 0 to
		// Length - 1. An empty array would index position 0 and throw, which is why
		// scheduleLocalNotifications checks the length first.
		return indexes[UnityEngine.Random.Range(0, indexes.Length)];
	}

	private static string GetMessageForNotification(Dictionary<string, object> notificationMessage)
	{
		// Looks up the localized text by key, falling back to the template's default string.
		string msg = Localization.Localize(notificationMessage["key"].ToString(), notificationMessage["default"].ToString());

		if (!notificationMessage.ContainsKey("params"))
		{
			return msg;
		}

		// Each entry is a boxed NotifParameter that is turned into a string and then localized,
		// with that string as its own fallback. A value that matches no case stays empty.
		object[] paramsRaw = notificationMessage["params"] as object[];
		string[] paramsToSend = new string[paramsRaw.Length];
		for (int i = 0; i < paramsRaw.Length; i++)
		{
			NotifParameter paramType = (NotifParameter)(int)paramsRaw[i];
			string sendStr = String.Empty;
			switch (paramType)
			{
				case NotifParameter.GameName:
					sendStr = App.Config.gameName;
					break;
				case NotifParameter.MachineName:
					// Picks a random level on every call, so two notifications from the same
					// template can name different machines.
					sendStr = LevelManager.Instance.levels[UnityEngine.Random.Range(0, LevelManager.Instance.levels.Length)].levelName;
					break;
				case NotifParameter.CurrencyName:
					sendStr = "#currency";
					break;
			}
			paramsToSend[i] = Localization.Localize(sendStr, sendStr);
		}

		// Placeholders fill in order; for NM_DAILY_13, {0} gets the game name and {1} the currency
		// text.
		return String.Format(msg, paramsToSend);
	}
}
