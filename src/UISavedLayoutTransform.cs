/*
 * Applies a stored local position, rotation and scale to this object for the current portrait or
 * landscape layout; saveNow copies the object's present local transform back into a preset and
 * clears its flag.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform")]
public class UISavedLayoutTransform : UISavedLayout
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

        this.transform.localPosition = currentLayout.position;
        // The preset keeps rotation as Euler angles in degrees, and it is converted back to a
        // quaternion here.
        this.transform.localRotation = Quaternion.Euler(currentLayout.rotation);
        this.transform.localScale = currentLayout.scale;

    }

    void saveNow(UISavedLayoutData layout)
    {
        layout.saveNow = false;

        layout.position = this.transform.localPosition;
        // eulerAngles returns values from 0 to 360, so a Z rotation of -90 is stored as 270; both
        // give the same rotation when Reposition applies them.
        layout.rotation = this.transform.localRotation.eulerAngles;
        layout.scale = this.transform.localScale;
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public bool saveNow;

        public Vector3 position;
        public Vector3 rotation;
        /// <summary>
        /// Unit scale by default, so an unsaved preset does not collapse the object.
        /// </summary>
        public Vector3 scale = new Vector3(1, 1, 1);
    }
}
