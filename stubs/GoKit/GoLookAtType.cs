// Stand-in for GoKit's GoLookAtType: accepted, no rotation is applied along a path.
public enum GoLookAtType
{
	None,
	Forward
}
