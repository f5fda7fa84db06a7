// Stand-in for Unity's UnityEngine.Gizmos: editor drawing; keeps its colour and draws nothing.
using System;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}
}
