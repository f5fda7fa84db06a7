// Stand-in for Unity's UnityEngine.KeyCode: the keys the game reads.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha9 = 57,
		B = 98,
		E = 101,
		J = 106,
		K = 107,
		M = 109,
		U = 117,
		V = 118,
		W = 119,
		RightShift = 303,
		LeftShift = 304
	}
}
