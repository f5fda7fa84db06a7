/*
 * Rewinds every NGUI tween on this object and on all its descendants, then re-enables each one.
 * This runs when the object is disabled and also on demand, so the animations start from the
 * beginning next time.
 */
using UnityEngine;

public class OnDisableResetTweens : MonoBehaviour
{
    void OnDisable()
    {
        ResetEffectRecursively(transform, false);
    }

    public void ResetAndPlay()
    {
        ResetEffectRecursively(transform, true);
    }

    public void ResetEffectRecursively(Transform t, bool play = false)
    {
        UITweener[] TweenerList = t.GetComponents<UITweener>();
        if (TweenerList.Length > 0)
        {
            for (int i = 0; i < TweenerList.Length; i++)
            {
                TweenerList[i].Reset();
                TweenerList[i].enabled = true;
            }
        }
        // Child transforms are walked depth-first, so the whole subtree is reset.
        foreach (Transform trans in t)
        {
            ResetEffectRecursively(trans, play);
        }
    }
}
