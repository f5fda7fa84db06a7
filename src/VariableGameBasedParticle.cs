/*
 * Themes a particle system by the current currency at start. The 2D type uses a flat material, the
 * 3D type renders theme meshes with a 3D material, and gravity can optionally depend on the
 * currency type.
 */
using UnityEngine;

public class VariableGameBasedParticle : MonoBehaviour {

	public enum E_PARTICLE_TYPE {
		_2D,
		_3D
	}

	public E_PARTICLE_TYPE particleType;

	public bool affectParticleGravity;
	public float coinGravity;
	public float cashGravity;
	
	void Start () {
		
		ParticleSystem particle = transform.GetComponent<ParticleSystem>();
		
		switch(particleType){
		case(E_PARTICLE_TYPE._2D):
			particle.renderer.sharedMaterial = App.StoreConfig.CurrencyTheme.GetParticleMaterial2D();
			break;
		case(E_PARTICLE_TYPE._3D):
			ParticleSystemRenderer meshRenderer = transform.GetComponent<ParticleSystemRenderer>();
			// Mesh render mode must be set for the assigned mesh to be drawn.
			meshRenderer.renderMode = ParticleSystemRenderMode.Mesh;
			meshRenderer.mesh = App.StoreConfig.CurrencyTheme.GetParticleMesh();
			particle.renderer.sharedMaterial = App.StoreConfig.CurrencyTheme.GetParticleMaterial3D();
				
			break;
		}

		if(affectParticleGravity){
			// Coin-like currencies use coinGravity and Cash uses cashGravity; any other type
			// leaves the gravity modifier unchanged.
			switch(App.StoreConfig.CurrencyTheme.mainCurrencyType){
				case(StoreCurrencySprites.Credits):
				case(StoreCurrencySprites.Coins):
				case(StoreCurrencySprites.Chips):
				case(StoreCurrencySprites.GoldChips):
					particle.gravityModifier = coinGravity;
					break;
				case(StoreCurrencySprites.Cash):
					particle.gravityModifier = cashGravity;
					break;
			}
		}
	}
}
