/*
 * Runs callbacks one at a time, in the order Async receives them, each after its own delay in
 * seconds. Async schedules a callback at once if nothing is pending and queues it otherwise.
 * CallAction runs the callback, logs any exception, then passes the next queued entry back to
 * Async, so the delays add up one after another.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 'Blocking queue' is a simple sequential queue that processes all actions given in the 
/// order they are given. Each action is called after the previous action has a chance to 
/// complete (when it calls Async).
/// </summary>
public class BlockingQueue : MonoSingletonSelfGenerating<BlockingQueue> {
	private bool executing;
	private Queue< Dictionary<string, object> > callbacks = new Queue< Dictionary<string, object> >();
	private Action current;
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Enqueues the specified callback, to be executed in order relative to all other calls to Async.
	/// </summary>
	/// <param name="callback">the method to call.</param>
	/// <param name="when">The delay before calling this method.</param>
	public void Async(Action callback, float when = 1f)
	{
		if(executing)
		{
			callbacks.Enqueue(new Dictionary<string, object>
			{
				{"callback", callback},
				{"when", when}
			});
			return;
		}
		executing = true;
		current = callback;
		Invoke("CallAction", when);
	}
	
	private void CallAction()
	{
		try
		{
			if(current != null)
			{
				current();
			}
		}
		catch(Exception ex)
		{
			Debug.LogException(ex);
		}
		// executing is cleared before the dequeue so the Async call below schedules the next entry
		// instead of queuing it again. An Async call made inside the callback still queues, since
		// executing is true at that point.
		executing = false;

		if(callbacks.Count > 0)
		{
			var data = callbacks.Dequeue();
			Async(data["callback"] as Action, (float)data["when"]);
		}
	}
}
