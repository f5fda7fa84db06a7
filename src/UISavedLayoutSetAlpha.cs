/*
 * Sets the alpha of a panel, or otherwise a widget, to the value stored for the current portrait
 * or landscape layout.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Set Alpha")]
[ExecuteInEditMode]
public class UISavedLayoutSetAlpha : UISavedLayout
{
    public UIPanel panel;
    public UIWidget widget;
    UISavedLayoutData currentLayout;

    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;
    protected override void Reposition(UISavedLayoutType layout)
    {
        Debug.Log("what???");
        base.Reposition(layout);
        if (layout == UISavedLayoutType.Portrait)
        {
            currentLayout = portraitLayout;
        }
        else
        {
            currentLayout = landscapeLayout;
        }
        Debug.Log("here we go, yo .. currentLayout.alpha=" + currentLayout.alpha);

        // The panel takes priority: when both are assigned only the panel changes, and when
        // neither is assigned nothing changes.
        if (panel != null)
        {
            panel.alpha = currentLayout.alpha;
            Debug.Log("panel .. currentLayout.alpha=" + currentLayout.alpha);
        }
        else if (widget != null)
        {
            widget.alpha = currentLayout.alpha;
        }

    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        /// <summary>
        /// Defaults to fully opaque so an untouched preset leaves the element visible.
        /// </summary>
        public float alpha = 1f;
    }
}
