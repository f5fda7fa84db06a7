using UnityEngine;

public class AutoHide : MonoBehaviour {
	private bool hide = true;
    void Awake()
    {
	}

	// Use this for initialization
	void OnEnable () {
	}
}
