/*
 * Resets NGUI tweens when the object is disabled, and also at Awake when prewarmAtAwake is set.
 * Per-instance options can force a play direction, skip tween groups, clear finish callbacks, snap
 * delayed tweens to their start values and disable one chosen group. For each tween the steps run
 * in a fixed order: direction, Reset, callback clearing, prewarm, then the enabled flag. Child
 * objects are covered only when doRecursively is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnDisableResetTweensAdvanced : MonoBehaviour
{
    public enum DIRECTION
    {
        NONE,
        FORWARD,
        REVERSE
    }

    [Tooltip("Force a particular direction every time this tween is reset on disable")]
    public DIRECTION resetTo = DIRECTION.NONE;
    public bool doRecursively = true;

    [Tooltip("Allows for widgets to start with 'from' values before animating with a delay")]
    public bool prewarmStartValues = false;
    public bool prewarmAtAwake = false;

    /// <summary>
    /// When set, eventReceiver and callWhenFinished are cleared on every reset tween, so a finish
    /// callback from one showing does not carry over to the next play.
    /// </summary>
    public bool clearCallWhenFinished = false;
    
    [Tooltip("Will skip over these tweens and not effect these tweens in any way.")]
    public List<int> ignoreTheseTweenGroups;

    [Tooltip("On reset, set 'enabled' to false on these tweens (by group, 0 means don't do anything).\nMainly for separate components used to close a window rather than tween reverse.")]
    public int ignoreEnableTweenGroup = 0;

    void Awake()
    {
        if (prewarmAtAwake)
        {
            ResetEffectRecursively(transform, doRecursively);
        }
    }

    void OnDisable()
    {
        ResetEffectRecursively(transform, doRecursively);
    }

    public void ResetEffectRecursively(Transform t, bool isRecursive)
    {
        UITweener[] TweenerList = t.GetComponents<UITweener>();
        if (TweenerList.Length > 0)
        {
            for (int i = 0; i < TweenerList.Length; i++)
            {
                // Tweens in a listed group are left completely untouched. Count is read before
                // Contains, so the list must not be null.
                if (ignoreTheseTweenGroups.Count > 0 && ignoreTheseTweenGroups.Contains(TweenerList[i].tweenGroup))
                {
                    continue;
                }

                // The direction is changed before Reset, so the rewind applies to the forced
                // direction.
                if (resetTo != DIRECTION.NONE)
                {
                    ForceDirection(TweenerList[i]);
                }
                TweenerList[i].Reset();
                if (clearCallWhenFinished)
                {
                    TweenerList[i].eventReceiver = null;
                    TweenerList[i].callWhenFinished = string.Empty;
                }
                if (prewarmStartValues)
                {
                    PrewarmTweener(TweenerList[i]);
                }
                // Group 0 is always enabled, even when ignoreEnableTweenGroup is 0. A tween whose
                // nonzero group equals ignoreEnableTweenGroup is disabled by the next check
                // instead. Example: with ignoreEnableTweenGroup 2, tweens in groups 0 and 1 are
                // enabled and tweens in group 2 are disabled.
                if(TweenerList[i].tweenGroup == 0 || TweenerList[i].tweenGroup != ignoreEnableTweenGroup)
                {
                    TweenerList[i].enabled = true;
                }
                if(TweenerList[i].tweenGroup != 0 && TweenerList[i].tweenGroup == ignoreEnableTweenGroup)
                {
                    TweenerList[i].enabled = false;
                }
            }
        }

        // Children are always reset with recursion on, so every level below is covered.
        if (isRecursive)
        {
            foreach (Transform trans in t)
            {
                ResetEffectRecursively(trans, true);
            }
        }
    }

    /// <summary>
    /// Copies the from values of delayed tweens onto the widget, panel or transform, so the end
    /// state is not shown during the delay. Each tween type is looked up on the object separately,
    /// which means the first tween of each type is used, not only UIT. Tweens with zero delay are
    /// left alone.
    /// </summary>
    public void PrewarmTweener(UITweener UIT)
    {
        TweenColor col = UIT.GetComponent<TweenColor>();
        if (col != null && col.delay > 0)
        {
            UIWidget wid = col.transform.GetComponent<UIWidget>();
            if (wid != null)
            {
                wid.color = col.from;
            }
        }

        TweenAlpha alp = UIT.GetComponent<TweenAlpha>();
        if (alp != null && alp.delay > 0)
        {
            // widget first
            UIWidget wid = alp.transform.GetComponent<UIWidget>();
            if (wid != null)
            {
                Color newAlp = wid.color;
                newAlp.a = alp.from;
                wid.color = newAlp;
            }
            //panel 2nd
            UIPanel pan = alp.transform.GetComponent<UIPanel>();
            if (pan != null)
            {
                pan.alpha = alp.from;
            }
        }
        TweenPosition pos = UIT.GetComponent<TweenPosition>();
        if (pos != null && pos.delay > 0)
        {
            pos.transform.localPosition = pos.from;
        }

        TweenScale scale = UIT.GetComponent<TweenScale>();
        if (scale != null && scale.delay > 0)
        {
            scale.transform.localScale = scale.from;
        }
    }

    /// <summary>
    /// Calls Play only when the sign of amountPerDelta shows the tween is set the other way. NONE
    /// matches no case, so nothing changes.
    /// </summary>
    public void ForceDirection(UITweener UIT)
    {
        switch (resetTo)
        {
            case DIRECTION.FORWARD:
                if (UIT.amountPerDelta < 0f)
                {
                    UIT.Play(true);
                }
                break;
            case DIRECTION.REVERSE:
                if (UIT.amountPerDelta > 0f)
                {
                    UIT.Play(false);
                }
                break;
        }
    }
}
