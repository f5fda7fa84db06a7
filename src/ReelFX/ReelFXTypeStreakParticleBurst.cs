/*
 * A burst of particles over a reel that a streak turns wild (Casino streak, respin streak message).
 * Play shows the effect on that reel and restarts its particle systems; Stop hides it.
 */
using UnityEngine;


namespace ReelFX
{
    public class ReelFXTypeStreakParticleBurst : ReelFXType
    {
        public ParticleSystem[] particles = new ParticleSystem[0];

        public override void Play()
        {
            base.Play();

            for(int i = 0; i < particles.Length; i++)
            {
                particles[i].Clear();
                particles[i].Play();
            }
        }
    }
}
