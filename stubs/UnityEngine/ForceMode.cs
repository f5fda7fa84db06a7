// Stand-in for Unity's UnityEngine.ForceMode: how a force is applied (the value the game uses).
namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse = 1
	}
}
