/*
 * Applies a local position, rotation and scale to this object, chosen by both the screen layout
 * and the machine type of the current level. Reposition does nothing outside play mode or outside
 * the game scene. Otherwise it looks for a match in applyIfReelSet, then in applyIfReelSets, which
 * both use the main portrait and landscape presets, then in additionalLayouts. When none match it
 * falls back to defaultLayout, which has no orientation variants. The static TweenAllToNormal
 * tweens every matching instance toward the default preset or back to its current one.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform Based On Reelset")]
public class UISavedLayoutTransformBasedOnReelSet : UISavedLayout
{
    /// <summary>
    /// Set by Reposition and read by TweenToNormal when it tweens back, so it is only filled after
    /// a layout pass in the game scene.
    /// </summary>
    UISavedLayoutData currentLayout;

    [Header("Apply transform settings based on reelset:")]
    public SlotMachine.MachineType applyIfReelSet;
    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;

    [Header("Else use this layout (default): ")]
    public UISavedLayoutData defaultLayout;
    [Tooltip("Additional (optional) reelsets that share these setttings")]
    public SlotMachine.MachineType[] applyIfReelSets = new SlotMachine.MachineType[] { };
	
	// Update is called once per frame
	protected void Update () 
    {
        
	}

    [System.Serializable]
    public class LayoutSettings
    {
        public SlotMachine.MachineType applyIfReelSet;
        public UISavedLayoutData portraitLayout;
        public UISavedLayoutData landscapeLayout;
    }

    [Header("Also use these unique layouts:")]
    public LayoutSettings[] additionalLayouts = new LayoutSettings[] { };

    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);

        bool foundLayout = false;
        // Neither edit mode nor scenes other than the game scene change the transform; the earlier
        // currentLayout is kept.
        if (!Application.isPlaying) return;

        if (Game.currentScene != Game.GameScenes.game) return;

        if (applyIfReelSet == LevelManager.CurrentLevel.machineType)
        {
            foundLayout = true;
            currentLayout = (layout == UISavedLayoutType.Portrait) ? portraitLayout : landscapeLayout;
        }

        if(!foundLayout)
        {
            // The loop does not break, so a machine type listed twice just reassigns the same
            // presets.
            foreach (SlotMachine.MachineType mt in applyIfReelSets)
            {
                if (mt == LevelManager.CurrentLevel.machineType)
                {
                    foundLayout = true;
                    currentLayout = (layout == UISavedLayoutType.Portrait) ? portraitLayout : landscapeLayout;
                }
            }
        }

        if (!foundLayout)
        {
            // Also without a break, so when two entries name the same machine type the last one in
            // the array wins.
            foreach (LayoutSettings settings in additionalLayouts)
            {
                if (settings.applyIfReelSet == LevelManager.CurrentLevel.machineType)
                {
                    foundLayout = true;
                    currentLayout = (layout == UISavedLayoutType.Portrait) ? settings.portraitLayout : settings.landscapeLayout;
                }
            }
        }

        if (!foundLayout)
        {
            // The default ignores orientation: the same preset is used for portrait and for
            // landscape.
            currentLayout = defaultLayout;
        }
        

        // Skips the transform when no preset ended up selected.
        if (transform != null && currentLayout != null)
        { 

            this.transform.localPosition = currentLayout.position;
            this.transform.localRotation = Quaternion.Euler(currentLayout.rotation);
            this.transform.localScale = currentLayout.scale;

        }


    }

    void saveNow(UISavedLayoutData layout)
    {
        layout.saveNow = false;

        layout.position = this.transform.localPosition;
        layout.rotation = this.transform.localRotation.eulerAngles;
        layout.scale = this.transform.localScale;
    }

    /// <summary>
    /// Only instances whose single applyIfReelSet equals the level's machine type tween, and
    /// rotation is not tweened. A true state moves toward defaultLayout and a false state moves
    /// back to currentLayout.
    /// </summary>
    void TweenToNormal(bool state, float duration = 0.33f, UITweener.Method easeType = UITweener.Method.EaseInOut)
    {
        if (applyIfReelSet != LevelManager.CurrentLevel.machineType) return;

        // The easing method is set on each tween that Begin returns, so it applies to the tween
        // just started.
        TweenPosition.Begin (gameObject, duration, state ? defaultLayout.position : currentLayout.position).method = easeType;
        TweenScale.Begin (gameObject, duration, state ? defaultLayout.scale : currentLayout.scale).method = easeType;
    }

    public static void TweenAllToNormal(bool state, float duration = 0.33f, UITweener.Method easeType = UITweener.Method.EaseInOut)
    {
        // Collects the active instances of this type in the loaded scenes on each call.
        UISavedLayoutTransformBasedOnReelSet[] transformLayouts = FindObjectsOfType<UISavedLayoutTransformBasedOnReelSet>();
        foreach (UISavedLayoutTransformBasedOnReelSet t in transformLayouts)
        {
            t.TweenToNormal( state, duration, easeType);
        }
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public bool saveNow;

        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale = new Vector3(1, 1, 1);
    }
}
