/*
 * Plays the key effect for a store package through the storeKeys component on the same object, and
 * hides the enclosing panel on collection.
 */
using UnityEngine;

[RequireComponent(typeof(storeKeys))]
public class ItemViewKeys : ItemView
{
    const int DEFAULT_PACKAGE = -1;
    public int defaultPackage = 2;
    storeKeys storeKeysManager;

    void Awake()
    {
        storeKeysManager = gameObject.GetComponent<storeKeys>();
    }

    public override void PlayPresetEffect(int packageNumber)
    {
        base.PlayPresetEffect(packageNumber);
        // The default package -1 spawns keys as package 2.
        if (packageNumber == DEFAULT_PACKAGE)
        {
            storeKeysManager.SpawnKeys(2);
        }
        else
        {
            storeKeysManager.SpawnKeys(packageNumber);
        }
    }
    public override void PlayerCollected()
    {
        NGUITools.SetActive(panel.gameObject, false);
    }
}
