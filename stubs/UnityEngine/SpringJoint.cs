// Stand-in for Unity's UnityEngine.SpringJoint: keeps its settings; no physics.
using System;

namespace UnityEngine
{
	public class SpringJoint : Joint
	{
		public float spring = 2f;
		public float maxDistance;
	}
}
