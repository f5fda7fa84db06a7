/*
 * Three seconds after Start, activates every object in activateThese through NGUITools.SetActive.
 */
using UnityEngine;

public class DebugActivate : MonoBehaviour
{
    public GameObject[] activateThese;

    public void Start()
    {
        Invoke("Activate", 3);
    }

    public void Activate()
    {
        foreach (GameObject go in activateThese)
        {
            NGUITools.SetActive(go, true);
        }
    }
}
