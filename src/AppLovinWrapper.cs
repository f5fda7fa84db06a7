/*
 * The AppLovin ads and analytics tracker. It keeps the events and validated purchases it is
 * handed in memory (Recorded) and sends nothing; no video can be loaded, as no ad network is
 * reached from this build.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class AppLovinWrapper : Tracker
{
	public List<string> Recorded = new List<string>();

	public static void LoadNextVideo()
	{
		Debug.Log("AppLovinWrapper.LoadNextVideo(): no video available");
	}

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
		Recorded.Add(eventName + " " + Json.Serialize(data));
	}

	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Recorded.Add(eventName + " " + propertyName + " = " + propertyValue);
	}

	public void TrackValidatedPurchase(string amount, Dictionary<string, object> properties)
	{
		Recorded.Add("validated purchase " + amount);
	}
}
