using UnityEngine;

public class FreeSpinsZeroCheat : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if (!Application.isEditor)
			collider.enabled = false;
	}
}
