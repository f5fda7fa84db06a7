/*
 * Switches a widget's pivot between a portrait and a landscape preset and can set the object's
 * local X to zero afterwards. When zeroX is set, Reposition only raises zeroXLate. The next
 * LateUpdate clears the X coordinate once, after that frame's Update calls.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform Pivot")]
public class UISavedLayoutTransformPivot : UISavedLayout
{
    private UIWidget mWidget;
    private UISavedLayoutData currentLayout;

    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;

    [SerializeField] private bool zeroX;
    /// <summary>
    /// One-shot flag raised by Reposition and cleared by LateUpdate.
    /// </summary>
    private bool zeroXLate;

    private UIWidget uiWidget
    {
        get
        {
            // Looked up on this object while still null, then cached.
            if (mWidget == null)
                mWidget = this.transform.GetComponent<UIWidget>();
            return mWidget;
        }
    }

    protected void Update()
    {
    }

    protected void LateUpdate()
    {
        // Y and Z are kept; for example a local position of (120, 40, 0) becomes (0, 40, 0).
        if (zeroXLate)
        {
            Vector3 pos = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            gameObject.transform.localPosition = pos;
            zeroXLate = false;
        }
    }

    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);
        if (layout == UISavedLayoutType.Portrait)
        {
            currentLayout = portraitLayout;
        }
        else
        {
            currentLayout = landscapeLayout;
        }

        uiWidget.pivot = currentLayout.pivot;

        if (zeroX)
        {
            zeroXLate = true;
        }
    }

    void saveNow(UISavedLayoutData layout)
    {
        layout.saveNow = false;
        // Captures the widget's current pivot into the given preset.
        layout.pivot = uiWidget.pivot;
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public bool saveNow;

        /// <summary>
        /// Centered by default.
        /// </summary>
        public UIWidget.Pivot pivot = UIWidget.Pivot.Center;
    }
}
