/*
 * Logs on Start; id is its InstantiatorManager key.
 */
using UnityEngine;

public class TestClassC : MonoBehaviour
{
	public const string id = "TestClassC";
	
	void Start () 
	{
		Debug.Log(" Hi ! I am Test Class C Starting");
	}
}
