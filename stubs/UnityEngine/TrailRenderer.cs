// Stand-in for Unity's UnityEngine.TrailRenderer: a Renderer that draws nothing.
using System;

namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
	}
}
