using UnityEngine;

/// <summary>
/// This script activates and deactivates gameobjects depending on if high roller mode is enabled or disabled.
/// This also has a delay option so certain parts of the interface can lag behind (for special fade in/out effects).
/// </summary>
public class ActivateBasedOnHighRoller : MonoBehaviour
{
    public GameObject target;
    public bool state;
    public float delay;

    public float showDelay;
    public float hideDelay;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnHighRollerChange");
    }

    void OnEnable()
    {
        Change();
    }

    void OnHighRollerChange()
    {
        CancelInvoke();
        Invoke("Change", HighRollerManager.isEnabled ? (state ? showDelay : hideDelay ) : ( state ? hideDelay : showDelay ));
    }

    void Change()
    {
        NGUITools.SetActive(target.gameObject, HighRollerManager.isEnabled ? state : !state);
    }
}
