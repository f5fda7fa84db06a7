/*
 * Sums every credit change per event name into a map that is saved through DataStoring after each
 * change, and also builds weighted aggregates in memory: win-to-stake ratios for paid spins and
 * hands, bonus-collect amounts, and plays counted from a bonus collect or a purchase until out of
 * credits. trackEvent first updates these weighted helpers, then add folds the amount into the
 * running sum, saves it and calls sync. sync posts both maps to the server only when no post is
 * pending, something was added, the requester reports a connection and more than minutesToUpdate
 * minutes have passed since lastUpdate. An answer then removes the posted sums and restarts the
 * timer; a failed post keeps them, and its aggregates, for the next sync.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Tracks every time player credits change: purchases, spends, wins, loses, achievements, social achievements and others
/// </summary>
public class CurrencyTracker : Tracker
{
	private string fileName = "CurrencyTracker";
	/// <summary>
	/// Number of add calls since the last cleanup; it lives only in memory, so after a restart the
	/// sums loaded from disk wait for a new event before sync will post them.
	/// </summary>
	private int count;
	private int minutesToUpdate = 3;
	private IDictionary<string, object> tracking;
	private DataStoring dataStoring;
	private DateTime lastUpdate;
	private bool synching;
	private Dictionary<string, object> sentTracking;
	private string lastEconomyVersion = string.Empty;
	/// <summary>
	/// Stays 0.0 until initEconomyVersion is called, and while it has that value sync leaves the
	/// economy key out of the payload.
	/// </summary>
	private string ECONOMY_VERSION = "0.0";
	//time to updalte (every 3 minutes=180s)

	/// <summary>
	/// Initializes a new instance of the <see cref="CurrencyTracker"/> class.
	/// </summary>
	public CurrencyTracker()
	{
		dataStoring = new DataStoring();
		count = 0;
		tracking = getLocalEvents();
		lastUpdate = getLastUpdate();
		lastEconomyVersion = getLastEconomyVersion();
	}

	/// <summary>
	/// Version of the economy in use for setting up analytics
	/// </summary>
	/// <param name='economyVersion'>
	/// economy key from the lobby file
	/// </param>
	public void initEconomyVersion(string economyVersion)
	{
		ECONOMY_VERSION = economyVersion;

		// clear currency counters if economy version changed
		if (lastEconomyVersion != ECONOMY_VERSION)
		{
			// On the first run the stored version is empty, so any version clears the map; the
			// cleared map reaches disk only with the next add or cleanup.
			tracking.Clear();
			saveEconomyVersion();
		}
	}

	#region Not Supported
	public override void identify(string id)
	{
		// not used
	}

	public override void increment(string eventName, string eventValue)
	{
		// not used
	}

	public override void peopleIncrement(string eventName, string eventValue)
	{
		// not used
	}

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
		// not used
	}

	public override void peopleProperty(string propertyName, string propertyValue)
	{
		// not used
	}

	public override void superProperty(string propertyName, string propertyValue)
	{
		// not used
	}
	#endregion

	// Helper vars for weighted event handling

	private decimal _lastSpend = -1;

	/// <summary>
	/// -1 means not counting; a bonus collect sets it to 0 and each paid spend then adds one until
	/// out of credits. _playsSincePurchase works the same way, started by a credit purchase.
	/// </summary>
	private int _playsSinceBonusCollect = -1;

	private int _playsSincePurchase = -1;

	private string _lastPurchaseQuantity = string.Empty;

	/// <summary>
	/// Called whenever the tracked currency changes
	/// </summary>
	/// <param name='eventName'>
	/// event name
	/// </param>
	/// <param name='propertyName'>
	/// ignored
	/// </param>
	/// <param name='propertyValue'>
	/// amount changed
	/// </param>
	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{

		Debug.Log("CurrencyTracker: Tracking " + eventName + " : " + propertyValue);


		// Substring match, so any name containing Spin Spend or Hand Spend counts as a paid play
		// unless it also contains Free Spin or Bonus Spin; Free Spin Spend, for example, is
		// skipped.
		if ((eventName.Contains(Events.SPIN_SPEND) || eventName.Contains(Events.HAND_SPEND)) && !eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin"))

		{
			// Keeps the latest stake for the next win; a value that isn't a decimal in the current
			// culture makes decimal.Parse throw before the event is summed.
			_lastSpend = decimal.Parse(propertyValue);
			if (_playsSinceBonusCollect != -1) _playsSinceBonusCollect++;
			if (_playsSincePurchase != -1) _playsSincePurchase++;
		}
		else if ((eventName.Contains(Events.SPIN_WIN) || eventName.Contains(Events.HAND_WIN)) && _lastSpend != -1 && !eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin"))
		{
			// A win is only reached after a paid stake has been seen; _lastSpend is never reset,
			// so later wins keep dividing by the most recent stake.
			decimal spend = _lastSpend;
			decimal win = decimal.Parse(propertyValue);
			// Example: stake 50, win 125 gives 2.5. A stored stake of 0 makes this decimal
			// division throw DivideByZeroException.
			decimal DeltaRTP = win / spend;
			// Only the win part of the name is swapped, so any prefix or suffix is kept: Spin Win
			// becomes Weighted Spin RTP. Each win adds weight 1 and its ratio to f_amount, so
			// f_amount divided by weight is the average.
			trackWeighted(eventName.Replace(Events.SPIN_WIN, "Weighted Spin RTP").Replace(Events.HAND_WIN, "Weighted Hand RTP"), 1, 0, DeltaRTP, false, true);
		}

		if (eventName == Events.PERIODIC_CREDITS)
		{
			_playsSinceBonusCollect = 0;

			// int.Parse needs a whole-number string; a value such as 12.5 throws.
			trackWeighted("Average Bonus Collect", 1, int.Parse(propertyValue), 0, true);
		}

		if (eventName == Events.PURCHASE_CREDITS)
		{
			_lastPurchaseQuantity = propertyValue;
			_playsSincePurchase = 0;
		}
		if (eventName == Events.OUT_OF_CREDITS)
		{
			if (_playsSinceBonusCollect != -1)
			{
				// Example: a collect, then 12 paid spins, then out of credits gives amount 12 with
				// weight 1.
				trackWeighted("Plays From Bonus to OOC", 1, _playsSinceBonusCollect, 0, true);
				_playsSinceBonusCollect = -1;
			}
			if (_playsSincePurchase != -1 && _lastPurchaseQuantity != string.Empty)
			{
				// The purchase value becomes part of the name, so each purchase size gets its own
				// aggregate, for example Plays From Purchase 5000 to OOC.
				trackWeighted("Plays From Purchase " + _lastPurchaseQuantity + " to OOC", 1, _playsSincePurchase, 0, true);
				_playsSincePurchase = -1;
				_lastPurchaseQuantity = string.Empty;
			}
		}

		add(eventName, propertyValue);
	}

	/// <summary>
	/// Adds the specified eventName and delta. The local data store is saved and a sync to the backend is called.
	/// </summary>
	/// <param name='eventName'>
	/// event name
	/// </param>
	/// <param name='delta'>
	/// amount
	/// </param>
	private void add(string eventName, string delta)
	{
		decimal sum = decimal.Parse(delta, NumberStyles.Currency);

		if (tracking.ContainsKey(eventName))
		{
			// Values loaded from disk may not be decimal objects, so the value is read back
			// through its string form.
			decimal currentValue = decimal.Parse(tracking[eventName].ToString(), NumberStyles.Currency);

			tracking[eventName] = currentValue + sum;
		}
		else
		{
			tracking.Add(eventName, sum);
		}

		dataStoring.SaveData(tracking, fileName);

		count++;

		sync();
	}

	/// <summary>
	/// Created on the first weighted event, kept only in memory, and handed to the payload by sync,
	/// which then drops it (a failed post folds it back in).
	/// </summary>
	Dictionary<string,Dictionary<string,object>> weightedEvents;
	Dictionary<string,Dictionary<string,object>> sentWeightedEvents;
	/// <summary>
	/// Tracks the weighted properties
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="weight">Weight.</param>
	/// <param name="amount">Amount.</param>
	/// <param name="d_amount">Decimal amount.</param>
	/// <param name="useAmount">If set to <c>true</c> tracks the given amount.</param>
	/// <param name="useFAmount">If set to <c>true</c> tracks the given decimal amount.</param>
	private void trackWeighted(string name, int weight, int amount = 0, decimal d_amount = default(decimal), bool useAmount = false, bool useFAmount = false)
	{
		if (useAmount) Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + amount + " amount, " + weight + " weight");
		if (useFAmount) Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + d_amount + " f_amount, " + weight + " weight");

		if (weightedEvents == null)
		{
			weightedEvents = new Dictionary<string, Dictionary<string, object>>();
		}

		Dictionary<string,object> _event;
		if (weightedEvents.ContainsKey(name))
		{
			_event = weightedEvents[name];
			_event["weight"] = (int)_event["weight"] + weight;
			if (useAmount) _event["amount"] = (int)_event["amount"] + amount;
			if (useFAmount) _event["f_amount"] = (decimal)_event["f_amount"] + d_amount;
		}
		else
		{
			_event = new Dictionary<string, object>();
			_event.Add("weight", weight);
			if (useAmount) _event.Add("amount", amount);
			if (useFAmount) _event.Add("f_amount", d_amount);
		}

		weightedEvents.Remove(name);
		weightedEvents.Add(name, _event);
	}

	/// <summary>
	/// Gets the locally stored data tracked
	/// </summary>
	/// <returns>
	/// The local events.
	/// </returns>
	private IDictionary<string, object> getLocalEvents()
	{
		var localData = (Dictionary<string, object>)dataStoring.LoadData(fileName, null);

		if (localData == null)

		{

			localData = new Dictionary<string, object>();

		}

		return localData;
	}

	/// <summary>
	/// Gets the last time this data was synched with the backend
	/// </summary>
	/// <returns>
	/// The last update.
	/// </returns>
	private DateTime getLastUpdate()
	{
		DateTime oDate = DateTime.UtcNow;

		string storedDate = PlayerPrefs.GetString("CurrencyTrackerLastUpdate", string.Empty);

		if (storedDate == string.Empty)
		{
			// The first run stores the current time, so the first post waits the full interval.
			PlayerPrefs.SetString("CurrencyTrackerLastUpdate", oDate.ToString());
			return oDate;
		}

		oDate = DateTime.Parse(storedDate);

		return oDate;
	}

	/// <summary>
	/// Gets the previouslay stored economy version.
	/// </summary>
	/// <returns>
	/// The economy version.
	/// </returns>
	private string getLastEconomyVersion()
	{
		return PlayerPrefs.GetString("CurrencyTrackerLastEconomyVersion", string.Empty);
	}

	/// <summary>
	/// Stores the economy version.
	/// </summary>
	private void saveEconomyVersion()
	{
		PlayerPrefs.SetString("CurrencyTrackerLastEconomyVersion", ECONOMY_VERSION);
		lastEconomyVersion = ECONOMY_VERSION;
	}

	#region Payment

	/// <summary>
	/// Not used.
	/// </summary>
	/// <param name='amount'>
	/// Amount.
	/// </param>
	/// <param name='options'>
	/// Options.
	/// </param>
	public override void trackCharge(string amount, Dictionary<string, object> options)
	{
		//not used...
	}
	#endregion

	/// <summary>
	/// Sync this instance local data with the backend.
	/// </summary>
	private void sync()
	{
		// if still synching do nothing
		if (synching)
		{
			return;
		}

		// if nothing to report do nothing
		if (count <= 0)
		{
			return;
		}

		// if there is no connection do nothing
		if (!App.ApiRequester.Reachable())
		{
			return;
		}

		// if data was synched not long ago do nothing
		TimeSpan diff = DateTime.UtcNow - lastUpdate;
		// Example: a last update 4 minutes ago gives 1 and posting proceeds; exactly 3 minutes
		// gives 0 and the method returns.
		double minutesSinceLastUpdate = diff.TotalMinutes - minutesToUpdate;

		if (minutesSinceLastUpdate <= 0)
		{
			return;
		}

		// lock synching
		synching = true;

		// synching stays set until onRequestResponse runs; until then every add still saves
		// locally but posts nothing.
		var options = new Dictionary<string, object>();

		options.Add("user_public_id", App.Player.id);
		sentTracking = new Dictionary<string, object>(tracking);
		options.Add("data", sentTracking);
		options.Add("bucket", App.Player.playerBucket);
		if (ECONOMY_VERSION != "0.0") options.Add("economy", ECONOMY_VERSION);
		options.Add("purchaser", FeatureLocker.PlayerIsPurchaser);
		sentWeightedEvents = weightedEvents;
		if (weightedEvents != null)
		{
			options.Add("weighted_data", weightedEvents);
			// Dropped right after being put in the payload, so the next weighted event starts
			// fresh aggregates; a failed post puts them back.
			weightedEvents = null;
		}
		App.ApiRequester.DoPost("/api/events", options, onRequestResponse, 10, false, false);
	}

	/// <summary>
	/// Called when the request backend to sync finished: success or not
	/// </summary>
	/// <param name='method'>
	/// Method.
	/// </param>
	/// <param name='response'>
	/// Response.
	/// </param>
	private void onRequestResponse(string method, Dictionary<string, object> response)
	{
		// unlock synching
		synching = false;

		// a failed post (no answer) keeps the sums and aggregates for the next sync
		if (response == null)
		{
			sentTracking = null;
			if (sentWeightedEvents != null)
			{
				foreach (KeyValuePair<string, Dictionary<string, object>> sent in sentWeightedEvents)
				{
					trackWeighted(sent.Key, (int)sent.Value["weight"], sent.Value.ContainsKey("amount") ? (int)sent.Value["amount"] : 0, sent.Value.ContainsKey("f_amount") ? (decimal)sent.Value["f_amount"] : 0m, sent.Value.ContainsKey("amount"), sent.Value.ContainsKey("f_amount"));
				}
			}
			return;
		}

		// reset control variables
		cleanup();
	}

	/// <summary>
	/// Reset the control variables : count, lastUpdate and local data
	/// </summary>
	private void cleanup()
	{
		count = 0;
		lastUpdate = DateTime.UtcNow;
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", lastUpdate.ToString());
		if (sentTracking != null)
		{
			foreach (KeyValuePair<string, object> sent in sentTracking)
			{
				if (!tracking.ContainsKey(sent.Key)) continue;
				if (ReferenceEquals(tracking[sent.Key], sent.Value))
				{
					tracking.Remove(sent.Key);
				}
				else
				{
					tracking[sent.Key] = decimal.Parse(tracking[sent.Key].ToString(), NumberStyles.Currency) - decimal.Parse(sent.Value.ToString(), NumberStyles.Currency);
				}
			}
			sentTracking = null;
		}
		try {
			// A failed save is only logged; the in-memory map already holds only the unsent sums.
			dataStoring.SaveData(tracking, fileName);
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}
}
