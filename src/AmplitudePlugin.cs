/*
 * The Amplitude analytics tracker. It keeps the events, properties and revenue it is handed in
 * memory (Recorded) and sends nothing: no analytics service is reached from this build.
 */
using System.Collections.Generic;
using MiniJSON;

public class AmplitudePlugin : Tracker
{
	private string apiKey;
	private string userId;

	public List<string> Recorded = new List<string>();

	public AmplitudePlugin(string apiKey, string userId)
	{
		this.apiKey = apiKey;
		this.userId = userId;
	}

	public override void identify(string id)
	{
		userId = id;
	}

	public override void superProperty(string propertyName, string propertyValue)
	{
		Recorded.Add("superProperty " + propertyName + " = " + propertyValue);
	}

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
		Recorded.Add(eventName + " " + Json.Serialize(data));
	}

	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Recorded.Add(eventName + " " + propertyName + " = " + propertyValue);
	}

	public void TrackRevenue(string amount, Dictionary<string, object> properties)
	{
		Recorded.Add("revenue " + amount);
	}
}
