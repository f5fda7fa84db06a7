/*
 * Delivers named notifications to the components that observe them: the observer's method with
 * the notification's name is called with no argument or with the Notification; a handler that
 * returns IEnumerator is started as a coroutine on the observer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class NotificationCenter
{
	/// <summary>
	/// Created on first read of DefaultCenter and then held in this static field; nothing shown
	/// here resets it, so every caller of DefaultCenter shares one registry.
	/// </summary>
	private static NotificationCenter defaultCenter;

	/// <summary>
	/// Maps a notification name to its observers. AddObserver adds a component at most once per
	/// name. Destroyed components are only pruned when a post reaches them, and a list emptied by
	/// RemoveObserver stays in the map.
	/// </summary>
	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
			{
				defaultCenter = new NotificationCenter();
			}
			return defaultCenter;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		// A null observer or an empty name is ignored without any warning.
		if (observer == null || string.IsNullOrEmpty(name))
		{
			return;
		}
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers[name] = list;
		}
		if (!list.Contains(observer))
		{
			list.Add(observer);
		}
	}

	public void RemoveObserver(Component observer, string name)
	{
		List<Component> list;
		if (observers.TryGetValue(name, out list))
		{
			list.Remove(observer);
		}
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(new Notification(sender, name));
	}

	public void PostNotification(Component sender, string name, Hashtable data)
	{
		PostNotification(new Notification(sender, name, data));
	}

	public void PostNotification(Notification notification)
	{
		List<Component> list;
		// Posting a name that nobody observes, or an empty name, does nothing at all.
		if (string.IsNullOrEmpty(notification.name) || !observers.TryGetValue(notification.name, out list))
		{
			return;
		}
		// Observers may add or remove observers while handling the notification.
		List<Component> current = new List<Component>(list);
		// Delivery walks the snapshot. A component added during delivery first hears the next
		// post, and one removed during delivery still receives this one.
		foreach (Component observer in current)
		{
			// Unity's equality makes a destroyed component compare equal to null, so it is dropped
			// from the live list rather than invoked.
			if (observer == null)
			{
				list.Remove(observer);
				continue;
			}
			Deliver(observer, notification);
		}
	}

	private static void Deliver(Component observer, Notification notification)
	{
		// The handler is looked up by reflection on every delivery. Nothing is cached.
		MethodInfo method = FindHandler(observer.GetType(), notification.name);
		if (method == null)
		{
			Debug.LogWarning("NotificationCenter: " + observer.GetType().Name + " has no method " + notification.name);
			return;
		}
		// A one-parameter handler receives the Notification, and a parameterless one is called
		// with no arguments.
		object[] args = method.GetParameters().Length == 1 ? new object[] { notification } : new object[0];
		// An exception thrown by the handler comes out of Invoke wrapped in a
		// TargetInvocationException. It ends this post, so the remaining observers in the snapshot
		// are not reached.
		object result = method.Invoke(observer, args);
		IEnumerator routine = result as IEnumerator;
		// Calling an iterator method runs none of its body. If the observer is not an active
		// MonoBehaviour, an IEnumerator handler therefore does nothing except log the error.
		if (routine != null)
		{
			MonoBehaviour behaviour = observer as MonoBehaviour;
			if (behaviour != null && behaviour.gameObject.activeInHierarchy)
			{
				behaviour.StartCoroutine(routine);
			}
			else
			{
				Debug.LogError("NotificationCenter: coroutine " + notification.name + " couldn't be started because " + observer.name + " is inactive");
			}
		}
	}

	private static MethodInfo FindHandler(Type type, string name)
	{
		// With DeclaredOnly, each class on the chain is searched on its own. This lets the loop
		// below find private handlers declared in base classes.
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		MethodInfo withoutArgument = null;
		// Searches from the most derived class upward and stops at the first class that has a
		// match. Example: if Derived declares Foo() and Base declares Foo(Notification), Derived's
		// Foo() is chosen.
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo method in t.GetMethods(flags))
			{
				if (method.Name != name)
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				// IsAssignableFrom also accepts a parameter typed object. In the same class, such
				// a handler wins over a parameterless overload.
				if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(Notification)))
				{
					return method;
				}
				if (parameters.Length == 0 && withoutArgument == null)
				{
					withoutArgument = method;
				}
			}
			if (withoutArgument != null)
			{
				return withoutArgument;
			}
		}
		return null;
	}
}
