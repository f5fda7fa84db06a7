using UnityEngine;

public class ParticleSortLayer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        gameObject.GetComponent<ParticleSystem>().renderer.sortingLayerName = "foreground";
        gameObject.GetComponent<ParticleSystem>().renderer.sortingOrder = 2;
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}		
}
