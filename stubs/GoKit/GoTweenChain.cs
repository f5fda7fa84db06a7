// Stand-in for GoKit's GoTweenChain: tweens and pauses played one after the other.
public class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain append(AbstractGoTween tween)
	{
		Go.removeTween(tween);
		tweens.Add(tween);
		return this;
	}

	public GoTweenChain appendDelay(float delay)
	{
		tweens.Add(new GoTween(null, delay, new GoTweenConfig()));
		return this;
	}
}
