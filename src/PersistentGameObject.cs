/*
 * A component whose GameObject survives scene loads.
 */
using UnityEngine;

public class PersistentGameObject : MonoBehaviour
{
	protected virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
