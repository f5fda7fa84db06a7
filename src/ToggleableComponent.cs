/*
 * Returns its object's name and, when toggled, deactivates the object through NGUITools.
 */
using UnityEngine;

public class ToggleableComponent : MonoBehaviour {

    public bool active = true;

    public string GetName()
    {
        return gameObject.name;
    }

    public void Toggle()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
