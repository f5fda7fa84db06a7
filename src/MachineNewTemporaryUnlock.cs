/*
 * Grants a new, still-locked machine a temporary unlock of temporaryFreeTime days and shows a
 * countdown for it. Each machine's start time is kept in a static dictionary shared by every
 * instance and saved to PlayerPrefs. UpdateDisplay does this check once, and OnLevelUp clears the
 * flag so the next update checks again. While the unlock runs, a FrameSkipper ticks the countdown
 * down one second per call, and at zero the badge hides. Other displays query
 * isNewTemporaryUnlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class MachineNewTemporaryUnlock : MachineDisplay 
{
	/// <summary>
	/// Fixed, culture-invariant timestamp format shared by the save and load code, so saved values
	/// parse back exactly.
	/// </summary>
	const string FMT = "yyyy-MM-dd HH:mm:ss.fff";
	public const string PREFS_machineNameToTemporaryTestTime_Key = "PREFS_machineNameToTemporaryTestTime_Key";
	/// <summary>
	/// Keyed by machine name, value is when that machine's temporary unlock began; shared by every
	/// instance.
	/// </summary>
	public static Dictionary<string, DateTime> machineNameToTemporaryTestTime = new Dictionary<string, DateTime>();

	public UILabel newUnlockedForLabel;
	public UILabel unlockedTime;

	private bool thisMachineChecked = false;
	private DateTime startedTime;
	private TimeSpan currTimeSpan;
	private FrameSkipper frameSkipper;
	
	private TimeSpan oneSecond = new TimeSpan(0, 0, 1);
	/// <summary>
	/// Static, so PlayerPrefs are read into the dictionary at most once per run, whichever instance
	/// asks first.
	/// </summary>
	private static bool dataLoaded = false; 

	/// <summary>
	/// Length of the temporary unlock in days; it is compared against TotalDays and cast to whole
	/// days for the countdown.
	/// </summary>
	private static double temporaryFreeTime = 2;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");

		newUnlockedForLabel.text = "[FFFFFF]" + Localization.Localize("NEW!", "NEW!") + "[-] " +
									Localization.Localize("tempUnlock_unlockFor", "UNLOCKED FOR");
	}

	void OnDestroy()
	{
		if (frameSkipper != null)
		{
			frameSkipper.updateLogic -= slowUpdate;
		}

		CancelInvoke("waitForCarouselReady");

		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnLevelUp");
	}
	
	/// <summary>
	/// Clears the once-only flag and asks the root to refresh, so the check runs again after a
	/// level-up.
	/// </summary>
	void OnLevelUp()
	{
		thisMachineChecked = false;
		displayRoot.UpdateMachineDisplays(UpdateCondition.OnOtherClicked);
	}

	void loadDataFromPrefs()
	{
		if (dataLoaded)
		{
			return;
		}
		
		dataLoaded = true;

		string data = PlayerPrefs.GetString(PREFS_machineNameToTemporaryTestTime_Key, string.Empty);
		
		if (data == string.Empty)
		{
			return;
		}

		string split = ",";
		// The saved string holds name, time, name, time and so on, each followed by a comma; pairs
		// are read two at a time.
		string[] strArray = data.Split(new char[] { split[0] }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < strArray.Length; i+=2)
		{
			DateTime value = DateTime.ParseExact(strArray[i+1], FMT, CultureInfo.InvariantCulture);
			machineNameToTemporaryTestTime.Add(strArray[i], value);
		}
	}

	void saveDataToPrefs()
	{
		string data = string.Empty;
		
		foreach (KeyValuePair<string, DateTime> item in machineNameToTemporaryTestTime)
		{
			// Each entry adds a trailing comma; RemoveEmptyEntries in loadDataFromPrefs drops the
			// empty piece after the last one.
			data += item.Key + "," + item.Value.ToString(FMT) + ",";
		}
		
		PlayerPrefs.SetString(PREFS_machineNameToTemporaryTestTime_Key, data);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Runs the check only once until OnLevelUp clears thisMachineChecked.
	/// </summary>
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (!thisMachineChecked)
		{
			thisMachineChecked = true;
			loadDataFromPrefs();
			checkDataAndUpdate(machineInfo, condition);
		}
	}

	void checkDataAndUpdate(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		bool isLocked = machineInfo.LockedState.IsLocked();
		bool newRelease = LevelManager.isMachineNew(displayRoot.MachineName) || EditorTestSaysIsNew(machineInfo.LockedState);
		bool comingsoon = LevelManager.isMachineComingsoon(displayRoot.MachineName);
		bool temporaryTimeExpired = isTemporaryTimeExpired(displayRoot.MachineName);

		// The unlock applies only to a new release that is still locked, not coming soon, and
		// whose stored window has not run out.
		if(newRelease && isLocked && !comingsoon && !temporaryTimeExpired)
		{
			NGUITools.SetActive(gameObject, true);

			if (machineNameToTemporaryTestTime.ContainsKey(displayRoot.MachineName))
			{
				startedTime = machineNameToTemporaryTestTime[displayRoot.MachineName];
			}
			else
			{
				// The first check starts the window now, and it is saved at once so a restart
				// keeps the same start.
				machineNameToTemporaryTestTime.Add(displayRoot.MachineName, DateTimeCheat.GetSimulatedUTCDateTime());
				startedTime = DateTimeCheat.GetSimulatedUTCDateTime();
				saveDataToPrefs();
			}

			// Remaining time is the full window minus the time elapsed since it started. With 2
			// days and a start 5 hours ago, 1 day 19 hours remain, shown as "1 : 19 : 0 : 0";
			// slowUpdate then pads to two digits.
			currTimeSpan = new TimeSpan((int)temporaryFreeTime, 0, 0, 0) - (DateTimeCheat.GetSimulatedUTCDateTime().Subtract(startedTime));

			unlockedTime.text = currTimeSpan.Days + " : " +
								currTimeSpan.Hours + " : " +
								currTimeSpan.Minutes + " : " +
								currTimeSpan.Seconds;

			// Added only once per instance, so repeated checks do not stack tick handlers.
			if (frameSkipper == null)
			{
				frameSkipper = gameObject.AddComponent<FrameSkipper>();
				frameSkipper.updateLogic += slowUpdate;
			}

			// The root refresh runs with OnClickedLocked; centering on the carousel is not
			// requested here.
			unlockMachine(false);
		}
		else
		{
			lockMachine();
		}
	}

	void unlockMachine(bool doCenterOnItem)
	{		
		NGUITools.SetActive(gameObject, true);
		displayRoot.UpdateMachineDisplays(UpdateCondition.OnClickedLocked);

		if (doCenterOnItem)
		{
			InvokeRepeating("waitForCarouselReady", 0f, 0.2f);
		}
	}

	/// <summary>
	/// Polled every 0.2 seconds until the carousel reports ready, then stops itself and moves this
	/// machine's node to the left slot.
	/// </summary>
	void waitForCarouselReady()
	{
		if(!CarouselRecycler.Instance().IsReady)
		{
			return;
		}

		CancelInvoke("waitForCarouselReady");
		CarouselRecycler.Instance().ForceExistingNodeToLeftSideSpot(displayRoot.gameObject);
	}

	/// <summary>
	/// Each call subtracts exactly one second from the stored span rather than reading the clock
	/// again.
	/// </summary>
	void slowUpdate()
	{
		currTimeSpan = currTimeSpan.Subtract(oneSecond);

		if (currTimeSpan.TotalSeconds > 0)
		{
			unlockedTime.text = currTimeSpan.Days + " : " +
								string.Format("{0:00}", currTimeSpan.Hours) + " : " +
								string.Format("{0:00}", currTimeSpan.Minutes) + " : " +
								string.Format("{0:00}", currTimeSpan.Seconds);
		}
		else
		{
			frameSkipper.updateLogic -= slowUpdate;
			lockMachine();
		}
	}
	
	/// <summary>
	/// An entry still inside its window is removed here; an expired one is kept, so that machine's
	/// temporary unlock is not granted again.
	/// </summary>
	void lockMachine()
	{
		NGUITools.SetActive(gameObject, false);
		if (!isTemporaryTimeExpired(displayRoot.MachineName))
		{
			machineNameToTemporaryTestTime.Remove(displayRoot.MachineName);
		}
	}

	/// <summary>
	/// A machine with no entry counts as not expired. With temporaryFreeTime 2, an entry 1.5 days
	/// old gives false and one 2.0 days old gives true.
	/// </summary>
	static bool isTemporaryTimeExpired(string machineName)
	{
		if (machineNameToTemporaryTestTime.ContainsKey(machineName))
		{
			double valueForMachine = DateTimeCheat.GetSimulatedUTCDateTime().Subtract(machineNameToTemporaryTestTime[machineName]).TotalDays;

			if (valueForMachine < temporaryFreeTime)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Editor-only variant on simulated UTC time that compares whole days, so a release 13.5 days
	/// ago gives -13 and counts as new, while one 10 hours ago gives 0 and does not.
	/// </summary>
	private bool EditorTestSaysIsNew(MachineLockedInfo lockedState)
	{
		if (Application.isPlaying)
		{
			return false;
		}

		DateTime result;
		if (DateTime.TryParse(lockedState.ReleaseDate, out result))
		{
			int totalHours = result.Subtract(DateTimeCheat.GetSimulatedUTCDateTime()).Days;

			if (totalHours > -14 && totalHours < 0)
			{
				return true;
			}
			else
			{
				return false;
			}						
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// True only while a machine has a start time recorded and fewer than temporaryFreeTime days
	/// have passed since.
	/// </summary>
	public static bool isNewTemporaryUnlocked(string machineName)
	{
		if (machineNameToTemporaryTestTime.ContainsKey(machineName) && !isTemporaryTimeExpired(machineName))
		{
			return true;
		}
		return false;
	}
}
