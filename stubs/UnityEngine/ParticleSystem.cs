// Stand-in for Unity's UnityEngine.ParticleSystem: keeps its settings; emits no particles (never alive).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Even right after Play, IsAlive is false and GetParticles returns 0, unlike Unity, where a
	/// playing system is alive.
	/// </summary>
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
		}

		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float emissionRate = 10f;
		public bool enableEmission = true;

		public int particleCount
		{
			get { return 0; }
		}

		public void Play(bool withChildren = true)
		{
		}

		public void Stop(bool withChildren = true)
		{
		}

		public void Clear(bool withChildren = true)
		{
		}

		public bool IsAlive()
		{
			return false;
		}

		public void Emit(int count)
		{
		}

		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color)
		{
		}

		public int GetParticles(Particle[] particles)
		{
			return 0;
		}

		public void SetParticles(Particle[] particles, int size)
		{
		}
	}
}
