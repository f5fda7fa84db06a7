/*
 * Plays the egg effect for a store package through the StoreEggs on the same object, and hides the
 * enclosing panel when the player collects.
 */
using UnityEngine;

[RequireComponent(typeof(StoreEggs))]
public class ItemViewEggs : ItemView
{
    const int DEFAULT_PACKAGE = -1;
    public int defaultPackage = 2;
    StoreEggs storeEggs;

    void Awake()
    {
        storeEggs = gameObject.GetComponent<StoreEggs>();
    }

    public override void PlayPresetEffect(int packageNumber)
    {
        base.PlayPresetEffect(packageNumber);
        Debug.Log("packageNumber = " + packageNumber);
        // The default package -1 spawns eggs as package 2.
        if (packageNumber == DEFAULT_PACKAGE)
        {
            storeEggs.SpawnEggs(2);
        }
        else
        {
            storeEggs.SpawnEggs(packageNumber);
        }
    }

    public override void PlayerCollected()
    {
        NGUITools.SetActive(panel.gameObject, false);
    }
}
