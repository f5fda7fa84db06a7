/*
 * Measures how long loads take: StartTimer notes the time under a name, StopTimer tells how long
 * it has been (on the game's clock). log asks for the result to be written to the log.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadTimer : MonoSingletonSelfGenerating<LoadTimer>
{
	private Dictionary<string, float> started = new Dictionary<string, float>();
	private HashSet<string> logged = new HashSet<string>();

	public void StartTimer(string timerName, bool log = false)
	{
		started[timerName] = Time.realtimeSinceStartup;
		if (log)
		{
			logged.Add(timerName);
		}
		else
		{
			logged.Remove(timerName);
		}
	}

	public float StopTimer(string timerName)
	{
		float start;
		if (!started.TryGetValue(timerName, out start))
		{
			return 0f;
		}
		started.Remove(timerName);
		float elapsed = Time.realtimeSinceStartup - start;
		if (logged.Remove(timerName))
		{
			Debug.Log("LoadTimer: " + timerName + " took " + elapsed.ToString("0.000") + " s");
		}
		return elapsed;
	}
}
