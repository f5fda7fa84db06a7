/*
 * Reconfigures a grid, and optionally a draggable panel and a clipped panel, whenever the saved
 * layout switches between portrait and landscape. Each pair of public fields holds the portrait
 * and the landscape value of one setting, and OnLayoutChange picks one value from each pair using
 * UISavedLayoutsManager.currentLayoutType. It runs once in Start, again on later enables, and
 * whenever the manager's object raises "RaiseLayoutChanged". The component subscribes to that
 * event in OnEnable and unsubscribes in OnDisable.
 */
using UnityEngine;

public class UIGridOrientation : MonoBehaviour
{
    public int landscapeMaxPerLine = 3;
    public int portraitMaxPerLine = 3;
    public float widthPortrait = 0;
    public float heightPortrait = 0;

    public float widthLandscape = 0;
    public float heightLandscape = 0;
    public UIGrid.Arrangement landscapeView = UIGrid.Arrangement.Horizontal;
    public UIGrid.Arrangement portraitView = UIGrid.Arrangement.Vertical;
    public UIGrid grid;

    public UIDraggablePanel dragPanel;

    public Vector3 dragScalePortrait = Vector3.up;
    public Vector3 dragScaleLandscape = Vector3.right;

    public UIPanel panel;

    public Vector4 panelClipPosLandscape = Vector4.zero;
    public Vector4 panelClipPosPortait = Vector4.zero;

    /// <summary>
    /// Set after the first layout pass in Start, so OnEnable re-applies the layout only on enables
    /// after that; the first enable comes before Start and leaves the work to it.
    /// </summary>
    bool initialized = false;
	// Use this for initialization
	void Start () 
	{
        OnLayoutChange();
        initialized = true;
	}

    void OnEnable()
    {
        // UISavedLayoutsManager.Instance must exist whenever this component is enabled or
        // disabled, because its gameObject is read directly here and in OnDisable.
        EventExtension.AddEventListener(this.gameObject, "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
        // The re-apply needs dragPanel as well as initialized, so a component with no drag panel
        // keeps its previous grid settings after re-enabling until the next layout event.
        if (dragPanel != null && initialized)
        {
            OnLayoutChange();
        }
    }

    void HandleOnLayoutChanged(IEventObject obj)
    {
        OnLayoutChange();
    }

    /// <summary>
    /// Any layout type other than Portrait selects the landscape values; grid must be assigned,
    /// while dragPanel and panel may be null.
    /// </summary>
    void OnLayoutChange()
    {
        if (dragPanel != null)
        {
            dragPanel.scale = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ? dragScalePortrait : dragScaleLandscape;
        }
        grid.maxPerLine = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ? portraitMaxPerLine : landscapeMaxPerLine;
        grid.arrangement = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ? portraitView : landscapeView;
        grid.cellWidth = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ? widthPortrait : widthLandscape;
        grid.cellHeight = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ? heightPortrait : heightLandscape;

        if (panel != null)
        {
            panel.clipRange = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait ? panelClipPosPortait : panelClipPosLandscape;
        }

        // The grid is laid out at once and also flagged to lay out again on its own update; the
        // drag panel is reset only after that, so the reset sees the new arrangement.
        grid.Reposition(false);
        grid.repositionNow = true;

        if (dragPanel != null)
        {
            dragPanel.ResetPosition();
        }
    }

    void OnDisable()
    {
        EventExtension.RemoveEventListener(this.gameObject, "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
    }
}
