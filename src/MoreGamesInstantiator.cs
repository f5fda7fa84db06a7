/*
 * Loads the MoreGames_Contents prefab from Resources at the end of the first frame, adds it as a
 * child of this object and keeps its MoreGamesCreator in moreGamesCreator. LoadTimer times the
 * load. If the prefab is missing, the coroutine logs an error, disables this component and leaves
 * moreGamesCreator null.
 */
using UnityEngine;
using System.Collections;

public class MoreGamesInstantiator : MonoSingleton<MoreGamesInstantiator>
{

    [HideInInspector]
    public MoreGamesCreator moreGamesCreator;

    public bool activeOnStart = false;

    void Awake()
    {
        StartCoroutine(InstantiateMoreGamesCreator());
    }

    private IEnumerator InstantiateMoreGamesCreator()
    {
        // Defers the load to the end of the frame instead of running it inside Awake.
        yield return new WaitForEndOfFrame();

        LoadTimer.Instance.StartTimer("MoreGames_Contents (Prefab Load)");

        GameObject prefab = Resources.Load("MoreGames_Contents", typeof(GameObject)) as GameObject;
        
		if (prefab == null)
        {
            Debug.LogError("Failed to load MoreGames_Contents");
            enabled = false;
            yield break;
        }

        // AddChild instantiates the prefab under this object.
        GameObject go = NGUITools.AddChild(gameObject, prefab);

        moreGamesCreator = go.GetComponent<MoreGamesCreator>();		
		// activeOnStart is applied only after the creator reference has been taken.
		NGUITools.SetActiveSelf(go, activeOnStart);

		LoadTimer.Instance.StopTimer("MoreGames_Contents (Prefab Load)");
    }
}
