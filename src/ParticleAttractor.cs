/*
 * Each frame, copies every listed system's live particles, eases each particle's velocity toward a
 * vector of length speed aimed at this object's position, then writes the particles back; nearer
 * particles turn faster.
 */
using UnityEngine;

public class ParticleAttractor : MonoBehaviour
{
	public ParticleSystem[] systems;
	
	float radius = 10;
	public float power = 1;
	public float maxPower = 100;
	public float speed = 5;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < systems.Length; ++i)
		{
			ParticleSystem ps = systems[i];
			Transform trans = ps.gameObject.transform;
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
			ps.GetParticles(particles);

				for(int j=0; j < ps.particleCount; ++j)
				{
					Vector3 pt = particles[j].position;
					Debug.DrawLine(pt, transform.position, new Color(1, 0.5f, 0.5f, 0.25f));
					Vector3 dir = transform.position - pt;
					// Blend weight per second; with radius 10, power 1 and maxPower 100, a
					// particle 5 units away gets 0.5 × 1 / 100 = 0.005. Beyond radius it goes
					// negative, and Lerp clamps that to zero, so far particles keep their
					// velocity.
					float powerTest = ((1 - dir.magnitude / radius) * power) / maxPower;
					dir.Normalize();
					particles[j].velocity = Vector3.Lerp(particles[j].velocity, dir * speed, powerTest * Time.deltaTime);
				}

			// GetParticles filled a copy, so changes take effect only once written back here.
			ps.SetParticles(particles, particles.Length);
		}
	}
}
