/*
 * Analytics tracker. App.Tracker is the root: it forwards every call to the trackers added with
 * addTracker. Each tracker handles only the events registered with AddEvent (by name or pattern);
 * an event registered with a property name is handed on as that one property's value, otherwise
 * with all its data. Trackers count the events they handle; nothing is sent from here.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Tracker
{
	/// <summary>
	/// This is one registration from AddEvent. It matches either by exact name or by regex pattern,
	/// and the pattern takes precedence whenever it is set.
	/// </summary>
	private class EventRule
	{
		public string name;
		public Regex pattern;
		public string propertyName;

		public bool Matches(string eventName)
		{
			return pattern != null ? pattern.IsMatch(eventName) : name == eventName;
		}
	}

	/// <summary>
	/// A tracker forwards to the trackers in this list. track calls handle only on these children,
	/// never on itself, so a tracker's own rules act only when its parent forwards to it.
	/// </summary>
	private List<Tracker> trackers = new List<Tracker>();
	private List<EventRule> rules = new List<EventRule>();
	/// <summary>
	/// Counts are kept per event name, not per rule, and only for events that matched a rule.
	/// </summary>
	private Dictionary<string, int> eventCounter = new Dictionary<string, int>();

	public List<Tracker> Trackers
	{
		get { return trackers; }
	}

	public Dictionary<string, int> EventCounter
	{
		get { return eventCounter; }
	}

	public void addTracker(Tracker tracker)
	{
		// Null trackers and ones already in the list are ignored, so a tracker is never called
		// twice for one event.
		if (tracker != null && !trackers.Contains(tracker))
		{
			trackers.Add(tracker);
		}
	}

	public void AddEvent(string eventName, string propertyName)
	{
		rules.Add(new EventRule { name = eventName, propertyName = propertyName });
	}

	public void AddEvent(Regex eventPattern, string propertyName)
	{
		rules.Add(new EventRule { pattern = eventPattern, propertyName = propertyName });
	}

	public void ClearCounters()
	{
		eventCounter.Clear();
	}

	public void track(string eventName)
	{
		track(eventName, new Dictionary<string, object>(), false);
	}

	public void track(string eventName, string propertyName, object propertyValue = null)
	{
		// The single property is wrapped in a one-entry dictionary so all overloads share one
		// path.
		track(eventName, new Dictionary<string, object> { { propertyName, propertyValue } }, false);
	}

	/// <summary>
	/// includeCrossAppState is accepted for the callers' sake; no state is shared across apps here.
	/// </summary>
	public void track(string eventName, Dictionary<string, object> data, bool includeCrossAppState = false)
	{
		if (data == null)
		{
			data = new Dictionary<string, object>();
		}
		// Iterating over a copy keeps the loop valid if a tracker is added while an event is being
		// forwarded.
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.handle(eventName, data);
		}
	}

	private void handle(string eventName, Dictionary<string, object> data)
	{
		// Find returns the first matching rule in registration order, so later rules for the same
		// event never apply.
		EventRule rule = rules.Find(r => r.Matches(eventName));
		if (rule == null)
		{
			return;
		}
		int count;
		eventCounter.TryGetValue(eventName, out count);
		eventCounter[eventName] = count + 1;

		object value;
		// If the property is missing from the data, the whole dictionary is passed on instead. For
		// example, a rule ("buy", "Amount") with data {Amount: 50} gives trackEvent("buy",
		// "Amount", "50"), and a null value is sent as an empty string.
		if (rule.propertyName != null && data.TryGetValue(rule.propertyName, out value))
		{
			trackEvent(eventName, rule.propertyName, value == null ? string.Empty : value.ToString());
		}
		else
		{
			trackEvent(eventName, data);
		}
	}

	public void flush()
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			// Each child forwards to its own children, so the call recurses until it reaches
			// trackers whose lists are empty.
			tracker.flush();
		}
	}

	public void clearCache()
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.clearCache();
		}
	}

	public virtual void identify(string id)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.identify(id);
		}
	}

	public virtual void increment(string eventName, string eventValue)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.increment(eventName, eventValue);
		}
	}

	public virtual void peopleIncrement(string eventName, string eventValue)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.peopleIncrement(eventName, eventValue);
		}
	}

	public virtual void peopleProperty(string propertyName, string propertyValue)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.peopleProperty(propertyName, propertyValue);
		}
	}

	public virtual void superProperty(string propertyName, string propertyValue)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.superProperty(propertyName, propertyValue);
		}
	}

	public virtual void trackCharge(string amount, Dictionary<string, object> options)
	{
		foreach (Tracker tracker in trackers.ToArray())
		{
			tracker.trackCharge(amount, options);
		}
	}

	/// <summary>
	/// Subclasses override both trackEvent overloads to receive the events handle lets through; the
	/// base versions do nothing.
	/// </summary>
	public virtual void trackEvent(string eventName, Dictionary<string, object> data)
	{
	}

	public virtual void trackEvent(string eventName, string propertyName, string propertyValue)
	{
	}
}
