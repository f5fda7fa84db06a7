// Stand-in for Unity's UnityEngine.Shader: a named shader; draws nothing.
using System;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}
}
