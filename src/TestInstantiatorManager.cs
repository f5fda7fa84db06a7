/*
 * Exercises GetInstanceOfType across Unity's Awake, OnEnable and Start order. Awake creates A, and
 * OnEnable then gets that same A. The coroutine destroys it and a frame later gets a fresh A,
 * because the destroyed entry counts as null. Start creates B, which is destroyed immediately
 * about a second after the coroutine. Lookups with creation off, for B and, after one second, for
 * C, return null.
 */
using UnityEngine;
using System.Collections;

public class TestInstantiatorManager : MonoBehaviour {
	
	void Awake() 
	{
		instA = InstantiatorManager.GetInstanceOfType(TestClassA.id, true, null) as TestClassA;
	}
	
	public TestClassA instA;
	public TestClassB instB;
	public TestClassA instA2;
	public TestClassC instC;
	
	void Start () 
	{
		instB = InstantiatorManager.GetInstanceOfType(TestClassB.id, true, null) as TestClassB;	
	}
	
	void OnEnable () 
	{
		instA2 = InstantiatorManager.GetInstanceOfType(TestClassA.id, true, null) as TestClassA;	
		StartCoroutine(testDeleteCaseDestroy());	
		
		Invoke ("testNull", 1f);
	}
	
	void testNull()
	{
		Debug.Log ("test Null ?");
		
		instC = InstantiatorManager.GetInstanceOfType(TestClassC.id, false,null) as TestClassC;//new implementation doesnt create a new instance if createifnotexist is set to false!
		
		Debug.Log(instC);
	}
	
	IEnumerator testDeleteCaseDestroy()
	{
		GameObject.Destroy(instA2.gameObject);
		yield return new  WaitForEndOfFrame();
		instA2 = InstantiatorManager.GetInstanceOfType(TestClassA.id, true, null) as TestClassA;
		Invoke ("testDeleteImmediateCase", 1f);
	}
	
	void testDeleteImmediateCase()
	{
		GameObject.DestroyImmediate(instB.gameObject);
		instB = InstantiatorManager.GetInstanceOfType(TestClassB.id, false,null) as TestClassB;//new implementation doesnt create a new instance if createifnotexist is set to false!
	}
}
