/*
 * Runs queued GameTasks one after another, all on the main thread. Execute wraps a function in a
 * GameTask and enqueues it. Update dequeues at most one task per frame, and only once the current
 * task is finished. Run starts a coroutine that waits one frame and then invokes the task. The
 * current task's State is the only signal that lets the next task start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameThreadingHandler : MonoSingletonSelfGenerating<GameThreadingHandler>
{
	private bool debug = true;
	private Queue<GameTask> pendingTasks;
	private GameTask currentTask;
	
	private string TAG;
	/// <summary>
	/// True only while Execute enqueues; ReadyToRun refuses to dequeue while it is set.
	/// </summary>
	private bool queuing;
	
	
	/// <summary>
	/// Gets the current task. If this is waiting to run then its StateHandler will be GameTask.StateHandler.Idle
	/// </summary>
	/// <value>
	/// The task.
	/// </value>
	public GameTask Task
	{
		get{return currentTask;}
	}
	
	/// <summary>
	/// Sets a value indicating whether this <see cref="GameThreadingHandler"/> is debbuging, i.e prints logs to the console.
	/// </summary>
	/// <value>
	/// <c>true</c> if debugging; otherwise, <c>false</c>.
	/// </value>
	public bool Debugging
	{
		set {debug = value;}	
	}
	
	/// <summary>
	/// Queue a function to execution. This is an asynchronous function meaning you cannot actually control when it gets executed(unless that's the only function on the queue)
	/// </summary>
	/// <param name='function'>
	/// Function: function to execute
	/// </param>
	/// <param name='paramters'>
	/// Paramters: The paramters to your given function
	/// </param>
	public void Execute(Action<object[]> function, params object[] parameters)
	{
		Execute(function, null, null, parameters);
	}
	
	/// <summary>
	/// Queue a function to execution. This is an asynchronous function meaning you cannot actually control when it gets executed(unless that's the only function on the queue)
	/// </summary>
	/// <param name='function'>
	/// Function: function to execute
	/// </param>
	/// <param name='successEvent'>
	/// Success event : extra function to go with your first function if it doesnt cause an exception, cause its easier than making another function call in the function to execute
	/// </param>
	/// <param name='failedEvent'>
	/// Failed event : if your function ends up causing an exception it will be sent here as Exception type.
	/// </param>
	/// <param name='parameters'>
	/// Paramters: paramters to the function to execute
	/// </param>
	public void Execute(Action<object[]> function, Action successEvent, Action<Exception> failedEvent, params object[] parameters)
	{
		// Calls made before Awake creates the queue are dropped silently, as are null functions.
		if(function == null || pendingTasks == null)
			return;
		
		queuing = true;
		GameTask task = GameTask.getInstance(function, successEvent, failedEvent, parameters);
		
		if(debug)
		{
			Debug.Log(TAG + " Adding function " + task.ToString() + " to queue for execution");
			// GameTask already starts with debug on, so this only repeats that setting.
			task.Debugging = true;
		}
		
		pendingTasks.Enqueue(task);
		queuing = false;
	}
	
	private void Awake()
	{
		pendingTasks = new Queue<GameTask>();
		debug = true;
		TAG = "GB: [GameThreadingHandler]";
		
		if(debug)
		{
			Debug.Log(TAG + " Awake");
		}
	}
	
	private void Update()
	{
		if (ReadyToRun())
		{
			Run( pendingTasks.Dequeue() );
		}		
	}
	
	private IEnumerator Coroutine()
	{
		// Waiting one frame means the task never runs inside the Update that dequeued it.
		yield return null;
		currentTask.Invoke();
		
		if(debug)
		{
			Debug.Log(TAG + " Finished running coroutine for task " + currentTask.ToString());
		}
	}
	
	private void Run(GameTask task)
	{
		if(debug)
		{
			Debug.Log(TAG + " Running coroutine for task " + task.ToString());
		}
		// currentTask is set now but stays Idle until Invoke runs, and that Idle state blocks
		// ReadyToRun during the one-frame gap.
		currentTask = task;
		StartCoroutine(Coroutine());
	}
	
	private bool ReadyToRun()
	{
		// Ready only when tasks are waiting, no task is in progress (none yet, or the last one is
		// Finished) and Execute is not mid-enqueue. An Idle or Running current task blocks.
		return (null != pendingTasks 
				&& 0 != pendingTasks.Count && ( currentTask == null || currentTask.State == GameTask.StateHandler.Finished) 
				&& !queuing) ? true : false;
	}
}
