/*
 * Wraps one Action<object[]> with its argument array and optional success and failure callbacks,
 * and runs it once on demand. It tracks Idle, Running and Finished so that a queue can poll when
 * to start the next task. Invoke times the call and logs it while debug is on, which the
 * constructor sets by default. An exception from the task is logged and handed to the failure
 * callback instead of being thrown.
 */
using System;
using UnityEngine;

public class GameTask 
{
	public enum StateHandler
	{
		Idle,
		Running,
		Finished,	
	}
	
	
	private StateHandler state;
	
	private Action successEvent;
	private Action<Exception> failedEvent;
	private Action<object[]> task;
	
	private object[] parameters;
	
	private bool debug;
	private string TAG;
	
	/// <summary>
	/// Private, so instances come only from getInstance.
	/// </summary>
	private GameTask(Action<object[]> task, Action successEvent, Action<Exception> failedEvent, object[] parameters)
	{
		this.task = task;
		this.successEvent = successEvent;
		this.failedEvent = failedEvent;
		
		this.parameters = parameters;
		this.state = StateHandler.Idle;
		
		debug = true;
		TAG = "GB: [GameTask]";
	}
	
	/// <summary>
	/// Gets the state. <see cref="GameTask.StateHandler"/>
	/// </summary>
	/// <value>
	/// The state.
	/// </value>
	public StateHandler State 
	{
		get { return state;}
	}
	
	/// <summary>
	/// Sets a value indicating whether this instance should be debuging.
	/// </summary>
	/// <value>
	/// <c>true</c> if debugging; otherwise, <c>false</c>.
	/// </value>
	public bool Debugging
	{
		set { debug = value;}
	}
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>
	/// The instance.
	/// </returns>
	/// <param name='task'>
	/// Task method you want to run.
	/// </param>
	/// <param name='parameters'>
	/// Parameters of your class method.
	/// </param>
	public static GameTask getInstance(Action<object[]> task, object[] parameters)
	{
		return getInstance(task, null, null, parameters);
	}
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>
	/// The instance.
	/// </returns>
	/// <param name='task'>
	/// Task method you want to run.
	/// </param>
	/// <param name='successEvent'>
	/// Success event method. Called if the invoke is completed without exceptions.
	/// </param>
	/// <param name='failedEvent'>
	/// Failed event method. Called if the invoke causes an exception.
	/// </param>
	/// <param name='parameters'>
	/// Parameters of your class method.
	/// </param>
	public static GameTask getInstance(Action<object[]> task, Action successEvent, Action<Exception> failedEvent, object[] parameters)
	{
		return new GameTask(task, successEvent, failedEvent, parameters);
	}
	
	/// <summary>
	/// Invoke this task instance method. Once done calls the success or failed event, if set
	/// </summary>
	public void Invoke()
	{
		// Without a task this returns with no log and no callbacks, and the state stays Idle.
		if (task == null)
			return;
		
		if (debug)
		{
			Debug.Log(TAG + " Function > " + this.ToString() + " : Invoking task.");
		}
		
		this.state = StateHandler.Running;
		
		// Wall-clock start used for the elapsed seconds written to the log.
		DateTime start = DateTime.Now;
		
		try
		{
			task(this.parameters);
		}
		catch(Exception e)
		{
			if (debug)
			{
				Debug.Log(TAG + " Function > " + this.ToString() + " : Invoke failed. Finished task in " + ((TimeSpan)(DateTime.Now - start)).TotalSeconds + " seconds.");
			}
			
			// Only the stack trace is logged. The exception is not rethrown, so the caller of
			// Invoke carries on normally.
			Debug.LogError(TAG + " Function > " + this.ToString() + " : Invoke failed. " + e.StackTrace);
			
			// Finished is set before the failure callback runs, so code inside it already sees the
			// task as done.
			this.state = StateHandler.Finished;
			
			if(failedEvent != null)
				failedEvent(e);
			return;
		}
		
		if (debug)
		{
			Debug.Log(TAG + " Function > " + this.ToString() + " : Invoke successful. Finished task in " + ((TimeSpan)(DateTime.Now - start)).TotalSeconds + " seconds.");
		}
		
		// As on failure, Finished is set before the callback. An exception thrown by successEvent
		// is not caught here and reaches the caller of Invoke.
		this.state = StateHandler.Finished;
		
		if(successEvent != null)
			successEvent();
	}
	
	public override string ToString()
	{
		// For example, a method Spin called with {5, "x"} prints "Spin( System.Int32 System.String
		// );". Only the argument types appear, never their values.
		return task.Method.Name + "( " + printParams() + ");";
	}
	
	private string printParams()
	{
		string txt = string.Empty;
		
		if(parameters == null)
			return txt;
		
		foreach(object i in parameters)
		{
			txt += (i == null ? "null" : i.GetType().ToString()) + " ";
		}
		
		return txt;
	}
}
