/*
 * Clears live particles whenever this object is disabled. Start replaces the list with every
 * ParticleSystem on this transform and its descendants, found depth-first. OnDisable calls
 * Clear(true) on each, which also clears their child systems.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnDisableDestroyParticles : MonoBehaviour
{
    public List<ParticleSystem> particleSystems = new List<ParticleSystem>();

    public OnDisableDestroyParticles()
    {
    }

    public void DestroyParticles()
    {
        if (this.particleSystems != null)
        {
            for (int i = 0; i < this.particleSystems.Count; i++)
            {
                // Entries destroyed since Start compare equal to null and are skipped.
                if (this.particleSystems[i] != null)
                {
                    this.particleSystems[i].Clear(true);
                }
            }
        }
    }

    private void GrabAllParticleSystemRecursively(Transform t)
    {
        ParticleSystem component = t.GetComponent<ParticleSystem>();
        if (component != null)
        {
            this.particleSystems.Add(component);
        }
        if (t.childCount > 0)
        {
            foreach (Transform transform in t)
            {
                this.GrabAllParticleSystemRecursively(transform);
            }
        }
    }

    private void OnDisable()
    {
        this.DestroyParticles();
    }

    private void Start()
    {
        // Clearing first drops any entries set in the inspector, so only systems present at Start
        // are handled.
        this.particleSystems.Clear();
        this.GrabAllParticleSystemRecursively(base.transform);
    }
}
