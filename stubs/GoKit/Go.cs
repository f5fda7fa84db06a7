// Stand-in for GoKit's Go: keeps the running tweens and advances them every frame from a hidden object made on demand.
using UnityEngine;
using System.Collections.Generic;

public class Go : MonoBehaviour
{
	private static Go instance;
	private static List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target)
	{
		foreach (AbstractGoTween tween in tweens.ToArray())
		{
			tween.destroyTweensWithTarget(target);
		}
	}

	internal static void addTween(AbstractGoTween tween)
	{
		if (instance == null)
		{
			// None yet, or the old one went with its world (EngineHost.Host.Reset): start afresh.
			tweens.Clear();
			GameObject go = new GameObject("GoKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		if (!tweens.Contains(tween))
		{
			tweens.Add(tween);
		}
	}

	internal static void removeTween(AbstractGoTween tween)
	{
		tweens.Remove(tween);
	}

	private void Update()
	{
		if (instance != this)
		{
			return;
		}
		foreach (AbstractGoTween tween in tweens.ToArray())
		{
			if (tween.state == GoTweenState.Running && tweens.Contains(tween))
			{
				tween.update(Time.deltaTime);
			}
			if (tween.state == GoTweenState.Destroyed || (tween.state == GoTweenState.Complete && tween.autoRemoveOnComplete))
			{
				tweens.Remove(tween);
			}
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
			tweens.Clear();
		}
	}
}
