/*
 * Base class for components that switch a setting between a portrait and a landscape variant.
 * Enabling applies the current layout immediately and, in play mode, subscribes
 * HandleOnLayoutChanged to "RaiseLayoutChanged" on the manager's object. Both paths end in
 * OnLayoutChanged, which passes UISavedLayoutsManager.currentLayoutType to the virtual Reposition
 * that subclasses override. The component also runs in edit mode, where no event subscription is
 * made.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/Internal/UI Saved Layout (Base Class)")]
[ExecuteInEditMode]
public class UISavedLayout : MonoBehaviour
{
    /// <summary>
    /// Marks only the first enable, which can remove the component when no manager exists outside
    /// the editor; later enables just re-apply the layout.
    /// </summary>
    private bool firstEnable = true;

	// Use this for initialization
	protected virtual void Awake () 
    {
        // Outside the editor a component with no manager is destroyed; in the editor it is kept.
        if (UISavedLayoutsManager.Instance == null)
        {
            if (!Application.isEditor)
            {
                Destroy(this);
            }

            return;
        }
	}

    void HandleOnLayoutChanged(IEventObject obj)
    {
        OnLayoutChanged();
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
        if (Application.isPlaying && null != UISavedLayoutsManager.Instance)
        {
            EventExtension.AddEventListener(this.gameObject, "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
        }

        if (firstEnable)
        {
            if (UISavedLayoutsManager.Instance == null && !Application.isEditor)
            {
                // The return keeps OnLayoutChanged from running on a component that is being
                // removed here.
                DestroyImmediate(this);
                return;
            }

            OnLayoutChanged();
            firstEnable = false;
            return;
        }

        OnLayoutChanged();
    }

    public virtual void OnLayoutChanged()
    {
        Reposition(UISavedLayoutsManager.currentLayoutType);
    }

    /// <summary>
    /// Empty by default; each subclass applies its own portrait or landscape data here.
    /// </summary>
    protected virtual void Reposition(UISavedLayoutType layout)
    {
    }

    protected virtual void OnDisable()
    {
        if (Application.isPlaying && null != UISavedLayoutsManager.Instance)
        {
            EventExtension.RemoveEventListener(this.gameObject, "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
        }
    }

    protected virtual void OnDestroy()
    {
    }
}
