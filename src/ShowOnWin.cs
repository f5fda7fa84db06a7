/*
 * Shows or hides a target once each spin ends, according to whether the machine's final credit
 * payout is above zero. Awake defaults the target to this transform, registers for OnSpinEnded
 * and, for the alpha modes, caches a UIPanel or else a UIWidget found on the target. Show and Hide
 * both pass through SetVisible, which sets alpha directly, starts an alpha tween over fadeTime, or
 * toggles the object's active state, depending on showType. A payout of exactly zero counts as a
 * loss and hides the target.
 */
using UnityEngine;

public class ShowOnWin : MonoBehaviour
{
    public enum ShowType
    {
        ShowByAlpha,
        ShowByActive,
        ShowByFadeAlpha,
    }

    /// <summary>
    /// Target object to hide or show, if null it will hide show however this will only work with the alpha based show types
    /// </summary>
    [Tooltip( "Target object to hide or show, if null it will hide show however this will only work with the alpha based show types" )]
    public Transform target;
    public ShowType showType = ShowType.ShowByAlpha;
    public float delay = 0;
    public float fadeTime = 1.0f;

    private UIWidget widget;
    private UIPanel panel;
    private float originalAlpha = 1.0f;

	// Use this for initialization
	void Awake () 
    {
        if (!target)
        {
            target = this.transform;   
        }

		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");

        // ShowByActive works on the GameObject itself, so only the alpha modes need a panel or
        // widget.
        if (showType != ShowType.ShowByActive)
        {
            panel = target.gameObject.GetComponent<UIPanel>();
            if (panel)
            {
                originalAlpha = panel.alpha;
            }
            else
            {
                // The widget is looked up only when no panel was found, so at most one of the two
                // is cached.
                widget = target.gameObject.GetComponent(typeof(UIWidget)) as UIWidget;
                if (widget)
                {
                    originalAlpha = widget.alpha;
                }
                else
                {
                    Debug.LogError("Didn't find panel or widget", this.gameObject);
                }
            }
        }
	}

	void OnSpinEnded()
    {
        // At this point in the game, we know the final payout.
        if (SlotsEngine.Instance.machine.finalCreditPayout > 0)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    private void Hide()
    {
        SetVisible(false);
    }

    private void Show()
    {
        SetVisible(true);
    }

    private void SetVisible(bool state)
    {
        // Both alpha modes use full alpha 1 for visible and 0 for hidden.
        float alpha = 0.0f;
        if (state)
        {
            alpha = 1.0f;
        }

        if (showType == ShowType.ShowByAlpha)
        {
            // If neither a widget nor a panel was cached, ShowByAlpha changes nothing here; Awake
            // has already logged the error.
            if (widget)
            {
                widget.alpha = alpha;
            }
            else if (panel)
            {
                panel.alpha = alpha;
            }
        }
        else if (showType == ShowType.ShowByFadeAlpha)
        {
            // TweenAlpha.Begin fades the target from its current alpha to the given value over
            // fadeTime seconds.
            TweenAlpha.Begin(target.gameObject, fadeTime, alpha);
        }
        else if (showType == ShowType.ShowByActive)
        {
            NGUITools.SetActive(target.gameObject, state);
        }
    }
}
