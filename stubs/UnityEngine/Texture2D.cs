// Stand-in for Unity's UnityEngine.Texture2D: keeps its size; every pixel is clear (nothing is loaded).
using System;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Color GetPixel(int x, int y)
		{
			return Color.clear;
		}
	}
}
