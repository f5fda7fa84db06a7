/*
 * Instance caches the first active T found and searches again once the cache is null or destroyed.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _Instance;
	public static T Instance
	{
		get
		{
			if(null == _Instance)
			{
				_Instance = FindObjectOfType<T>();
			}
			return _Instance;
		}
	}
	
}
