/*
 * Destroys its whole game object destroyTime seconds after this component's Start runs.
 */
using UnityEngine;

public class SM_destroyThisTimed : MonoBehaviour {
	
	public float destroyTime= 5.0f;
	// Use this for initialization
	public void Start () {
		Destroy(gameObject, destroyTime);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
