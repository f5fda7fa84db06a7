using UnityEngine;

public class AlwaysAlignToCamera : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void LateUpdate () {
		transform.rotation = Quaternion.identity;
	}
}
