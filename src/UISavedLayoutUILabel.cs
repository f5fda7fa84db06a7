/*
 * Switches a UILabel's line width, maximum line count, shrink-to-fit setting and maximum font size
 * between a portrait and a landscape preset whenever the layout changes. SaveLabelLayout copies
 * the label's current values back into a preset.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout UILabel")]
public class UISavedLayoutUILabel : UISavedLayout
{
    [System.Serializable]
    public class UILabelLayout
    {
        /// <summary>
        /// Cleared by SaveLabelLayout once it has captured the label.
        /// </summary>
        public bool saveNow = false;
        public int lineWidth = 0;
        public int maxLineCount = 0;
        /// <summary>
        /// Written to the label's maxFontSize, not to a current font size.
        /// </summary>
        public int fontSize = 0;

        public bool shrinkToFit = false;
    }

    public UILabelLayout portraitLabelLayout;
    public UILabelLayout landscapeLabelLayout;

    // Update is called once per frame
    protected void Update()
    {
    }


    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);

        // Any layout other than Portrait applies the landscape preset.
        if (layout == UISavedLayoutType.Portrait)
        {
            ChangeAccordingToLayout(portraitLabelLayout);
        }
        else
        {
            ChangeAccordingToLayout(landscapeLabelLayout);
        }
    }

    void ChangeAccordingToLayout(UILabelLayout layout)
    {
        // Looked up on each call; when the object has no UILabel, or the preset is null, the label
        // is left untouched.
        UILabel label = gameObject.GetComponent<UILabel>();
        if (label != null && layout != null)
        {
            label.lineWidth = layout.lineWidth;
            label.maxLineCount = layout.maxLineCount;
            label.shrinkToFit = layout.shrinkToFit;
            label.maxFontSize = layout.fontSize;
        }
    }

    void SaveLabelLayout(UILabelLayout layout)
    {
        UILabel l = gameObject.GetComponent<UILabel>();
        if (l != null && layout != null)
        {
            // The flag is cleared only when both a label and a preset exist, so a capture that
            // does not run leaves it set.
            layout.saveNow = false;

            layout.maxLineCount = l.maxLineCount;
            layout.lineWidth = l.lineWidth;
            layout.shrinkToFit = l.shrinkToFit;
            layout.fontSize = l.maxFontSize;
        }
    }

}
