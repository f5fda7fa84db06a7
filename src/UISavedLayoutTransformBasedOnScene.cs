/*
 * Applies a local position, rotation and scale to this object from the first entry in sceneLayouts
 * whose scene equals Game.currentScene; portrait and landscape are handled the same way. In edit
 * mode, or when no entry matches, the transform is left as it was.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform Based On Scene")]
public class UISavedLayoutTransformBasedOnScene : UISavedLayout
{
    /// <summary>
    /// Starts with one entry; order matters because the first entry for a scene wins.
    /// </summary>
    public UISavedLayoutData[] sceneLayouts = new UISavedLayoutData[1];
	
	// Update is called once per frame
	protected void Update () 
    {
        
	}

    protected override void Reposition(UISavedLayoutType layout)
    {
        // Returns before the base call, so in edit mode a layout pass changes nothing.
        if (!Application.isPlaying) return;
        base.Reposition(layout);
        foreach (UISavedLayoutData data in sceneLayouts)
        {
            if (data.scene == Game.currentScene)
            {
               Apply(data);
               break;
            }
        }
    }

    void Apply(UISavedLayoutData layout)
    {
        this.transform.localPosition = layout.position;
        this.transform.localRotation = Quaternion.Euler(layout.rotation);
        this.transform.localScale = layout.scale;
    }

    /// <summary>
    /// Captures the current local transform into a scene entry and clears its saveNow flag.
    /// </summary>
    void saveNow(UISavedLayoutData layout)
    {
        layout.saveNow = false;

        layout.position = this.transform.localPosition;
        layout.rotation = this.transform.localRotation.eulerAngles;
        layout.scale = this.transform.localScale;
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public Game.GameScenes scene;
        public bool saveNow;

        public Vector3 position;
        public Vector3 rotation;
        /// <summary>
        /// Unit scale by default, so a new entry keeps the object at normal size.
        /// </summary>
        public Vector3 scale = new Vector3(1, 1, 1);
    }
}
