using UnityEngine;

/// <summary>
/// Generic class for aligning to a frame component widget (only works when a frame component is on the active level).
/// </summary>
public class AnchorToTag : AnchorMod {

    /// <summary>
    /// The tag to search for, Unity check is performed in the editor to make sure you don't misspell.
    /// </summary>
    public string tag = "<enter tag>";

    /// <summary>
    /// The side of the widget to use as the anchor.
    /// </summary>
    public UIAnchor.Side side = UIAnchor.Side.Center;

    protected override void OnAwake()
    {
        GameObject go = GameObject.FindGameObjectWithTag(tag);
        if(null == go) {
            Debug.LogWarning("Did not find object with tag: " + tag);
            return;
        }
        UIWidget w = go.GetComponent<UIWidget>();
        if(null == w) {
            Debug.LogWarning("Found tagged object, but did not find widget on it.");
            return;
        }
        Anchor.widgetContainer = w;
        Anchor.side = side;
        base.OnAwake();
    }
    protected override void OnAnchor()
    {
		base.OnAnchor();
    }
}
