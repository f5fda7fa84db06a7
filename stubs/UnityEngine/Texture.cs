// Stand-in for Unity's UnityEngine.Texture: keeps its size; holds no pixels.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}
}
