// Stand-in for GoKit's GoTweenConfig: what a tween moves, its delay, ease, iterations and callbacks.
using UnityEngine;
using System;
using System.Collections.Generic;

public class GoTweenConfig
{
	/// <summary>
	/// Nothing in this stub reads loopType, so each iteration always starts again from the
	/// beginning.
	/// </summary>
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;

	internal List<GoTweenProperty> properties = new List<GoTweenProperty>();
	internal float delay;
	internal int iterations = 1;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal Action<AbstractGoTween> onBeginHandler;
	internal Action<AbstractGoTween> onUpdateHandler;
	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		return Add(GoTweenProperty.Kind.LocalPosition, null, endValue, isRelative);
	}

	public GoTweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false)
	{
		return Add(GoTweenProperty.Kind.LocalEulerAngles, null, endValue, isRelative);
	}

	public GoTweenConfig localRotation(Quaternion endValue, bool isRelative = false)
	{
		return Add(GoTweenProperty.Kind.LocalRotation, null, endValue, isRelative);
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return Add(GoTweenProperty.Kind.Scale, null, endValue, isRelative);
	}

	/// <summary>
	/// This stub ignores lookAtType and lookTarget. GoKit can turn the target to face along the
	/// path.
	/// </summary>
	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null)
	{
		Add(GoTweenProperty.Kind.PositionPath, null, null, isRelative);
		properties[properties.Count - 1].path = path;
		return this;
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		// This stub ignores shakeType and always shakes the position. GoKit can also shake scale
		// or rotation.
		Add(GoTweenProperty.Kind.Shake, null, shakeMagnitude, false);
		properties[properties.Count - 1].frameMod = Math.Max(1, frameMod);
		properties[properties.Count - 1].useLocalProperties = useLocalProperties;
		return this;
	}

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		return Add(GoTweenProperty.Kind.FloatProp, propertyName, endValue, isRelative);
	}

	public GoTweenConfig intProp(string propertyName, int endValue, bool isRelative = false)
	{
		return Add(GoTweenProperty.Kind.IntProp, propertyName, endValue, isRelative);
	}

	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		return Add(GoTweenProperty.Kind.ColorProp, propertyName, endValue, isRelative);
	}

	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	// -1 repeats for ever.
	public GoTweenConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}

	public GoTweenConfig onBegin(Action<AbstractGoTween> onBegin)
	{
		onBeginHandler = onBegin;
		return this;
	}

	public GoTweenConfig onUpdate(Action<AbstractGoTween> onUpdate)
	{
		onUpdateHandler = onUpdate;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}

	private GoTweenConfig Add(GoTweenProperty.Kind kind, string name, object endValue, bool isRelative)
	{
		GoTweenProperty property = new GoTweenProperty();
		property.kind = kind;
		property.name = name;
		property.endValue = endValue;
		property.isRelative = isRelative;
		properties.Add(property);
		return this;
	}
}
