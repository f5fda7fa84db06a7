/*
 * Turns a target GameObject on or off depending on whether the current layout is portrait or
 * landscape, using one stored active flag for each layout.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout SetActive")]
public class UISavedLayoutSetActive : UISavedLayout
{
    public GameObject target;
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

        // target must be assigned; once disabled, it stays off until a layout with activeState set
        // to true is applied.
        target.SetActive(currentLayout.activeState);
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public bool activeState;
    }
}
