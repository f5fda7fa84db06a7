/*
 * Keeps portrait and landscape presets for a particle system object, each holding local transform
 * values and velocity-over-lifetime random bounds. Reposition selects the preset that matches the
 * layout into currentParticles. saveNow copies the object's current local position, rotation and
 * scale into a preset and clears its flag.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Particle System")]
[RequireComponent(typeof(ParticleSystem))]
public class UISavedLayoutParticle : UISavedLayout
{
    ParticleSystem particles;
    UISavedLayoutParticleData currentParticles;

    public UISavedLayoutParticleData portraitParticles;
    public UISavedLayoutParticleData landscapeParticles;

    public bool resetParticlesOnChange = false;

    protected override void Awake()
    {
        base.Awake();
        // Runs even when the base Awake has scheduled this component for destruction, because
        // Destroy takes effect later.
        particles = gameObject.GetComponent<ParticleSystem>();
    }
	// Update is called once per frame
    void Update()
    {

    }

    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);
        // Layouts other than Portrait select the landscape preset.
        if (layout == UISavedLayoutType.Portrait)
        {
            currentParticles = portraitParticles;
        }
        else
        {
            currentParticles = landscapeParticles;
        }
    }

    void saveNow(UISavedLayoutParticleData layoutParticle)
    {
        layoutParticle.saveNow = false;
        layoutParticle.position = this.transform.localPosition;
        // Stored as Euler angles in degrees taken from the local rotation.
        layoutParticle.rotation = this.transform.localRotation.eulerAngles;
        layoutParticle.scale = this.transform.localScale;

    }

    [System.Serializable]
    public class UISavedLayoutParticleData
    {
        public bool saveNow;

        public Vector3 position;
        public Vector3 rotation;
        /// <summary>
        /// Unit scale by default, so an unsaved preset keeps the object at its normal size.
        /// </summary>
        public Vector3 scale = new Vector3(1, 1, 1);
        public Vector3 velocityOverLifetimeRandomMin;
        public Vector3 velocityOverLifetimeRandomMax;
    }
}
