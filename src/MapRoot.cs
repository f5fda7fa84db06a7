/*
 * The root of the level-progress map placed in the scene; uiMapRoot is the map's UI object, which
 * carries its MapManager.
 */
using UnityEngine;

public class MapRoot : MonoBehaviour
{
	public GameObject uiMapRoot;

	private static MapRoot _instance;

	/// <summary>
	/// The map root of the scene, or null when the scene has none.
	/// </summary>
	public static MapRoot Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MapRoot)) as MapRoot;
			}
			return _instance;
		}
	}
}
