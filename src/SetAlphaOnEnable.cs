/*
 * Applies a fixed alpha to this object's UIPanel and UIWidget on every enable, or only the first
 * time when runOnce is set.
 */
using UnityEngine;

//set an alpha value onEnable(even when called explicitly)
//and maybe once on start/load
public class SetAlphaOnEnable : MonoBehaviour {

    public float alpha;

    public bool runOnce;
    private bool ranAlready = false;

    public void OnEnable()
    {
        if (runOnce && ranAlready)
        {
            return;
        }
        SetAlpha();
    }

    public void SetAlpha()
    {
        // This is set on direct calls as well, so a direct call uses up the single runOnce run.
        ranAlready = true;

        UIPanel panel = gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = alpha;
        }

        UIWidget widget = gameObject.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = alpha;
        }
    }

    public void Update()
    {
    }
}
