using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
	int lastParticleCount = 0;
	
	// animate when the particle engine spawns an item
	public UITweener playTween;
	
	
	public void Start(){
	}
	public void Update ()
	{
		if(particleSystem.particleCount > 0 || lastParticleCount > 0){
			
			if(particleSystem.particleCount < lastParticleCount){ // at least one particle just died
				if(!playTween){
					Debug.LogError(gameObject.name+"'s playTween is null! ", gameObject);
						}
				else{
				playTween.Reset();
				playTween.Play(true);
				}
			}
			
			lastParticleCount = particleSystem.particleCount;
		}
	}
}
