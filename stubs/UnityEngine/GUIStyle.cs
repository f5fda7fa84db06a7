// Stand-in for Unity's UnityEngine.GUIStyle: keeps what is set on it (nothing is drawn).
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
	}
}
