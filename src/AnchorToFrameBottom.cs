/*
 * Anchors to the top side of the widget tagged BottomBar. If the tagged object or its widget is
 * missing, it returns before changing the anchor or registering OnAnchor.
 */
using UnityEngine;


public class AnchorToFrameBottom : AnchorMod
{
    protected override void OnAwake()
    {
        GameObject bar = GameObject.FindGameObjectWithTag("BottomBar");
        if(null == bar) {
            return;
        }
        UIWidget bw = bar.GetComponent<UIWidget>();
        if(null == bw) {
            return;
        }
        this.Anchor.widgetContainer = bw;
        this.Anchor.side = UIAnchor.Side.Top;
        base.OnAwake();
    }
    protected override void OnAnchor()
    {
		base.OnAnchor();
    }
}
