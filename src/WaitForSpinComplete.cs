using UnityEngine;

// helper script to turn off a NGUI object that was tutorial enabled whenever the spin completes
public class WaitForSpinComplete : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
	}
	
	private void OnSpinEnded(Notification notification)
	{
		Debug.LogError("TODO: verify this is okay");
		NGUITools.SetActive(gameObject, false);
	}

	
}
