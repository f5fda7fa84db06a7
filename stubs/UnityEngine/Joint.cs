// Stand-in for Unity's UnityEngine.Joint: base of the joints; no physics.
using System;

namespace UnityEngine
{
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor = Vector3.zero;
	}
}
