/*
 * Deactivates its own game object through NGUITools as soon as Start runs.
 */
using UnityEngine;

public class SetInactiveOnStart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		NGUITools.SetActive( gameObject, false );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
