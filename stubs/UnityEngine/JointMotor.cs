// Stand-in for Unity's UnityEngine.JointMotor: motor settings of a hinge.
using System;

namespace UnityEngine
{
	public struct JointMotor
	{
		public float targetVelocity;
		public float force;
		public bool freeSpin;
	}
}
