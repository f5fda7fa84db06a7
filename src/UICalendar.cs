/*
 * Builds a seven-entry weekly calendar once in Awake and refills it on every enable from the
 * happy-hour list, which is read as starting with today. Entry i of the list goes to the day i
 * days after today, wrapping past Sunday. Days beyond the end of the list get the "-----" key, and
 * only today's entry shows its marker.
 */
using UnityEngine;
using System.Collections.Generic;
using System; // DateTime


public class UICalendar : MonoBehaviour {
	public GameObject dayPrefab;
	public UITable table;

	private List<UICalendarDay> calendarDays = new List<UICalendarDay>();

	private static Dictionary<string, int> ky;

	void Awake () {
		CreateDays();
	}

	void OnEnable(){
		List<string> happyHours = SpecialsManager.GetAllHappyHours();

		int dayIndex = GetTodayIndex ();

		//Normal day ordering, might be inefficient but this is a calendar; it's not too big
		for (int i=0; i<7; i++){
			// Example: on a Thursday (index 3), happyHours[5] lands on (3+5)%7 = 1, which is
			// Tuesday.
			if (i<happyHours.Count) SetDetailForDay((dayIndex+i)%7, happyHours[i]); else SetDetailForDay((dayIndex+i)%7, "-----");
		}
		
		MarkToday(dayIndex);

	}

	public void MarkToday(int dayIndex){
		for ( int i=0; i<calendarDays.Count; i++){
			NGUITools.SetActive(calendarDays[i].marker, (i == dayIndex));
		}
	}

	public void SetDetailForDay(int dayIndex, string localizeKey){
		calendarDays[dayIndex].detailLabel.text = Localization.Localize(localizeKey, string.Empty);
		calendarDays[dayIndex].dayLabel.text = Localization.Localize(GetStringFromIndex(dayIndex), string.Empty);
	}

	private void CreateDays() {
		for (int i = 0; i < 7; i++) {
			GameObject nGameObject = (GameObject) NGUITools.AddChild(this.table.gameObject, this.dayPrefab);
			UICalendarDay calendarDay = nGameObject.GetComponent<UICalendarDay>();
			nGameObject.name = "calendarDay_" + i;
			this.calendarDays.Add(calendarDay);
		}

		this.table.Reposition();
	}

	private int GetTodayIndex() {
		// DayOfWeek.ToString gives the enum's English names whatever the culture, so one of the
		// named cases always matches; the day comes from local time.
		string dayName = System.DateTime.Now.DayOfWeek.ToString();

		switch (dayName){
		case "Monday":
			return 0;
		case "Tuesday":
			return 1;
		case "Wednesday":
			return 2;
		case "Thursday":
			return 3;
		case "Friday":
			return 4;
		case "Saturday":
			return 5;
		case "Sunday":
			return 6;
		default:
			return 0;
		}
	}

	/// <summary>
	/// The English day name is used as the localization key for the day label.
	/// </summary>
	private string GetStringFromIndex(int dayIndex){
		switch (dayIndex){
		case 0:
			return "Monday";
		case 1:
			return "Tuesday";
		case 2:
			return "Wednesday";
		case 3:
			return "Thursday";
		case 4:
			return "Friday";
		case 5:
			return "Saturday";
		case 6:
			return "Sunday";
		default:
			return string.Empty;
		} 
	}
}
