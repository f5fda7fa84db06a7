/*
 * Both handlers are empty, so attaching this component changes nothing.
 */
using UnityEngine;

public class HideInKindleIOS : MonoBehaviour
{
	void Awake()
	{
		
	}
	
	void OnEnable()
	{
	}	
}
