// Stand-in for Unity's UnityEngine.GUIStyleState: keeps what is set on it (nothing is drawn).
using System;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}
}
