/*
 * Moves this object under a different parent transform depending on whether the layout is portrait
 * or landscape, and can ask the new parent's table to reposition its children.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Parent")]
public class UISavedLayoutParent : UISavedLayout
{
    public Transform portraitParent;
    public Transform landscapeParent;
    public bool SendRepositionMessage;

    // Update is called once per frame
    void Update () 
    {
	}

    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);
        if (layout == UISavedLayoutType.Portrait)
        {
            // A null parent here moves the object to the scene root.
            this.transform.parent = portraitParent;
        }
        else
        {
            this.transform.parent = landscapeParent;
        }

        // Only a UITable directly on the new parent is repositioned; the parent that the object
        // left is not repositioned.
        if (SendRepositionMessage && this.transform.parent != null)
        {
            UITable table = this.transform.parent.GetComponent<UITable>();
            if (table != null)
            {
                table.Reposition();
            }
        }
    }
}
