// Stand-in for Unity's UnityEngine.JointSpring: spring settings of a hinge.
using System;

namespace UnityEngine
{
	public struct JointSpring
	{
		public float spring;
		public float targetPosition;
	}
}
