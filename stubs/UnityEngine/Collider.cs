// Stand-in for Unity's UnityEngine.Collider: keeps enabled (taps reach only enabled colliders); no physics.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}
}
