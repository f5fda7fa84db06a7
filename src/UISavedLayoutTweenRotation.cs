/*
 * Swaps the from and to rotations of a TweenRotation on this object between portrait and landscape
 * presets; saveNow copies the tween's current endpoints back into a preset and clears its flag.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Rotation")]
public class UISavedLayoutTweenRotation : UISavedLayout
{
    UISavedLayoutData currentLayout;

    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;

	// Update is called once per frame
	protected void Update () 
    {
        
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
        // The TweenRotation must be on this object; it is looked up on every layout change rather
        // than cached.
        TweenRotation tween = this.gameObject.GetComponent<TweenRotation>();
        // Only the endpoints change here; nothing restarts or resets a tween that is already
        // playing.
        tween.to = currentLayout.to;
        tween.from = currentLayout.from;
    }

    void saveNow(UISavedLayoutData layout)
    {
        layout.saveNow = false;

        // Reads both endpoints from the same TweenRotation that Reposition writes to.
        layout.to = this.gameObject.GetComponent<TweenRotation>().to;
        layout.from = this.gameObject.GetComponent<TweenRotation>().from;
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public bool saveNow;

        public Vector3 from;
        public Vector3 to;
    }
}
