// Stand-in for Unity's UnityEngine.Rigidbody: keeps its settings; forces are accepted and nothing moves.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 centerOfMass = Vector3.zero;

		public void AddForce(Vector3 force)
		{
		}

		public void AddForce(float x, float y, float z)
		{
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
		}
	}
}
