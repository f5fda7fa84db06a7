/*
 * Manages a rotating daily bonus special, called a happy hour, with a queue of upcoming specials
 * kept as JSON in PlayerPrefs. GetCurrentHappyHour and IsActive are the entry points: they load
 * the current special from memory or PlayerPrefs and advance the queue when its calendar day has
 * passed. ProgressQueue drops stale entries and refills the week, either by extending the existing
 * queue or by rebuilding it through the scheduling methods. Each newly scheduled day also posts a
 * local reminder notification. All specials are picked from the regular or VIP list, depending on
 * whether the player is a purchaser.
 */
using System;
using MiniJSON;
using UnityEngine;
using System.Collections.Generic;
using pririto.plugins;

public class SpecialsManager
{
	/// <summary>
	/// Number of days kept queued ahead; ProcessExistingList tops the queue up to this count.
	/// </summary>
	public static int happyHoursInAdvance = 7;
	private static int levelRequirement = 5;

	//Specials
	public static string bonus_each_2_hours = "bonus_each_2_hours";
	public static string double_xp = "2x_xp";
	public static string triple_xp = "3x_xp";
	public static string double_bonus_collect = "2x_bonus_collect";
	public static string half_extra_on_purchase = "50percent_extra_on_purchase";
	public static string extra_bonus_spins = "5_extra_spins";
	public static string double_levelup_reward = "2x_levelup_reward";
	public static string half_price_tournament = "half_price_tournament";
	public static string double_xp_tournament = "2x_xp_tournament";
	public static string ten_xp_top_tournament = "10x_xp_tournament_top5";
	public static string double_vip_points_purchase = "2x_vip_points_with_purchase";
	public static string quarter_extra_on_purchase = "25percent_extra_on_purchase";

	//Data store
	private static Dictionary<string, object> currentHappyHour = null;

	//Order is the way it will display in the LOC Phrases
	private static string[] regular_specials = new string[]{
		bonus_each_2_hours, 
		triple_xp, 
		double_bonus_collect, 
		double_xp, 
		extra_bonus_spins, 
		double_levelup_reward,
		double_xp_tournament,
		ten_xp_top_tournament
	};
	private static string[] vip_specials = new string[]{
		triple_xp, 
		double_bonus_collect, 
		double_xp, 
		extra_bonus_spins, 
		double_levelup_reward,
		double_xp_tournament,
		ten_xp_top_tournament
	};

	#region Public Methods
	/// <summary>
	/// Before returning, rebuilds the whole schedule if a half_price_tournament entry is current or
	/// queued. A null cached special is then filled in through IsActive, which loads or progresses
	/// it.
	/// </summary>
	public static Dictionary<string, object> GetCurrentHappyHour() {
		if(!AllowedGame()) {
			return null;
		}

		RetroactivelyRemoveHappyHours(half_price_tournament);
		if(currentHappyHour == null) {
			IsActive("none");
			return currentHappyHour;
		}

		return currentHappyHour;
	}

	/// <summary>
	/// Returns true only when the current special's day is today and its id equals hhId. A stale or
	/// missing special makes the method progress the queue and call itself again, so the check ends
	/// on a special dated today. Passing an id that is never used, such as "none", is how other
	/// methods force that load without asking about a real special.
	/// </summary>
	public static bool IsActive(string hhId) {
		if(!AllowedGame()) {
			return false;
		}

		if( ! FeatureLocker.IsFeatureUnlocked("HAPPY HOUR", 1) ) {
			return false;
		}

		//If we are really looking for the happy hour,
		//Double checking that it's been 24 hours
		if(currentHappyHour != null) {
			if( TimesMatch(DateTime.Now, (DateTime)currentHappyHour["starting"]) ) {
				if(hhId == currentHappyHour["id"].ToString()) {
					return true;
				} else {
					return false;
				}
			} else {
				ProgressQueue();
				return IsActive(hhId);
			}
		} else {
			//This is for times when we are in game and we need to get the current
			Dictionary<string, object> ch = Json.Deserialize(PlayerPrefs.GetString("current_happy_hour", "{}")) as Dictionary<string, object>;
			// An empty saved entry means nothing is current yet, so the queue is advanced to pick
			// or create today's special.
			if(ch.Keys.Count == 0) {
				ProgressQueue();
				return IsActive(hhId);
			}
	
			//Types are lost when you call Json.Deserialize
			ch["starting"] = DateTime.Parse(ch["starting"].ToString());
			currentHappyHour = ch;
			return IsActive(hhId);
		}
	}

	/// <summary>
	/// Returns the current special's id first, followed by the queued ids in queue order.
	/// </summary>
	public static List<string> GetAllHappyHours() {
		List<string> result = new List<string>();
		IsActive("none");
		if (currentHappyHour == null) {
			return result;
		}

		result.Add(currentHappyHour["id"].ToString());

		List<object> queue = Json.Deserialize(PlayerPrefs.GetString("happy_hour_queue", "[]")) as List<object>;
        foreach (Dictionary<string, object> hhObj in queue)
        {
			result.Add(hhObj["id"].ToString());
		}

		return result;
	}
	#endregion

	#region Private Methods
	private static void RetroactivelyRemoveHappyHours(string hhType) {
		if(!GetAllHappyHours().Contains(hhType)) {
			return;
		}

		ScheduleNewHappyHours();
	}

	/// <summary>
	/// Clears the saved current special, then pops entries from the front of the queue until one is
	/// dated today and fits the player's tier. If none qualifies, or the queue is empty, a fresh
	/// week is scheduled from today. If one is found, it becomes current and the rest of the queue
	/// is extended or replaced.
	/// </summary>
	private static void ProgressQueue () {
		PlayerPrefs.DeleteKey("current_happy_hour");

		Dictionary<string, object> nextHH = null;
		List<object> list = Json.Deserialize(PlayerPrefs.GetString("happy_hour_queue", "[]")) as List<object>;
		if(list.Count == 0) {
			ScheduleNewHappyHours();
		}
		else {
			do {
		        Dictionary<string, object> hh = list[0] as Dictionary<string, object>;
				list.RemoveAt(0);

				if(
					TimesMatch(DateTime.Parse(hh["starting"].ToString()), DateTime.Now)
					&& BelongsToQueue(hh["id"].ToString())
				) {
					nextHH = hh;
					//Types are lost when you call Json.Deserialize
					nextHH["starting"] = DateTime.Parse(nextHH["starting"].ToString());
				}
			} while(nextHH == null && list.Count > 0);

			if(nextHH == null) {
				ScheduleNewHappyHours();
			}
			else {
				currentHappyHour = nextHH;
				PlayerPrefs.SetString("current_happy_hour", Json.Serialize(currentHappyHour));
				// With the queue used up, the next week is scheduled from tomorrow, because
				// today's special is already current.
				if(list.Count == 0) {
					ScheduleAdvanceHappyHours();
				} else {
					ProcessExistingList(list);
				}

				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Specials run only in megawinblitz; every other game, including 0 and lost_island, returns
	/// false.
	/// </summary>
	private static bool AllowedGame() {
		if(SlotsApp.getGame() == 0 || SlotsApp.getGame() == GlobalGameNames.GameNames.lost_island) {
			return false;
		}
		else if(SlotsApp.getGame() == GlobalGameNames.GameNames.megawinblitz) {
			return true;
		}

		return false;
	}

	private static bool ListBelongsToUser(List<object> happyHours) {
        foreach (Dictionary<string, object> hh in happyHours)
        {
			if( ! BelongsToQueue(hh["id"].ToString())) {
				return false;
			}
		}
		
		return true;
	}

	/***
	   If last in the queue is regular and user is now vip, we don't want to schedule the same happy
	   Hours for next happy hour. We need to make sure user and happy hour itself are aligned
	   This avoids issues when IAP purchase is made after the happy hour is calculated
	   Also aligns user if he gets demoted from VIP back to regular user
	*/
	private static bool BelongsToQueue(string id) {
		bool isVip = AdsWrapper.IsPurchaser();
		for(int i=0; i < regular_specials.Length; i++) {
			if(id == regular_specials[i] && ! isVip) {
				return true;
			}
		}

		for(int i=0; i < vip_specials.Length; i++) {
			if(id == vip_specials[i] && isVip) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Keeps the remaining queue if every entry fits the player's tier and appends days after its
	/// last entry. Example: 3 entries left gives diff 4, so days last+1 through last+4 are added.
	/// Any mismatch replaces the whole queue with a fresh one starting tomorrow.
	/// </summary>
	private static void ProcessExistingList(List<object> happyHours) {
		if(ListBelongsToUser(happyHours)) {
			int diff = happyHoursInAdvance - happyHours.Count;

			Dictionary<string, object> lastHappyHour = happyHours[happyHours.Count - 1] as Dictionary<string, object>;
			for(int i=0; i<diff; i++) {
				Dictionary<string, object> newHH = new Dictionary<string, object>()
				{
					{"id", GetRandomHH()},{"starting", DateTime.Parse(lastHappyHour["starting"].ToString()).AddDays(i+1)}
				};

				happyHours.Add(newHH);
				PostNotification(newHH);
			}
		} else {
			ScheduleAdvanceHappyHours();
		}

		PlayerPrefs.SetString("happy_hour_queue", Json.Serialize(happyHours));
	}

	private static void ScheduleAdvanceHappyHours() {
		// Pending happy hour reminders are cancelled first, so the reminders for the rebuilt queue
		// don't pile up on top of the old ones.
		LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);
		List<object> newList = new List<object>();
		for(int i=0; i<happyHoursInAdvance; i++) {
			Dictionary<string, object> newHH = new Dictionary<string, object>()
			{
				{"id", GetRandomHH()},{"starting", DateTime.Now.AddDays(i+1)}
			};

			newList.Add(newHH);
			PostNotification(newHH);
		}

		PlayerPrefs.SetString("happy_hour_queue", Json.Serialize(newList));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Unlike ScheduleAdvanceHappyHours, this queue starts today (AddDays(i) with i = 0). The
	/// ProgressQueue call that follows can therefore always find an entry for today and make it
	/// current.
	/// </summary>
	private static void ScheduleNewHappyHours() {
		LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);
		List<object> list = new List<object>();
		for(int i=0; i<happyHoursInAdvance; i++) {
			Dictionary<string, object> newHH = new Dictionary<string, object>()
			{
				{"id", GetRandomHH()},{"starting", DateTime.Now.AddDays(i)}
			};

			list.Add(newHH);
			PostNotification(newHH);
		}

		PlayerPrefs.SetString("happy_hour_queue", Json.Serialize(list));
		PlayerPrefs.Save();

		ProgressQueue();
	}

	private static void PostNotification(Dictionary<string, object> hhDefinition) {
		string message = Localization.Localize(hhDefinition["id"].ToString(), string.Empty);
		string title = "New Happy Hour!";

		//9am of fired day in UTC
		DateTime hhStart = (DateTime)hhDefinition["starting"];
		// The reminder fires at 9:00 local time on the special's day, converted to UTC for the
		// plugin. With a UTC+2 offset, it is posted for 07:00 UTC.
		DateTime starting = new DateTime(hhStart.Year, hhStart.Month, hhStart.Day, 9, 0, 0, DateTimeKind.Local);
		DateTime starting_utc = ConvertTimeToUtc(starting);

		LocalNotificationsPlugin.PostNotification(NotificationType.HAPPY_HOUR, starting_utc, title, message, null);
	}

	private static DateTime ConvertTimeToUtc(DateTime dateTime) {
		return TimeZoneInfo.ConvertTimeToUtc(dateTime);
	}

	/// <summary>
	/// Compares only the calendar date, so 23:59 and 00:01 on the next day don't match, while any
	/// two times on the same day do.
	/// </summary>
	private static bool TimesMatch(DateTime previous, DateTime next) {
		return (previous.Year == next.Year && previous.Day == next.Day && previous.Month == next.Month);
	}

	private static string GetRandomHH() {
		// The int overload of Random.Range excludes the upper bound. For megawinblitz this gives
		// Range(0, 7), an index from 0 to 6; for other games it gives 0 to 3. The same index is
		// then applied to whichever list matches the player's tier.
		int rnd = UnityEngine.Random.Range(0, SlotsApp.getGame() == GlobalGameNames.GameNames.megawinblitz ? vip_specials.Length : vip_specials.Length - 3);
		return AdsWrapper.IsPurchaser() ? vip_specials[rnd] : regular_specials[rnd];
	}
	#endregion
}
