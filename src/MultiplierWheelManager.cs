/*
 * Holds static callbacks that one feature binds, so the multiplier wheel window can fetch its
 * name, win text and starting multiplier and can report close and spin events back. Binding is
 * skipped below minLevelValue, and a second bind overwrites the first with an error log. The scene
 * instance adds onShowMultiplierWheel to ShowMultiplierWheel in Awake. Invoking that action opens
 * the wheel window, either queued or activated directly. OnDestroy detaches the handler and drops
 * any binding.
 */
using System;
using System.Collections;
using UnityEngine;

public class MultiplierWheelManager : MonoBehaviour
{
	public static Action ShowMultiplierWheel = delegate()
	{
	};

	public static int minLevelValue = 5;

	private static MultiplierWheelManager instance = null;

	private static MultiplierWheelCallbackInterface boundFeatureCallbacks = null;

	public bool queueTheWindow = true;

	private decimal lastMultiplierValue = 1m;

	/// <summary>
	/// Falls back to 1 when no manager instance exists, matching the floor applied when a spin
	/// records its value.
	/// </summary>
	public static decimal LastMultiplierValue
	{
		get
		{
			return (!(instance == null)) ? instance.lastMultiplierValue : 1m;
		}
	}

	public static void BindToFeature(Func<string> getLocalizedFeatureName, Func<string> getLocalizedFeatureWin, Func<decimal> getInitialMultiplierAmount, Action<Hashtable> handleMultiplierClosed = null, Action<Hashtable> handleMultiplierSpun = null, Func<bool> showCollectionDisplay = null)
	{
		BindToFeature(new MultiplierWheelCallbackInterface
		{
			GetLocalizedFeatureName = getLocalizedFeatureName,
			GetLocalizedFeatureWin = getLocalizedFeatureWin,
			GetInitialMultiplierAmount = getInitialMultiplierAmount,
			HandleMultiplierClosed = handleMultiplierClosed,
			HandleMultiplierSpun = handleMultiplierSpun,
			ShowCollectionDisplay = showCollectionDisplay
		});
	}

	/// <summary>
	/// Players below minLevelValue get no binding at all, so the getters below return their
	/// fallbacks for them.
	/// </summary>
	private static void BindToFeature(MultiplierWheelCallbackInterface callbacks)
	{
		if (App.Player.level < minLevelValue)
		{
			return;
		}
		if (boundFeatureCallbacks != null)
		{
			Debug.LogError("WARNING: Feature is attempting to bind to MultiplierWheelManager, but something is already bound. Overwriting previous binding. Is this desired?");
		}
		boundFeatureCallbacks = callbacks;
	}

	public static void UnbindToFeature(Func<string> getLocalizedFeatureName, Func<string> getLocalizedFeatureWin, Func<decimal> getInitialMultiplierAmount, Action<Hashtable> handleMultiplierClosed = null, Action<Hashtable> handleMultiplierSpun = null, Func<bool> showCollectionDisplay = null)
	{
		if (boundFeatureCallbacks == null)
		{
			return;
		}
		// Only the initial-amount delegate is compared, and delegate equality needs the same
		// method and target, so callers must pass the method they bound with; the other arguments
		// are ignored.
		if (boundFeatureCallbacks.GetInitialMultiplierAmount == getInitialMultiplierAmount)
		{
			boundFeatureCallbacks.Clear();
			boundFeatureCallbacks = null;
		}
	}

	public static string GetBoundFeatureName()
	{
		if (boundFeatureCallbacks == null || boundFeatureCallbacks.GetLocalizedFeatureName == null)
		{
			return "BAD FEATURE NAME";
		}
		return boundFeatureCallbacks.GetLocalizedFeatureName();
	}

	public static string GetBoundFeatureWin()
	{
		if (boundFeatureCallbacks == null || boundFeatureCallbacks.GetLocalizedFeatureWin == null)
		{
			return "BAD FEATURE WIN";
		}
		return boundFeatureCallbacks.GetLocalizedFeatureWin();
	}

	public static decimal GetBoundFeatureInitialAmount()
	{
		if (boundFeatureCallbacks == null || boundFeatureCallbacks.GetInitialMultiplierAmount == null)
		{
			// Returned whenever no feature or initial-amount callback is bound.
			return new decimal(-768);
		}
		return boundFeatureCallbacks.GetInitialMultiplierAmount();
	}

	public static void BoundFeatureHandleMultiplierClosed(Hashtable data = null)
	{
		if (boundFeatureCallbacks == null || boundFeatureCallbacks.HandleMultiplierClosed == null)
		{
			return;
		}
		boundFeatureCallbacks.HandleMultiplierClosed(data);
	}

	public static void BoundFeatureHandleMultiplierSpun(Hashtable data = null)
	{
		if (boundFeatureCallbacks == null || boundFeatureCallbacks.HandleMultiplierSpun == null)
		{
			return;
		}
		if (data != null && data.ContainsKey("multiplier"))
		{
			// Records the spun value floored at 1, so 0.5 is stored as 1. The Hashtable entry must
			// be a boxed decimal for this cast to succeed. Nothing is recorded when no spun
			// handler is bound, because of the early return above.
			instance.lastMultiplierValue = Math.Max((decimal)data["multiplier"], 1m);
		}
		boundFeatureCallbacks.HandleMultiplierSpun(data);
	}

	public static bool ShowCollectionDisplay()
	{
		if (boundFeatureCallbacks == null || boundFeatureCallbacks.ShowCollectionDisplay == null)
		{
			return false;
		}
		return boundFeatureCallbacks.ShowCollectionDisplay();
	}

	private void Awake()
	{
		instance = this;
		// The static action starts as an empty delegate, so invoking it before any manager wakes
		// does nothing.
		ShowMultiplierWheel = (Action)Delegate.Combine(ShowMultiplierWheel, new Action(onShowMultiplierWheel));
	}

	private void OnDestroy()
	{
		// Removal works with a fresh delegate because delegates compare by method and target.
		ShowMultiplierWheel = (Action)Delegate.Remove(ShowMultiplierWheel, new Action(onShowMultiplierWheel));
		if (boundFeatureCallbacks != null)
		{
			boundFeatureCallbacks.Clear();
		}
		boundFeatureCallbacks = null;
	}

	private void onShowMultiplierWheel()
	{
		if (App.Player.level < minLevelValue)
		{
			return;
		}
		if (boundFeatureCallbacks == null)
		{
			Debug.LogError("You seem to want to show the Multiplier Wheel without providing any feature callbacks. You should probably provide some callbacks.");
		}
		// In queued mode the popup manager is asked to enable the window; otherwise the window's
		// existing object is activated immediately.
		if (queueTheWindow)
		{
			ConnectionlessPopupManager.EnableWindow<MultiplierWheelWindow>(90, true);
		}
		else
		{
			NGUITools.SetActive(ConnectionlessPopupManager.GetWindow<MultiplierWheelWindow>().gameObject, true);
		}
	}
}
