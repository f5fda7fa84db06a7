/*
 * Applies a portrait or landscape arrangement, items per line and cell size to the UIGrid on this
 * object. It can also lay the grid out immediately when the layout changes.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout UIGrid")]
public class UISavedLayoutUIGrid : UISavedLayout
{
    public bool repositionOnLayoutChange;

    UISavedLayoutUIGridData currentLayoutData;

    public UISavedLayoutUIGridData portraitLayoutData;
    public UISavedLayoutUIGridData landscapeLayoutData;

    /// <summary>
    /// Set in Awake and fetched again in Reposition if it is still null.
    /// </summary>
    UIGrid grid;

    protected override void Awake()
    {
        base.Awake();
        grid = gameObject.GetComponent<UIGrid>();
    }

    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);
        if (layout == UISavedLayoutType.Portrait)
        {
            currentLayoutData = portraitLayoutData;
        }
        else
        {
            currentLayoutData = landscapeLayoutData;
        }

        // Covers a layout pass that arrives before Awake has stored the grid.
        if (grid == null)
        {
            grid = gameObject.GetComponent<UIGrid>();
        }

        grid.arrangement = currentLayoutData.arrangement;
        grid.maxPerLine = currentLayoutData.maxPerLine;
        grid.cellWidth = currentLayoutData.cellWidth;
        grid.cellHeight = currentLayoutData.cellHeight;

        // The grid is laid out only when requested here; otherwise only its settings are written.
        if (repositionOnLayoutChange)
        {
            grid.Reposition(false);
        }
    }

    [System.Serializable]
    public class UISavedLayoutUIGridData
    {
        /// <summary>
        /// The preset defaults are used for any orientation whose data was never edited.
        /// </summary>
        public int maxPerLine = 0;
        public UIGrid.Arrangement arrangement = UIGrid.Arrangement.Vertical;

        public int cellWidth = 160;
        public int cellHeight = 150;
    }
}
