// Stand-in for Unity's UnityEngine.TextAnchor: where text sits in its box (the values the game uses).
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperCenter = 1,
		MiddleLeft = 3,
		MiddleRight = 5,
		LowerRight = 8
	}
}
