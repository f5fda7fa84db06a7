/*
 * Schedules and cancels device reminders through a native Android object, keeps a saved on/off
 * flag for each reminder type, and reports changes to analytics. Initialize must run first. It
 * fetches the native instance, binds the static delegates that every other call goes through,
 * loads the saved flags, and sets the initialized and enabled flags that Available checks. A
 * reminder type's int value indexes both the message-key array and the status array, with index 0
 * standing for all reminders. A post moves the requested time out of the 22:00–08:00 window, turns
 * it into a delay in seconds from now, and hands string parameters to the native side.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

namespace pririto.plugins
{
	public class LocalNotificationsPlugin
	{
		/// <summary>
		/// Bound in Initialize to the Android methods below and null until then, so the public
		/// methods check Available or initialized before invoking them.
		/// </summary>
		private static System.Action<Dictionary<string, string>> notificationPoster;
		private static System.Action<string, string, string, string> notificationCanceller;
		private static System.Action notificationsKiller;
		private static System.Action notificationsEnabler;
		private static System.Action notificationsClearer;
		
		/// <summary>
		/// Native singleton shared by the Android delegates; it stays null in the editor, which
		/// leaves the class uninitialized.
		/// </summary>
		private static AndroidJavaObject plugin;
		
		private static string GAME_NAME = string.Empty;
		private static bool initialized = false;
		/// <summary>
		/// Set from Initialize's available argument and forced to true by
		/// AndroidNotificationsEnabler; Available needs both this and initialized.
		/// </summary>
		private static bool enabled = false;
		
		
		/// <summary>
		/// Localization keys indexed by (int)NotificationType; Setup may replace the bonus-credits
		/// entry for two games when the language is English.
		/// </summary>
		private static string[] notification_messages = {"ALL_NOTS", "NM_BONUS", "NM_COUPON", "NM_SCRAPBOOK", "NM_EGG", "NM_BRIBE", "NM_HAPPY", "NM_NEW_MACHINE", "NM_DAILY_0"};
		/// <summary>
		/// On/off flags that run parallel to notification_messages; Setup loads from index 1
		/// upward, so index 0 keeps its initial true unless ToggleNotification writes it.
		/// </summary>
		private static bool[] notification_statuses = {true, true, true, true, true, true, true, true, true};
		/// <summary>
		/// Type ids whose earlier notification is cancelled before each new post, and whose cancel
		/// request sends repeats "0" instead of "1".
		/// </summary>
		private static List<int> single_instanced = new List<int>(){2,3};
		
		
		public static void Initialize(string gameName, bool available)
		{
			GAME_NAME = gameName;
			
			
			if (!Application.isEditor)
			{
				AndroidJavaClass plugin_class = new AndroidJavaClass("com.pririto.plugins.LocalNotificationsPlugin");
				plugin = plugin_class.CallStatic<AndroidJavaObject>("instance");
			}
			
			// Without a native instance, the method returns before initialized is set, so
			// Available stays false and every post, cancel and query does nothing.
			if (plugin == null)
			{
				return;
			}
			
			notificationPoster = AndroidNotificationPoster;
			notificationCanceller = AndroidNotificationCanceller;
			notificationsKiller = AndroidNotificationsDisabler;
			notificationsEnabler = AndroidNotificationsEnabler;
			notificationsClearer = AndroidNotificationsClearer;
			
			Setup();
			initialized = true;
			// enabled comes from the caller, so a successful bind can still leave Available false
			// until EnableNotifications runs.
			enabled = available;
		}
		
		private static void Setup()
		{
			// Saved keys are player_notification_ plus the type's int; a missing key defaults to
			// ON, and any stored value other than ON reads as off.
			for (int i=1; i<notification_statuses.Length; i++)
			{
				int val = PlayerPrefs.GetInt("player_notification_" + i, (int)NotificationStatus.ON);
				notification_statuses[i] = val == (int)NotificationStatus.ON ? true : false;
			}
			
			// Only for these two games in English; because the array is static, the swapped key
			// lasts for the rest of the session.
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.TreasureDrop && Localization.instance.currentLanguage == "en")
			{
				NotificationType bonus_type = NotificationType.BONUS_CREDITS;
				notification_messages[(int)bonus_type] = "NM_BONUS_TREASURE";
			}
			
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.WheelOfWonder && Localization.instance.currentLanguage == "en")
			{
				NotificationType bonus_type = NotificationType.BONUS_CREDITS;
				notification_messages[(int)bonus_type] = "NM_BONUS_SPINS";
			}
		}
		
		
		private static DateTime OfficeHours(DateTime proposedTime)
		{
			// if proposedTime is at night incriment to be set until through night
			DateTime time = proposedTime.ToLocalTime();
			// Steps forward one hour at a time, keeping the minutes, until AtNight is false. For
			// example, 23:15 ends at 08:15, while 23:00 reaches 08:00, which still counts as
			// night, and ends at 09:00.
			while (AtNight(time))
				time = time.AddHours(1);
			
			return time;
		}
		
		private static bool AtNight(DateTime time)
		{
			// Moving back 10 hours before snapping to 22:00 picks the evening that opens the night
			// around the given time: for 23:00 it is the same day, and for 07:00 it is the
			// previous day.
			DateTime begin = time.AddHours(-10); //10 hours before current time
			begin = new DateTime(begin.Year, begin.Month, begin.Day, 22, 0, 0); //that day at 10 PM
			
			DateTime end = time.AddHours(10); //10 hours after current time
			// Moving forward 10 hours picks the closing 08:00: the next morning for 23:00 and the
			// same morning for 07:00. At 12:00, begin lands at 22:00 that day, so the test fails.
			end = new DateTime(end.Year, end.Month, end.Day, 8, 0, 0); //that day at 8 AM
			
			// Both bounds are inclusive, so exactly 22:00 and exactly 08:00 count as night.
			return time >= begin && time <= end;
		}
		
		/// <summary>
		/// Posts the notification.
		/// </summary>
		/// <param name="tipo">Type of notification.</param>
		/// <param name="when">DateTime for local notification to fire.</param>
		/// <param name="optMessage">Optional message, this is expected to be used for Bribe popups that dynamically fill in the boss name at notification creation.</param>
		/// <param name="extraData">Optional data to forward into the notification. Specifically for Daily Monitor to verify the correct local notification was used</param>
		public static void PostNotification(NotificationType tipo, DateTime when, string optMessage = null, Dictionary<string, object> extraData = null)
		{
			PostNotif(tipo, when, NotificationInterval.NO_INTERVAL, null, optMessage, true, extraData);
		}
		
		public static void PostNotification(NotificationType tipo, DateTime when, string optTitle, string optMessage = null, Dictionary<string, object> extraData = null)
		{
			PostNotif(tipo, when, NotificationInterval.NO_INTERVAL, optTitle, optMessage, true, extraData);
		}
		
		public static void PostNotification(NotificationType tipo, DateTime when, NotificationInterval interval, string optTitle, string optMessage = null, Dictionary<string, object> extraData = null)
		{
			PostNotif(tipo, when, interval, optTitle, optMessage, true, extraData);
		}
		
		public static void PostRandomizedNotification(NotificationType tipo, DateTime when, string optMessage = null, Dictionary<string, object> extraData = null)
		{
			// Only the calendar day that OfficeHours lands on is kept; the hour is replaced below.
			DateTime office = OfficeHours(when);
			DateTime randomMorningStart = new DateTime(office.Year, office.Month, office.Day, 9, 0, 0); //@ 9AM
			// Spreads the fire time between 9:00 and 18:00 that day; if the chosen time has
			// already passed, PostNotif's clamp sends a delay of zero.
			randomMorningStart = randomMorningStart.AddHours(UnityEngine.Random.Range(0.0f, 9.0f)); //9 hours added to 9AM should be the end of the day and when office hours start over
			// useTimeModifier false skips a second OfficeHours pass, since the chosen hour is
			// already in the day.
			PostNotif(tipo, randomMorningStart, NotificationInterval.NO_INTERVAL, null, optMessage, false, extraData);
		}
		
		private static void PostNotif(NotificationType tipo, DateTime when, NotificationInterval interval, string optTitle, string optMessage, bool useTimeModifier = true, Dictionary<string, object> extraData = null)
		{
			// Checks run in order: availability, then the type's flag, then cancelling the earlier
			// single-instanced reminder. A disabled type therefore never cancels anything on this
			// path.
			if (!Available())
			{
				return;
			}
			
			if (!IsNotificationEnabled(tipo))
			{
				return;
			}
			
			if (IsSingleInstanced(tipo))
			{
				KillNotification(tipo);
			}
			
			//Determine delivery time
			bool withInterval = (int)interval > 0;
			
			// Whole seconds from now, truncated toward zero. For example, a fire time 90.7 s away
			// sends "90", and negative values are clamped to "0" below.
			int seconds = useTimeModifier ? (int)(OfficeHours(when) - DateTime.Now).TotalSeconds : (int)(when - DateTime.Now).TotalSeconds;
			
			string title = optTitle == null ? GAME_NAME : optTitle;
			
			string message = optMessage != null ? optMessage : LocalizeString(notification_messages[(int)tipo]);
			
			// Extra data is sent as one JSON string, or as null when absent.
			string extraString = extraData != null ? MiniJSON.Json.Serialize(extraData) : null;
			
			Dictionary<string, string> _params = new Dictionary<string, string>();
			_params.Add("title", title);
           	_params.Add("message", message);
           	_params.Add("interval", ((int)interval).ToString());
           	_params.Add("type", ((int)tipo).ToString());
           	_params.Add("withInterval", withInterval.ToString().ToLower());
           	_params.Add("seconds", seconds < 0 ? "0" : seconds.ToString());
           	_params.Add("extraData", extraString);
            
           	// Goes through the delegate bound in Initialize, which reaches
           	// AndroidNotificationPoster.
           	notificationPoster.Invoke(_params);
		}
		
		public static void EnableNotification(NotificationType tipo)
		{
			// The choice is saved even before Initialize, because ToggleNotification does not
			// check Available; analytics only follow when a tracker exists.
			ToggleNotification(tipo,true);
			
			if (App.Tracker == null)
				return;
			// Each type reports its own event with a true flag; EGG_HATCH changes are saved but
			// not reported.
			switch (tipo)
			{
				case NotificationType.BONUS_CREDITS:
					Dictionary<string,object> eventData1 = new Dictionary<string, object>();
					eventData1.Add("BonusCreditsNotificationsChanged",true);
					App.Tracker.track(Events.NOTIFICATAION_BONUS_CREDITS, eventData1, true);
					break;
				
				case NotificationType.BRIBE_CYCLE:
					Dictionary<string,object> eventData2 = new Dictionary<string, object>();
					eventData2.Add("BribesNotificationsChanged", true);
					App.Tracker.track(Events.NOTIFICATAION_BRIBES, eventData2, true);
					break;
				
				case NotificationType.COUPON_EXPIRATION:
					Dictionary<string,object> eventData3 = new Dictionary<string, object>();
					eventData3.Add("CouponsNotificationsChanged", true);
					App.Tracker.track(Events.NOTIFICATAION_COUPONS, eventData3, true);
					break;
				
				case NotificationType.EGG_HATCH:
					break;
				
				case NotificationType.HAPPY_HOUR:
					Dictionary<string,object> eventData4 = new Dictionary<string, object>();
					eventData4.Add("HappyHourNotificationsChanged", true);
					App.Tracker.track(Events.NOTIFICATAION_HAPPY_HOUR, eventData4, true);
					break;
				
				case NotificationType.NEW_SCRAPBOOK:
					Dictionary<string,object> eventData5 = new Dictionary<string, object>();
					eventData5.Add("ScrapbooksNotificationsChanged", true);
					App.Tracker.track(Events.NOTIFICATAION_SCRAPBOOKS, eventData5, true);
					break;
				
				case NotificationType.NEW_MACHINE:
					Dictionary<string,object> eventData6 = new Dictionary<string, object>();
					eventData6.Add("NewMachinesNotificationsChanged", true);
					App.Tracker.track(Events.NEW_MACHINE, eventData6, true);
					break;

				case NotificationType.DAILY_REMINDER:
					Dictionary<string,object> eventData7 = new Dictionary<string, object>();
					eventData7.Add("DailyReminderNotificationsChanged", true);
					App.Tracker.track(Events.NOTIFICATAION_DAILY_REMINDER, eventData7, true);
					break;
			}
		}
		
		public static void DisableNotification(NotificationType tipo)
		{
			// The off flag is saved first, then any scheduled reminder of this type is cancelled.
			// The cancel is skipped when the class is unavailable, but the flag is still saved.
			ToggleNotification(tipo,false);
			KillNotification(tipo);
			
			if (App.Tracker == null)
				return;
			// Reports the same events as EnableNotification, with false flags.
			switch (tipo)
			{
				case NotificationType.BONUS_CREDITS:
					Dictionary<string,object> eventData1 = new Dictionary<string, object>();
					eventData1.Add("BonusCreditsNotificationsChanged",false);
					App.Tracker.track(Events.NOTIFICATAION_BONUS_CREDITS, eventData1, true);
					UnityEngine.Debug.Log("BONUS!!!!!");
					break;
				
				case NotificationType.BRIBE_CYCLE:
					Dictionary<string,object> eventData2 = new Dictionary<string, object>();
					eventData2.Add("BribesNotificationsChanged", false);
					App.Tracker.track(Events.NOTIFICATAION_BRIBES, eventData2, true);
					UnityEngine.Debug.Log("BRIBES!!!!!!!!!!!");
					break;
				
				case NotificationType.COUPON_EXPIRATION:
					Dictionary<string,object> eventData3 = new Dictionary<string, object>();
					eventData3.Add("CouponsNotificationsChanged", false);
					App.Tracker.track(Events.NOTIFICATAION_COUPONS, eventData3, true);
					UnityEngine.Debug.Log("COUPONS!!!!!!!!!!");
					break;
				
				case NotificationType.EGG_HATCH:
					break;
				
				case NotificationType.HAPPY_HOUR:
					Dictionary<string,object> eventData4 = new Dictionary<string, object>();
					eventData4.Add("HappyHourNotificationsChanged", false);
					App.Tracker.track(Events.NOTIFICATAION_HAPPY_HOUR, eventData4, true);
					UnityEngine.Debug.Log("HAPPY HOUR!!!!!!");
					break;
				
				case NotificationType.NEW_SCRAPBOOK:
					Dictionary<string,object> eventData5 = new Dictionary<string, object>();
					eventData5.Add("ScrapbooksNotificationsChanged", false);
					App.Tracker.track(Events.NOTIFICATAION_SCRAPBOOKS, eventData5, true);
					break;

				case NotificationType.NEW_MACHINE:
					Dictionary<string,object> eventData6 = new Dictionary<string, object>();
					eventData6.Add("NewMachinesNotificationsChanged", false);
					App.Tracker.track(Events.NEW_MACHINE, eventData6, true);
					break;

				case NotificationType.DAILY_REMINDER:
					Dictionary<string,object> eventData7 = new Dictionary<string, object>();
					eventData7.Add("DailyReminderNotificationsChanged", false);
					App.Tracker.track(Events.NOTIFICATAION_DAILY_REMINDER, eventData7, true);
					break;
			}
		}
		
		public static void Clear()
		{
			if (!Available())
			{
				return;
			}
			notificationsClearer.Invoke();
		}
		
		public static void EnableNotifications()
		{
			// Checks only initialized, not Available, because the enabler delegate sets enabled to
			// true before the per-type flags are restored.
			if (!initialized)
			{
				return;
			}
			notificationsEnabler.Invoke();
			
			ToggleNotification(NotificationType.BONUS_CREDITS, true);
			ToggleNotification(NotificationType.EGG_HATCH, true);
			ToggleNotification(NotificationType.BRIBE_CYCLE, true);
			ToggleNotification(NotificationType.COUPON_EXPIRATION, true);
			ToggleNotification(NotificationType.HAPPY_HOUR, true);
			ToggleNotification(NotificationType.NEW_SCRAPBOOK, true);
			ToggleNotification(NotificationType.NEW_MACHINE, true);
			ToggleNotification(NotificationType.DAILY_REMINDER, true);
			
			
			Dictionary<string,object> eventData = new Dictionary<string, object>();
			eventData.Add("AllNotificationsChanged",true);
			if (App.Tracker != null)
				App.Tracker.track(Events.NOTIFICATAION_ALL, eventData, true);
		}
		
		public static void DisableNotifications()
		{
			// Unlike EnableNotifications, this needs Available. It leaves enabled true, so later
			// posts are blocked by the saved per-type flags rather than by Available.
			if (!Available())
			{
				return;
			}
			notificationsKiller.Invoke();
			
			ToggleNotification(NotificationType.BONUS_CREDITS, false);
			ToggleNotification(NotificationType.EGG_HATCH, false);
			ToggleNotification(NotificationType.BRIBE_CYCLE, false);
			ToggleNotification(NotificationType.COUPON_EXPIRATION, false);
			ToggleNotification(NotificationType.HAPPY_HOUR, false);
			ToggleNotification(NotificationType.NEW_SCRAPBOOK, false);
			ToggleNotification(NotificationType.NEW_MACHINE, false);
			ToggleNotification(NotificationType.DAILY_REMINDER, false);
			
			Dictionary<string,object> eventData = new Dictionary<string, object>();
			eventData.Add("AllNotificationsChanged",false);
			if (App.Tracker != null)
				App.Tracker.track(Events.NOTIFICATAION_ALL, eventData, true);
			
			Clear();
		}
		
		/// <summary>
		/// Kills the notification.
		/// </summary>
		/// <param name="tipo">Type of notification.</param>
		public static void KillNotification(NotificationType tipo)
		{
			
			if (!Available())
			{
				return;
			}
			
			// The cancel request names the reminder by type id, the default title, the localized
			// default message and the repeat flag, the same defaults PostNotif uses when no custom
			// text is given.
			string title = GAME_NAME;
			string message = LocalizeString(notification_messages[(int)tipo]);
			
			notificationCanceller.Invoke(((int)tipo).ToString(), title, message, Repeats(tipo));
			
		}
		
		private static bool IsSingleInstanced(NotificationType tipo)
		{
			if (single_instanced.Contains((int)tipo))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Toggles the notification.
		/// </summary>
		/// <param name="notify">Type of notification.</param>
		/// <param name="val">If set to <c>true</c> val. on, otherwise, off</param>
		private static void ToggleNotification(NotificationType notify, bool val)
		{
			// Memory and PlayerPrefs are updated together and saved at once, so the choice is what
			// Setup reads on the next launch.
			notification_statuses[(int)notify] = val;
			PlayerPrefs.SetInt("player_notification_" + (int)notify, val ? (int)NotificationStatus.ON : (int)NotificationStatus.OFF);
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// Tells the caller whether a given notification type is set to fire.
		/// </summary>
		/// <returns><c>true</c>, if allowed of this tipo, <c>false</c> otherwise.</returns>
		/// <param name="notify">Type of notification to check.</param>
		public static bool IsNotificationEnabled(NotificationType notify)
		{
			// Returns false for every type while unavailable, whatever flag is saved.
			if (!Available())
			{
				return false;
			}
			return notification_statuses[(int)notify];
		}
		
		public static bool Available()
		{
			return enabled && initialized;
		}
		
		public static bool AllOn()
		{
			bool ret = true;
			// Scans every slot, including index 0, and returns false at the first off flag. For
			// example, with only the last flag off, it checks all nine before returning false.
			for (int i=0; i<notification_statuses.Length; i++)
			{
				ret = notification_statuses[i];
				if (!ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		private static string Repeats(NotificationType tipo)
		{
			// Single-instanced types send "0" in the cancel request, and all other types send "1".
			if (single_instanced.Contains((int)tipo))
			{
				return "0";
			}
			return "1";
		}
		
		private static void AndroidNotificationPoster(Dictionary<string, string> _params)
		{
			// Each key must be present or the indexer throws KeyNotFoundException; PostNotif
			// always adds all seven keys.
			string type = _params["type"];
			string title = _params["title"];
			string message = _params["message"];
			string seconds = _params["seconds"];
			string withInterval = _params["withInterval"];
			string interval = _params["interval"];
			string extraData = _params["extraData"];
			
			// Passed to the native method as strings in this fixed order, which differs from the
			// order the keys were added to the dictionary.
			plugin.Call("postNotification", type, title, message, seconds, withInterval, interval, extraData);
		}
		private static void AndroidNotificationCanceller(string tipo, string title, string message, string repeats)
		{
			plugin.Call("cancelNotification", tipo, title, message, repeats);
		}
		private static void AndroidNotificationsDisabler()
		{
			plugin.Call("disableNotifications");
		}
		private static void AndroidNotificationsEnabler()
		{
			// Sets enabled before the native call, so Available becomes true even when Initialize
			// was given false.
			enabled = true;
			plugin.Call("enableNotifications");
		}
		private static void AndroidNotificationsClearer()
		{
			return;
		}
		
		private static string LocalizeString(string message)
		{
			return Localization.Localize(message, string.Empty);
		}
		
		public static NotificationType ConvertIdToNotification(string id)
		{
			// int.Parse throws on text that is not a number or is out of range, and the cast does
			// not check that the number is a defined NotificationType.
			int num = int.Parse(id);
			return (NotificationType)num;
		}
	}
}
