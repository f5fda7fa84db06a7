// Stand-in for GoKit's AbstractGoTween: state, play/pause/restart/destroy and the complete handler shared by tweens and chains.
using System;

public abstract class AbstractGoTween
{
	public bool autoRemoveOnComplete = true;

	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenState state { get; protected set; }

	public void play()
	{
		if (state == GoTweenState.Paused)
		{
			state = GoTweenState.Running;
		}
	}

	public void pause()
	{
		if (state == GoTweenState.Running)
		{
			state = GoTweenState.Paused;
		}
	}

	public virtual void destroy()
	{
		state = GoTweenState.Destroyed;
		Go.removeTween(this);
	}

	public void restart()
	{
		if (state == GoTweenState.Destroyed)
		{
			return;
		}
		reset();
		state = GoTweenState.Running;
	}

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
	}

	// Moves the tween on by deltaTime. Returns the time left over once it has completed, or -1 while it runs.
	internal abstract float update(float deltaTime);

	internal abstract void reset();

	internal abstract bool destroyTweensWithTarget(object target);

	protected void Finish()
	{
		state = GoTweenState.Complete;
		if (onCompleteHandler != null)
		{
			onCompleteHandler(this);
		}
	}
}
