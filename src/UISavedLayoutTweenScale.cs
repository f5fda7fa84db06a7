/*
 * Swaps the from and to scales of a TweenScale on this object between portrait and landscape
 * presets; saveNow copies the tween's current endpoints back into a preset and clears its flag.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Scale")]
public class UISavedLayoutTweenScale : UISavedLayout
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

        // The TweenScale must be on this object; it is looked up on every layout change rather
        // than cached.
        TweenScale tween = this.gameObject.GetComponent<TweenScale>();
        // Only the endpoints change here; nothing restarts or resets a tween that is already
        // playing.
        tween.to = currentLayout.to;
        tween.from = currentLayout.from;
    }

    void saveNow(UISavedLayoutData layout)
    {
        layout.saveNow = false;

        // Reads both endpoints from the same TweenScale that Reposition writes to.
        layout.to = this.gameObject.GetComponent<TweenScale>().to;
        layout.from = this.gameObject.GetComponent<TweenScale>().from;
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public bool saveNow;

        public Vector3 from;
        public Vector3 to;
    }
}
