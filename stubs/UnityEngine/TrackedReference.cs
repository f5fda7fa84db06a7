// Stand-in for Unity's UnityEngine.TrackedReference: base of AnimationState.
namespace UnityEngine
{
	public class TrackedReference
	{
	}
}
