// Stand-in for Unity's UnityEngine.RaycastHit: what a ray cast hit (nothing is ever hit here).
using System;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;

		public Rigidbody rigidbody
		{
			get { return collider != null ? collider.GetComponent<Rigidbody>() : null; }
		}

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}
}
