/*
 * Switches the center and size of the box collider on this object between a portrait and a
 * landscape preset each time the base class applies a layout; saveNow copies the collider's
 * current values back into a preset.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Box Collider")]
public class UISavedLayoutBoxCollider : UISavedLayout
{
    BoxCollider _BoxColl;
    /// <summary>
    /// Fetched on first use and then cached, so later layout changes reuse the same collider.
    /// </summary>
    BoxCollider BoxColl
    {
        get
        {
            if (null == _BoxColl)
            {
                _BoxColl = gameObject.GetComponent<BoxCollider>();
            }
            return _BoxColl;
        }
    }

    UISavedLayoutDataBoxCollider currentLayout;

    public UISavedLayoutDataBoxCollider portraitLayout;
    public UISavedLayoutDataBoxCollider landscapeLayout;

	// Update is called once per frame
	protected void Update () 
    {
        
	}

    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);
        // Any layout other than Portrait uses the landscape preset, and the chosen preset's fields
        // are read without a null check.
        if (layout == UISavedLayoutType.Portrait)
        {
            currentLayout = portraitLayout;
        }
        else
        {
            currentLayout = landscapeLayout;
        }

        BoxColl.center = currentLayout.center;
        BoxColl.size = currentLayout.size;

    }

    /// <summary>
    /// Works in the opposite direction to Reposition: it captures the collider as it is now into
    /// the given preset and clears that preset's flag.
    /// </summary>
    void saveNow(UISavedLayoutDataBoxCollider layout)
    {
        layout.saveNow = false;

        layout.center = BoxColl.center;
        layout.size = BoxColl.size;
    }

    [System.Serializable]
    public class UISavedLayoutDataBoxCollider
    {
        public bool saveNow;

        public Vector3 center;
        /// <summary>
        /// Defaults to a unit cube so a new preset does not shrink the collider to zero size.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }
}
