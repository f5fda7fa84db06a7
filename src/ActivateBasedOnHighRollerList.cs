using UnityEngine;

/// <summary>
/// This script activates and deactivates an array of gameobjects depending on if high roller mode is enabled or disabled.
/// This also has a delay option so certain parts of the interface can lag behind (for special fade in/out effects).
/// </summary>
public class ActivateBasedOnHighRollerList : MonoBehaviour
{
    public GameObject[] targets;
    public bool state;
    public float delay;

    public float showDelay;
    public float hideDelay;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnHighRollerChange");
    }

    void OnDestroy()
    {
        NotificationCenter.DefaultCenter.RemoveObserver(this, "OnHighRollerChange");
    }

    void OnEnable()
    {
        Change();
    }

    void OnHighRollerChange()
    {
        CancelInvoke();
        Invoke("Change", HighRollerManager.isEnabled ? (state ? showDelay : hideDelay) : (state ? hideDelay : showDelay));
    }

    void Change()
    {
        foreach (GameObject target in targets)
        {
            NGUITools.SetActive(target.gameObject, HighRollerManager.isEnabled ? state : !state);
        }
    }
}
