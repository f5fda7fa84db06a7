/*
 * Logs on Start; id is its InstantiatorManager key.
 */
using UnityEngine;

public class TestClassA : MonoBehaviour
{
	public const string id = "TestClassA";
	
	void Start () 
	{
		Debug.Log(" Hi ! I am Test Class A Starting" );
	}
}
