/*
 * The Facebook app-events tracker. It keeps the events it is handed in memory (Recorded) and sends
 * nothing.
 */
using System.Collections.Generic;
using MiniJSON;

public class FacebookTracker : Tracker
{
	public List<string> Recorded = new List<string>();

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
		Recorded.Add(eventName + " " + Json.Serialize(data));
	}

	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Recorded.Add(eventName + " " + propertyName + " = " + propertyValue);
	}
}
