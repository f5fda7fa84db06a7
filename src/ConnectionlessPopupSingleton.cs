/*
 * Instance caches the T window from ConnectionlessPopupManager.GetWindow and fetches it again
 * whenever the cache is null or destroyed.
 */
using UnityEngine;

public class ConnectionlessPopupSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _Instance;
	public static T Instance
	{
		get
		{
			if(null == _Instance)
			{
				_Instance = ConnectionlessPopupManager.GetWindow<T>();	
			}
			return _Instance;
		}
	}
	
}
