/*
 * Defines a component whose Start does nothing and which holds no state.
 */
using UnityEngine;

public class ReelDarkenerOverride : MonoBehaviour {
	void Start () {
	
	}
}
