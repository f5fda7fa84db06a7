// Stand-in for GoKit's GoShakeType.
public enum GoShakeType
{
	Position = 1
}
