/*
 * Exercises the shared CoroutineRunner with three coroutines, two instance methods and one static.
 * Each logs a counter every half second, ten times; one is passed a string, which it prints.
 */
using System.Collections;
using UnityEngine;

public class StaticTestCoRoutineRunnner {
    public static IEnumerator myTestCoroutine(object parameters)
    {
        for (int i=0; i<10; i++) 
        {
            yield return new WaitForSeconds(0.5f);
            Debug.Log("static : " + i);
        }
    }
}

public class TestCoRoutineRunner : MonoBehaviour {
	public void test() {
		MonoSingletonSelfGenerating<CoroutineRunner>.Instance.run(myTestCoroutine, null);
		MonoSingletonSelfGenerating<CoroutineRunner>.Instance.run(myPtestCoRoutine, "working");
		MonoSingletonSelfGenerating<CoroutineRunner>.Instance.run(StaticTestCoRoutineRunnner.myTestCoroutine, null);
	}

	IEnumerator myTestCoroutine(object parameters)
	{
		for (int i=0; i<10; i++) 
		{
			yield return new WaitForSeconds(0.5f);
			Debug.Log("test : " + i);
		}
	}
	
	IEnumerator myPtestCoRoutine(object parameters)
	{
		for (int i=0; i<10; i++) 
		{
			yield return new WaitForSeconds(0.5f);
			// parameters must be a string or null; null concatenates as an empty string.
			Debug.Log((string)parameters + " : " + i);
		}
	}
}
