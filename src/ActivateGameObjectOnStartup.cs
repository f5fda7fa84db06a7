using UnityEngine;

public class ActivateGameObjectOnStartup : MonoBehaviour 
{
	public GameObject[] activateGameObject;
	
	// Use this for initialization
	void Start () 
	{
		foreach(GameObject go in activateGameObject)
		{
			NGUITools.SetActive(go, true);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
