// Stand-in for GoKit's GoLoopType.
public enum GoLoopType
{
	RestartFromBeginning
}
