using UnityEngine;

public class BlackBarTipMessage : MonoBehaviour 
{
	#region MonoBehaviour Functions
	private bool reset = false;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (reset == false)
		{
			Reset();
		}
	}

	private void DisableSelf()
	{
		NGUITools.SetActive(this.gameObject, false);
		reset = false;
	}

	void OnDisable()
	{
		reset = false;
	}

	private void Reset()
	{
		CancelInvoke();
		reset = true;
	}
	#endregion
}
