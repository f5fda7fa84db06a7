/*
 * Sets the start delay of the attached tween by whether a previous level is recorded, then
 * restarts the tween forward with that delay.
 */
using UnityEngine;

public class SetDelayBasedOnLevel : MonoBehaviour
{
    public float delayFirstTime = 4.0f;
    public float delayAfterLevelTime = 0.1f;

    void Awake()
    {
        UITweener tweener = gameObject.GetComponent<UITweener>();

        // If we have no prior level played, we play it slow and sexy like..
        if (LevelManager.previousLevelPlayed == string.Empty)
        {
            tweener.delay = delayFirstTime;
        }
        else
        {
            tweener.delay = delayAfterLevelTime;
        }

        // Reset comes first so the tween restarts and uses the new delay.
        tweener.Reset();
        tweener.Play(true);
    }
}
