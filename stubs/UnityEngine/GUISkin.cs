// Stand-in for Unity's UnityEngine.GUISkin: an empty skin (nothing is drawn).
using System;

namespace UnityEngine
{
	public class GUISkin : ScriptableObject
	{
	}
}
