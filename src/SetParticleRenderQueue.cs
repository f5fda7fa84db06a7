/*
 * Sets the particle renderer's render queue once at Start, also in edit mode, on the shared
 * material unless useSharedMaterial is off.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class SetParticleRenderQueue : MonoBehaviour {

	public int renderQue = 2999;
	public bool useSharedMaterial = true;
	
	// Use this for initialization
	void Start () 
	{
		ApplyChanges();		
	}
	
	void ApplyChanges () 
	{
		if(useSharedMaterial == false)
		{
			particleSystem.renderer.material.renderQueue = renderQue;
		}
		else
		{
			particleSystem.renderer.sharedMaterial.renderQueue = renderQue;			
		}	
	}
}
