// Stand-in for Unity's UnityEngine.BoxCollider: keeps its centre and size; bounds follow the transform; no physics.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 worldSize = Vector3.Scale(size, scale);
				worldSize = new Vector3(Math.Abs(worldSize.x), Math.Abs(worldSize.y), Math.Abs(worldSize.z));
				return new Bounds(transform.TransformPoint(center), worldSize);
			}
		}
	}
}
