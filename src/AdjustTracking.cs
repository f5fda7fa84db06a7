/*
 * The Adjust attribution tracker for one app token. It keeps the events it is handed in memory
 * (Recorded) and sends nothing.
 */
using System.Collections.Generic;
using MiniJSON;

public class AdjustTracking : Tracker
{
	private string appToken;

	public List<string> Recorded = new List<string>();

	public Dictionary<string, string> Tokens = new Dictionary<string, string>();

	public AdjustTracking(string appToken)
	{
		this.appToken = appToken;
	}

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
		Recorded.Add(TokenFor(eventName) + " " + Json.Serialize(data));
	}

	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Recorded.Add(TokenFor(eventName) + " " + propertyName + " = " + propertyValue);
	}

	private string TokenFor(string eventName)
	{
		string token;
		return Tokens.TryGetValue(eventName, out token) ? token : eventName;
	}
}
