/*
 * Awake queues a callback for D without creating it, then destroys its own GameObject at once.
 * OnDestroy removes that callback so InstantiatorManager never calls into the destroyed object.
 */
using UnityEngine;

public class TestInstantiatorManagerNulls : MonoBehaviour 
{
	void Awake () 
	{
		testB();	
	}
	
	void OnDestroy()
	{
		InstantiatorManager.RemoveCallback(TestClassD.id, onTestClassD);	
	}
	
	void testA()
	{
		Debug.Log ("Registering for D");
		InstantiatorManager.GetInstanceOfType(TestClassD.id, false, onTestClassD);	
	}

	void testB()
	{
		Debug.Log ("Registering for D");
		InstantiatorManager.GetInstanceOfType(TestClassD.id, false, onTestClassD);
		
		Debug.Log ("Class deleted");
		GameObject.DestroyImmediate(this.gameObject);
		
	}
	
	void onTestClassD(Component comp)
	{
		Debug.Log ("D is Registered Callback ");
	}
}
