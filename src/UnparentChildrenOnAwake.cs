/*
 * Awake lifts each child to this object's parent, always taking child 0 since reparenting shrinks
 * childCount, then can destroy itself.
 */
using UnityEngine;

public class UnparentChildrenOnAwake : MonoBehaviour
{
    public bool destroySelf = true;

    void Awake()
    {
        while (transform.childCount > 0)
        {
            transform.GetChild(0).parent = transform.parent;
        }
        if (destroySelf) NGUITools.Destroy(gameObject);
    }
}
