/*
 * Lets callers without their own MonoBehaviour start coroutines: run builds the enumerator from
 * the action and its parameters, then starts it on this component.
 */
using UnityEngine;
using System.Collections;

public class CoroutineRunner : MonoSingletonSelfGenerating<CoroutineRunner> {
	
	private void Awake () {
		if (_Instance == null)
		{
			_Instance = this;
		}
	}
	
	public void run(System.Func<object,IEnumerator> action, object parameters)
	{
		StartCoroutine(action.Invoke(parameters));
	}
}
