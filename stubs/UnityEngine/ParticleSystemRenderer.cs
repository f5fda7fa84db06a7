// Stand-in for Unity's UnityEngine.ParticleSystemRenderer: keeps its mode and mesh; draws nothing.
using System;

namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
		public Mesh mesh;
	}
}
