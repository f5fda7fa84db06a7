/*
 * Base for anchor tweaks. On Awake it finds the UIAnchor on the same object and appends the
 * virtual OnAnchor to that anchor's onAnchor callback, so subclasses can override it.
 */
using System;
using UnityEngine;

/// <summary>
/// Base class for some custom and modified anchor behaviors.
/// </summary>
[ExecuteInEditMode]
public class AnchorMod : MonoBehaviour {
    protected UIAnchor _Anchor;

    protected UIAnchor Anchor {
        get {
            if(null == _Anchor || null == _Anchor.gameObject) {
                _Anchor = gameObject.GetComponent<UIAnchor>();
            }
            return _Anchor;
        }
    }
	void Awake()
	{
		OnAwake();
	}	
    protected virtual void OnAwake()
    {
        UIAnchor a = Anchor;
        // Delegate.Combine keeps any handlers already registered.
        a.onAnchor = (UIAnchor.OnAnchor) Delegate.Combine(a.onAnchor, new UIAnchor.OnAnchor(this.OnAnchor));
    }
    protected virtual void OnAnchor()
    {
    }
}
