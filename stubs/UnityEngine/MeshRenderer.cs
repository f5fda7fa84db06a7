// Stand-in for Unity's UnityEngine.MeshRenderer: a Renderer that draws nothing.
using System;

namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
