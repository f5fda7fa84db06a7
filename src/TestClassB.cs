/*
 * Logs on Start; id is its InstantiatorManager key.
 */
using UnityEngine;

public class TestClassB : MonoBehaviour
{
	public const string id = "TestClassB";
	
	void Start () 
	{
		Debug.Log(" Hi ! I am Test Class B Starting");
	}
}
