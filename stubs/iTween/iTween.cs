// Stand-in for iTween: ValueTo (float from/to) runs as a component on the target over the simulated clock, reporting by SendMessage as iTween does; Stop removes it.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour
{
	// Accepted; every ease runs linear.
	public enum EaseType
	{
		easeInExpo,
		easeInOutExpo
	}

	private Hashtable args;
	private float elapsed;
	private float lastRealtime = -1f;

	/// <summary>
	/// Only the float keys from, to, time and delay, plus ignoretimescale and the onupdate and
	/// oncomplete keys, are read. Real iTween also honours keys such as easetype, looptype and
	/// onstart, which this stub ignores.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.args = null;
			Destroy(tween);
		}
	}

	private void Update()
	{
		if (args == null)
		{
			return;
		}
		float realtime = Time.realtimeSinceStartup;
		bool ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		if (lastRealtime < 0f)
		{
			lastRealtime = realtime;
			if (args.ContainsKey("delay") && GetFloat("delay") > 0f)
			{
				elapsed = -GetFloat("delay");
			}
		}
		elapsed += ignoreTimeScale ? realtime - lastRealtime : Time.deltaTime;
		lastRealtime = realtime;
		if (elapsed < 0f)
		{
			return;
		}
		float time = args.ContainsKey("time") ? GetFloat("time") : 1f;
		float t = time > 0f ? Mathf.Min(elapsed / time, 1f) : 1f;
		float from = GetFloat("from");
		float to = GetFloat("to");
		Hashtable current = args;
		Send("onupdate", "onupdatetarget", from + (to - from) * t);
		if (t >= 1f && args == current)
		{
			args = null;
			Destroy(this);
			Send(current, "oncomplete", "oncompletetarget", current["oncompleteparams"]);
		}
	}

	private float GetFloat(string key)
	{
		return System.Convert.ToSingle(args[key]);
	}

	private void Send(string callbackKey, string targetKey, object value)
	{
		Send(args, callbackKey, targetKey, value);
	}

	private void Send(Hashtable args, string callbackKey, string targetKey, object value)
	{
		if (args == null || !args.ContainsKey(callbackKey))
		{
			return;
		}
		GameObject receiver = args.ContainsKey(targetKey) ? (GameObject)args[targetKey] : gameObject;
		if (value == null)
		{
			receiver.SendMessage((string)args[callbackKey], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			receiver.SendMessage((string)args[callbackKey], value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
