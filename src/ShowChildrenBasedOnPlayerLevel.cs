/*
 * Activates every direct child of this object the first time data becomes ready, but only when the
 * player's level lies in the inclusive range from showIfAboveLevel to showIfBelowLevel; children
 * are never deactivated here.
 */
using UnityEngine;


public class ShowChildrenBasedOnPlayerLevel : MonoBehaviour
{
    public int showIfAboveLevel;
    public int showIfBelowLevel = 999;

    private bool ranOnce = false;

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    public void OnDataReady()
    {
        if (ranOnce)
        {
            return;
        }
        // Only the first OnDataReady call is acted on, so a level change after that does not
        // re-evaluate the range. With the defaults 0 and 999, level 12 passes both checks.
        ranOnce = true;

        if (App.Player.level <= showIfBelowLevel && App.Player.level >= showIfAboveLevel)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
        }
    }
}
