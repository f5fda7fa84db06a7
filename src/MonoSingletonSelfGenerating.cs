/*
 * Like MonoSingleton<T>, but when no T exists in the scene Instance creates a GameObject named
 * after T carrying a new T.
 */
using UnityEngine;

public class MonoSingletonSelfGenerating<T> : MonoSingleton<T> where T : MonoBehaviour
{
	public new static T Instance
	{
		get
		{
			if (null == _Instance)
			{
				_Instance = FindObjectOfType<T>();
				if (null == _Instance)
				{
					GameObject go = new GameObject(typeof(T).Name);
					_Instance = go.AddComponent<T>();
				}
			}
			return _Instance;
		}
	}
}
