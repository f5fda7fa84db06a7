/*
 * Whenever the spawnNow flag is set, for example from the Inspector, adds a copy of the prefab
 * under parent, puts it at the first path point and starts it flying along the whole path.
 */
using UnityEngine;

public class Spawner : MonoBehaviour 
{
    public FlyToTarget prefab;
    public Transform parent;
    public Vector3[] path;
    public bool spawnNow = false;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (spawnNow)
        {
            Spawn();
            // Clearing the flag after spawning gives exactly one spawn each time it is set. The
            // path must hold at least one point.
            spawnNow = false;
        }
	}

    void Spawn()
    {
        GameObject child = NGUITools.AddChild(parent.gameObject, prefab.gameObject);
        child.transform.position = path[0];
        FlyToTarget flyer = child.GetComponent<FlyToTarget>();
                
        flyer.Fly(path);
    }
}
