/*
 * Declares a free-spin prefab component whose Start and Update do nothing.
 */
using UnityEngine;

/// <summary>
/// Free spin prefab component.
/// </summary>
public class FreeSpinPrefab : MonoBehaviour
{
	private bool preInitialize;
	
	private void Start()
	{		
	}
	
	private void Update()
	{
		
	}
}
