// Stand-in for GoKit's AbstractGoTweenCollection: a group of tweens run by Go, paused until play() is called.
using System.Collections.Generic;

public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	internal List<AbstractGoTween> tweens = new List<AbstractGoTween>();
	private int current;

	protected AbstractGoTweenCollection()
	{
		state = GoTweenState.Paused;
		Go.addTween(this);
	}

	// Runs the tweens one after the other; time left over by one goes to the next.
	internal override float update(float deltaTime)
	{
		while (current < tweens.Count)
		{
			AbstractGoTween tween = tweens[current];
			if (tween.state == GoTweenState.Destroyed || tween.state == GoTweenState.Complete)
			{
				current++;
				continue;
			}
			if (tween.state == GoTweenState.Paused)
			{
				return -1f;
			}
			float left = tween.update(deltaTime);
			if (state != GoTweenState.Running || tween.state == GoTweenState.Running || tween.state == GoTweenState.Paused)
			{
				// Still running, or a callback paused or destroyed this collection.
				return -1f;
			}
			deltaTime = left > 0f ? left : 0f;
			current++;
		}
		Finish();
		return deltaTime;
	}

	internal override void reset()
	{
		current = 0;
		for (int i = tweens.Count - 1; i >= 0; i--)
		{
			tweens[i].restart();
		}
	}

	public override void destroy()
	{
		base.destroy();
		foreach (AbstractGoTween tween in tweens)
		{
			tween.destroy();
		}
	}

	internal override bool destroyTweensWithTarget(object target)
	{
		foreach (AbstractGoTween tween in tweens)
		{
			tween.destroyTweensWithTarget(target);
		}
		return false;
	}
}
