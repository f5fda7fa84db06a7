// Stand-in for GoKit's GoTween: moves its target's properties over the simulated clock (Time.deltaTime), with delay, iterations and callbacks.
using UnityEngine;
using System;
using System.Collections.Generic;

public class GoTween : AbstractGoTween
{
	private object target;
	private float duration;
	private float delay;
	private int iterations;
	private GoEaseType easeType;
	private List<GoTweenProperty> properties = new List<GoTweenProperty>();
	private Action<AbstractGoTween> onBeginHandler;
	private Action<AbstractGoTween> onUpdateHandler;
	private float delayElapsed;
	private float elapsed;
	private bool begun;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		delay = config.delay;
		iterations = config.iterations;
		easeType = config.easeType;
		onBeginHandler = config.onBeginHandler;
		onUpdateHandler = config.onUpdateHandler;
		onCompleteHandler = config.onCompleteHandler;
		foreach (GoTweenProperty property in config.properties)
		{
			properties.Add(property.Copy());
		}
	}

	internal override float update(float deltaTime)
	{
		UnityEngine.Object unityTarget = target as UnityEngine.Object;
		if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
		{
			// The target was destroyed: the tween goes with it.
			destroy();
			return 0f;
		}
		if (!begun)
		{
			delayElapsed += deltaTime;
			if (delayElapsed < delay)
			{
				return -1f;
			}
			deltaTime = delayElapsed - delay;
			begun = true;
			foreach (GoTweenProperty property in properties)
			{
				property.Prepare(target);
			}
			if (onBeginHandler != null)
			{
				onBeginHandler(this);
			}
			if (state != GoTweenState.Running)
			{
				return -1f;
			}
		}
		elapsed += deltaTime;
		if (iterations > 0 && elapsed >= duration * iterations)
		{
			Apply(1f);
			if (onUpdateHandler != null)
			{
				onUpdateHandler(this);
			}
			if (state != GoTweenState.Running)
			{
				return -1f;
			}
			Finish();
			return elapsed - duration * iterations;
		}
		Apply(duration > 0f ? (elapsed % duration) / duration : 1f);
		if (onUpdateHandler != null)
		{
			onUpdateHandler(this);
		}
		return -1f;
	}

	internal override void reset()
	{
		elapsed = 0f;
		if (begun)
		{
			Apply(0f);
		}
	}

	internal override bool destroyTweensWithTarget(object target)
	{
		if (ReferenceEquals(this.target, target))
		{
			destroy();
			return true;
		}
		return false;
	}

	private void Apply(float t)
	{
		float eased = Ease(easeType, t);
		foreach (GoTweenProperty property in properties)
		{
			property.Apply(eased, t);
		}
	}

	// Every ease is linear except the punches, which swing towards the end value and come back to the start.
	private static float Ease(GoEaseType easeType, float t)
	{
		// GoKit gives each named ease its own curve (quadratic, cubic, back and so on). In this
		// stub every ease except the three punches falls to the linear default.
		switch (easeType)
		{
		case GoEaseType.Punch:
		case GoEaseType.ElasticPunch:
		case GoEaseType.PunchChaotic:
			if (t <= 0f || t >= 1f)
			{
				return 0f;
			}
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * (2f * Mathf.PI) / 0.3f);
		default:
			return t;
		}
	}
}
