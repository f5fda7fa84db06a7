/*
 * Restarts UI tweens on the first frame after the object is re-enabled. OnDisable clears the reset
 * flag, and the next Update resets and replays the tweener on this object and, when
 * includeChildren is set, those found in children at Awake. DisableSelf instead deactivates the
 * object and rewinds its tweens without playing them.
 */
using UnityEngine;

public class ResetUITweensAfterDisable : MonoBehaviour
{
    UITweener tweener;
    UITweener[] tweeners;
    public bool includeChildren = true;
    public bool clearCallWhenFinished;
    bool reset = true;

    void Awake()
    {
        tweener = gameObject.GetComponent<UITweener>();
        if (includeChildren)
        {
            tweeners = GetComponentsInChildren<UITweener>();
        }
    }

    void Update()
    {
        if (!reset)
        {
            Reset();
        }
    }

    void DisableSelf()
    {
        NGUITools.SetActive(gameObject, false);

        if (tweener)
        {
            tweener.Reset();
        }

        if (tweeners != null)
        {
            foreach (UITweener t in tweeners)
            {
                if (t != null)
                    t.Reset();
            }
        }
    }

    void OnDisable()
    {
        reset = false;
    }

    void Reset()
    {
        reset = true;

        if (tweener)
        {
            ResetTweener(tweener);
        }
        if (tweeners != null)
        {
            foreach (UITweener t in tweeners)
            {
                if (t != null)
                {
                    ResetTweener(t);
                }
            }
        }
    }

    void ResetTweener(UITweener tweener)
    {
        // Optionally drops the finish callback and receiver before replaying, so the replay does
        // not call them.
        if (clearCallWhenFinished)
        {
            tweener.callWhenFinished = string.Empty;
            tweener.eventReceiver = null;
        }

        tweener.Reset();
        tweener.Play(true);
    }
}
