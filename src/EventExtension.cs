/*
 * Events between objects. A listener subscribes to an event name on a dispatcher (a GameObject, or
 * a component standing for its GameObject) or globally; DispatchEvent / DispatchGlobalEvent call
 * the subscribed callbacks, higher priority first, with an EventObject that names the dispatcher
 * and the event. Listeners that have been destroyed are dropped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.EpixCode.Util.Events.EpixEvents;

/// <summary>
/// Subscriptions are only added, removed and dispatched in the order these methods are called, and
/// a destroyed listener or dispatcher is dropped only when an event it is subscribed to is
/// dispatched.
/// </summary>
public static class EventExtension
{
	/// <summary>
	/// One registration, with a null dispatcher for a global listener. The callback field keeps the
	/// delegate as handed in, for matching on removal. The invoke field is what Dispatch calls; for
	/// the generic overloads it is a wrapper that casts to T.
	/// </summary>
	private class Subscription
	{
		public object listener;
		public string eventName;
		public object dispatcher;
		public Delegate callback;
		public Action<EventObject> invoke;
		public int priority;
	}

	/// <summary>
	/// A single static list shared by every listener and dispatcher, kept in descending priority
	/// order so Dispatch can walk it front to back.
	/// </summary>
	private static List<Subscription> subscriptions = new List<Subscription>();

	public static void AddEventListener(this object listener, string eventName, object dispatcher, Action<EventObject> callback, int priority = 0)
	{
		Add(listener, eventName, DispatcherOf(dispatcher), callback, callback, priority);
	}

	public static void AddEventListener<T>(this object listener, string eventName, object dispatcher, Action<T> callback, int priority = 0) where T : global::IEventObject
	{
		// A new wrapper lambda is built on each call, but matching uses the callback field, so
		// removing the same Action<T> still finds it. An EventObject that is not a T throws
		// InvalidCastException when dispatched.
		Add(listener, eventName, DispatcherOf(dispatcher), callback, e => callback((T)(object)e), priority);
	}

	public static void RemoveEventListener(this object listener, string eventName, object dispatcher, Action<EventObject> callback)
	{
		Remove(listener, eventName, DispatcherOf(dispatcher), callback);
	}

	public static void RemoveEventListener<T>(this object listener, string eventName, object dispatcher, Action<T> callback) where T : global::IEventObject
	{
		Remove(listener, eventName, DispatcherOf(dispatcher), callback);
	}

	public static void AddGlobalEventListener(this object listener, string eventName, Action<EventObject> callback, int priority = 0)
	{
		// The null dispatcher is what makes this global: only DispatchGlobalEvent dispatches with
		// null, and SameObject(null, someGameObject) is false.
		Add(listener, eventName, null, callback, callback, priority);
	}

	public static void AddGlobalEventListener<T>(this object listener, string eventName, Action<T> callback, int priority = 0) where T : global::IEventObject
	{
		Add(listener, eventName, null, callback, e => callback((T)(object)e), priority);
	}

	public static void RemoveGlobalEventListener(this object listener, string eventName, Action<EventObject> callback)
	{
		Remove(listener, eventName, null, callback);
	}

	public static void RemoveGlobalEventListener<T>(this object listener, string eventName, Action<T> callback) where T : global::IEventObject
	{
		Remove(listener, eventName, null, callback);
	}

	public static void DispatchEvent(this object dispatcher, string eventName)
	{
		// The dispatcher is normalised, so a component and its GameObject reach the same
		// listeners. The EventObject still carries the object that was passed in.
		Dispatch(DispatcherOf(dispatcher), eventName, new EventObject(dispatcher, eventName));
	}

	public static void DispatchGlobalEvent(this object dispatcher, string eventName)
	{
		Dispatch(null, eventName, new EventObject(dispatcher, eventName));
	}

	private static void Add(object listener, string eventName, object dispatcher, Delegate callback, Action<EventObject> invoke, int priority)
	{
		// A repeat of the same listener, event, dispatcher, method and target is ignored, so the
		// first priority stays.
		if (callback == null || Find(listener, eventName, dispatcher, callback) != null)
		{
			return;
		}
		Subscription subscription = new Subscription();
		subscription.listener = listener;
		subscription.eventName = eventName;
		subscription.dispatcher = dispatcher;
		subscription.callback = callback;
		subscription.invoke = invoke;
		subscription.priority = priority;
		// Keep higher priorities first; equal priorities in the order they were added.
		int index = subscriptions.FindIndex(s => s.priority < priority);
		// Example: with priorities [5, 5, 0], adding 5 finds index 2 and lands after both 5s.
		// Adding 10 finds index 0. Adding -1 finds nothing (-1) and is appended.
		subscriptions.Insert(index < 0 ? subscriptions.Count : index, subscription);
	}

	private static void Remove(object listener, string eventName, object dispatcher, Delegate callback)
	{
		// There is at most one match, because Add refuses duplicates.
		Subscription subscription = Find(listener, eventName, dispatcher, callback);
		if (subscription != null)
		{
			subscriptions.Remove(subscription);
		}
	}

	/// <summary>
	/// The same callback may be handed in as delegates of different types, so it is compared by
	/// method and target.
	/// </summary>
	private static Subscription Find(object listener, string eventName, object dispatcher, Delegate callback)
	{
		if (callback == null)
		{
			return null;
		}
		// Listener and dispatcher are compared by reference, and the event name by string
		// equality.
		return subscriptions.Find(s => SameObject(s.listener, listener) && s.eventName == eventName && SameObject(s.dispatcher, dispatcher)
			&& s.callback.Method == callback.Method && ReferenceEquals(s.callback.Target, callback.Target));
	}

	private static void Dispatch(object dispatcher, string eventName, EventObject eventObject)
	{
		// The iteration runs over a snapshot, so callbacks can add or remove subscriptions without
		// breaking the loop. Subscriptions added during a dispatch are not called until the next
		// one.
		foreach (Subscription subscription in subscriptions.ToArray())
		{
			if (subscription.eventName != eventName || !SameObject(subscription.dispatcher, dispatcher))
			{
				continue;
			}
			if (IsDestroyed(subscription.listener) || IsDestroyed(subscription.dispatcher))
			{
				subscriptions.Remove(subscription);
				continue;
			}
			// This skips subscriptions that an earlier callback in the same dispatch removed.
			if (subscriptions.Contains(subscription))
			{
				subscription.invoke(eventObject);
			}
		}
	}

	private static object DispatcherOf(object dispatcher)
	{
		// Any other object, including a GameObject or a plain C# object, is used as it is.
		Component component = dispatcher as Component;
		if (component != null)
		{
			return component.gameObject;
		}
		return dispatcher;
	}

	private static bool SameObject(object a, object b)
	{
		return ReferenceEquals(a, b);
	}

	private static bool IsDestroyed(object obj)
	{
		UnityEngine.Object unityObject = obj as UnityEngine.Object;
		// Unity's overloaded == reports a destroyed object as null while the reference is still
		// set. A plain C# object or a real null fails the cast, or the first test, and counts as
		// not destroyed.
		return !ReferenceEquals(unityObject, null) && unityObject == null;
	}
}
