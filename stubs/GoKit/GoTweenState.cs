// Stand-in for GoKit's GoTweenState.
public enum GoTweenState
{
	Running,
	Paused,
	Complete,
	Destroyed
}
