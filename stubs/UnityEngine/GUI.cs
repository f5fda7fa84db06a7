// Stand-in for Unity's UnityEngine.GUI (IMGUI): keeps its colour and skin; draws nothing.
using System;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin;

		public static void Box(Rect position, string text)
		{
		}

		public static void Label(Rect position, string text)
		{
		}
	}
}
