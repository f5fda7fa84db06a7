/*
 * Registers itself under its id in Start, which runs any callbacks waiting for it.
 */
using UnityEngine;

public class TestClassD : MonoBehaviour 
{
	public const string id = "TestClassD";
	
	void Start () 
	{
		Debug.Log (" Hi ! I am Test Class D Registering");
		InstantiatorManager.RegisterInstance(id, this);
	}
}
