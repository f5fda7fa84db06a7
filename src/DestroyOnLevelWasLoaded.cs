/*
 * Destroys its GameObject when a new scene has been loaded (for objects kept across a load only
 * until the next scene is up).
 */
using UnityEngine;

public class DestroyOnLevelWasLoaded : MonoBehaviour
{
	private void OnLevelWasLoaded(int level)
	{
		Destroy(gameObject);
	}
}
