/*
 * Hands content to other apps on the device: sharing to a social network and adding a machine's
 * release to the calendar. No other app can be reached from this build: no network app counts as
 * installed, and the requests are only logged.
 */
using UnityEngine;

public class IntentPlugin
{
	public enum Network
	{
		TWITTER
	}

	public static bool isAppInstalledInDevice(Network network)
	{
		return false;
	}

	public static void showIntent(Network network, string text, string imagePath)
	{
		Debug.Log("IntentPlugin.showIntent(" + network + "): no app to share with. " + text);
	}

	public static void showCalendar(MachineDisplayRoot machine)
	{
		Debug.Log("IntentPlugin.showCalendar(" + machine.MachineName + "): no calendar available");
	}
}
