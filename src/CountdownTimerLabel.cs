/*
 * Shows a timer in a label, ticking once a second, and dispatches OnTimerFinished once the stored
 * time is above zero. Time holds negative seconds counting up toward zero, and the label shows
 * their negation.
 */
using UnityEngine;
using System;

public class CountdownTimerLabel : MonoBehaviour 
{
	// UI
	[SerializeField]
	private UILabel timerLabel;
	
	// variables
	private double time;
	private bool isUpdating;
	[SerializeField]
	private bool convertToTimeSpan = true;
	
	public void SetTime(double st)
	{
		time = st;
		if (isUpdating)
		{
			CancelInvoke("UpdateTimer");
		}
		if( gameObject.activeSelf )
		{
			// First tick immediately, then every second; nothing is scheduled while inactive.
			InvokeRepeating("UpdateTimer", 0, 1);
		}
	}
	
	public void StartTimer()
	{
		UpdateTimer();
	}
	
	private void UpdateTimer() 
	{
		// A tick that finds time above zero while active stops the repeat and dispatches.
		if( time > 0 && gameObject.activeSelf )
		{
			isUpdating = false;
			CancelInvoke("UpdateTimer");
			SendNotification();		
		}
		else
		{
			isUpdating = true;
			time = time + 1;
			if ( convertToTimeSpan )
			{
				// After the increment, -90 becomes 90 seconds, shown as 0:01:30.
				TimeSpan currentTime = -TimeSpan.FromSeconds(time);
				timerLabel.text = currentTime.Hours.ToString("0")+":"+currentTime.Minutes.ToString("00")+":"+currentTime.Seconds.ToString("00");
			}
			else
			{
				timerLabel.text = time.ToString();	
			}
		}
		
	}
	private void SendNotification()
	{
		EventExtension.DispatchEvent(this, "OnTimerFinished");
	}
	
	void OnDestroy()
	{
		CancelInvoke("UpdateTimer");
	}
}
