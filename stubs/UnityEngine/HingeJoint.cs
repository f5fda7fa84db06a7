// Stand-in for Unity's UnityEngine.HingeJoint: keeps its spring and motor settings; nothing turns.
using System;

namespace UnityEngine
{
	public class HingeJoint : Joint
	{
		public JointSpring spring;
		public bool useSpring;
		public JointMotor motor;
		public bool useMotor;
	}
}
