/*
 * Recenters on a different target object for each layout through a UICenterOnTarget component.
 * Reposition records the preset for the current portrait or landscape layout and schedules
 * RepositionDelayed a quarter second later, which recenters on that preset's target.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Set Center On Target")]
[ExecuteInEditMode]
public class UISavedLayoutSetCenterOnTarget : UISavedLayout
{
    UISavedLayoutData currentLayout;

    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;

    public UICenterOnTarget centerOnTarget;

    protected override void Awake()
    {
        base.Awake();
        if (centerOnTarget == null)
        {
            // Falls back to a component on the same object when none was assigned in the
            // inspector.
            centerOnTarget = gameObject.GetComponent<UICenterOnTarget>();
        }
    }

    // Update is called once per frame
    protected void Update()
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

        // Cancelling first means several layout changes in quick succession lead to a single
        // recenter, which uses the preset chosen last.
        CancelInvoke();
        Invoke("RepositionDelayed", 0.25f);
    }

    void RepositionDelayed()
    {
        // centerOnTarget must be present by the time the delay ends.
        centerOnTarget.RecenterOnGameObject(currentLayout.target);
    }

    [System.Serializable]
    public class UISavedLayoutData
    {
        public GameObject target;
    }
}
